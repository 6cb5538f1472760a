/*
 * Runs the game headless from a text script: Main takes the first argument not starting with -- as
 * the data folder, boots, then feeds each stdin line to Command until input ends or the game
 * quits. Boot must run first, because Engine.Reset installs the level builder that LoadLevel(0)
 * then calls.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: an Android phone that loads level 0 and runs the commands read from standard
/// input (wait S, tap, tap NAME, tap X Y, key NAME, show; # starts a comment).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Boot(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "data", args.Contains("--offline"));
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Boot(string dataDir, bool offline)
	{
		Engine.Reset(dataDir, SceneBuilder.Build);
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.dpi = 420;
		Application.platform = RuntimePlatform.Android;
		Application.isEditor = false;
		Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		Debug.isDebugBuild = true;
		Engine.LoadLevel(0);
	}

	public static void Command(string line)
	{
		// Text after the first # is dropped and runs of spaces or tabs separate words, so a line
		// holding only a comment gives no words and does nothing.
		string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
		case "wait":
			// Frames are whole: wait 1.5 runs Math.Round(1.5 / 0.02) = 75 frames, while wait 0.005
			// rounds to none.
			Engine.RunSeconds(Number(words[1]));
			break;
		case "tap":
			if (words.Length == 3)
				Engine.Tap(new Vector2(Number(words[1]), Number(words[2])));
			else if (words.Length == 1)
				Engine.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
			else
			{
				// Only active objects are searched; the first one with that name and a 2D collider
				// is tapped at its box centre.
				GameObject target = Engine.Objects.FirstOrDefault(o => o.name == words[1] && o.collider2D != null);
				if (target == null)
					Console.WriteLine("missing " + words[1]);
				else
					Engine.Tap(ScreenPoint(target.collider2D.bounds.center));
			}
			break;
		case "key":
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			break;
		case "show":
			// A sprite renderer with no sprite draws nothing.
			foreach (GameObject o in Engine.Objects.Where(o => o.renderer != null && o.renderer.isVisible))
			{
				TextMesh text = o.GetComponent<TextMesh>();
				SpriteRenderer sprite = o.renderer as SpriteRenderer;
				Vector2 p = ScreenPoint(o.transform.position);
				if (text != null || sprite.sprite != null)
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "visible {0} {1} {2:0},{3:0}",
						o.name, text != null ? "\"" + text.text + "\"" : sprite.sprite.name, p.x, p.y));
			}
			break;
		default:
			Console.WriteLine("unknown " + line);
			break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static Vector2 ScreenPoint(Vector3 world)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(world);
		// Viewport 0..1 is scaled to pixels with y up, so a point at the camera's x and y gives
		// (540, 960).
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}
}

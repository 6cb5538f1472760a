// Stand-in for Unity's platform services: input, time, application, screen, settings, logging,
// resources, textures and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TouchPhase { Began }
	public enum KeyCode { Space, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Portrait, Landscape }
	public enum TextureFormat { RGB24 }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static bool mouseDown, mouseUp;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return touchList; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		/// <summary>
		/// Only button 0 can ever be down here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static bool isEditor { get; set; }
		public static RuntimePlatform platform { get; set; }
		public static string persistentDataPath { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void Quit() { Engine.Say("quit"); Engine.quit = true; }
		/// <summary>
		/// Nothing is opened here; the URL is only printed, whereas Unity hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { Engine.Say("url " + url); }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static float dpi { get; set; }
		static ScreenOrientation current;

		// The device turns at once, so width and height fit the orientation asked for.
		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				current = value;
				if ((value == ScreenOrientation.Landscape) != (width > height))
				{
					int w = width;
					width = height;
					height = w;
				}
			}
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; set; }
		public static void Log(object message) { Engine.Say("log " + message); }
		public static void LogError(object message) { Engine.Say("log error " + message); }
	}

	// Kept in a file under Application.persistentDataPath, so values outlive a restart.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File).Where(l => l.Contains('\t')))
							values[line.Substring(0, line.IndexOf('\t'))] = Uri.UnescapeDataString(line.Substring(line.IndexOf('\t') + 1));
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		// Files in the game's Resources folder, copied beside the program.
		public static T Load<T>(string path) where T : Object, new()
		{
			// Nothing is read. A new T with only its name set comes back when any file of that
			// name exists, unlike Unity, which loads the asset itself.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			bool found = Directory.Exists(dir) && Directory.GetFiles(dir, path + ".*").Length > 0;
			return found ? new T { name = path } : null;
		}
	}

	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// Nothing is drawn, so the frame is the camera's background colour.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Color c = Camera.main.backgroundColor;
			byte[] rgb = { (byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255) };
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					Array.Copy(rgb, 0, pixels, ((destY + y) * width + destX + x) * 3, 3);
		}

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
				return stream.ToArray();
			}
		}
	}

	// The Android side: an object keeps what the script sets on it, and an activity started with
	// an intent prints it as the share sheet would receive it.
	public class AndroidJavaObject
	{
		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			calls.AddRange(args.Select(a => a.ToString()));
		}

		public T Call<T>(string method, params object[] args)
		{
			calls.Add(method + " " + string.Join("=", args.Select(a => a.ToString())));
			// Every typed call returns this same object and records the call, instead of what the
			// Java method would return as in Unity.
			return (T)(object)this;
		}

		public void Call(string method, params object[] args)
		{
			if (method == "startActivity")
				Engine.Say("share " + args[0].ToString().Replace("\n", "\\n"));
		}

		public T GetStatic<T>(string field)
		{
			return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
		}

		public T CallStatic<T>(string method, params object[] args) { return (T)(object)new AndroidJavaObject(className, args); }

		public override string ToString() { return calls.Count == 0 ? className : string.Join(", ", calls); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

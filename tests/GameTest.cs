using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh install on a new phone: the scripts' static fields are put back as a new
/// app run has them, PlayerPrefs start empty, and what the device shows is read from the output.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(BirdMovement).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.ContainsGenericParameters && !f.DeclaringType.ContainsGenericParameters)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

	protected GameTest() { Console.SetOut(output); }

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(dataDir))
			Directory.Delete(dataDir, true);
	}

	protected string Output { get { return output.ToString(); } }

	/// <summary>Starts the app as the example does; a second call is a restart on the same phone.</summary>
	protected void Launch(bool offline = false)
	{
		foreach (KeyValuePair<FieldInfo, object> f in statics)
			f.Key.SetValue(null, f.Value);
		Program.Boot(dataDir, offline);
		UnityEngine.Random.seed = 1;
	}

	/// <summary>Starts the app and waits for the intro to close.</summary>
	protected void LaunchPastIntro(bool offline = false)
	{
		Launch(offline);
		Run("wait 16");
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	protected static GameObject Named(string name) { return Engine.Objects.First(o => o.name == name); }
	protected static string SpriteOf(string name) { SpriteRenderer r = (SpriteRenderer)Named(name).renderer; return r.enabled && r.sprite != null ? r.sprite.name : null; }
	protected static Rigidbody2D Bird { get { return Named("bird").GetComponent<Rigidbody2D>(); } }
	protected int Count(string line) { return Output.Split('\n').Count(l => l.TrimEnd() == line); }

	/// <summary>Flaps whenever the bird sinks below the altitude, until done.</summary>
	protected static void Fly(float altitude, Func<bool> done)
	{
		for (int frame = 0; !done(); frame++)
		{
			Assert.True(frame < 2000 && !BirdMovement.dead, "the bird did not get there");
			if (Bird.transform.position.y < altitude && Bird.velocity.y <= 0)
				Run("tap");
			else
				Engine.Run(1);
		}
	}

	/// <summary>Starts a run and flies through the first gap, under its plant.</summary>
	protected void ScoreOnePoint()
	{
		Run("tap");
		Fly(-0.3f, () => Score.score == 1);
	}

	/// <summary>Stops flapping until the game-over menu has slid in and shown the results.</summary>
	protected static void CrashAndWaitForMenu()
	{
		Run("wait 4");
		Assert.True(BirdMovement.dead);
	}
}

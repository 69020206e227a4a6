using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and Config are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with the example's scenes, an empty data folder, Config as the
/// game starts it, 800x480 and a desktop platform. The stats request of the menu's first start is
/// marked done, so only the stats tests reach for the network.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly FieldInfo[] configFields = typeof(Config).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral).ToArray();
	static readonly object[] configStart = configFields.Select(f => f.GetValue(null)).ToArray();
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "flighttests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Reset();
		UnityEngine.Debug.echo = false;
		for (int i = 0; i < configFields.Length; i++) configFields[i].SetValue(null, configStart[i]);
		Config.StatOnce = true;
		Application.persistentDataPath = dataPath;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.SetResolution(800, 480);
		Scenes.RegisterAll();
	}

	public void Dispose()
	{
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
		// A script's exception is logged and the game goes on, as in the engine: a test fails on it.
		Assert.DoesNotContain(UnityEngine.Debug.logged, line => line.StartsWith("Exception in "));
	}

	/// <summary>
	/// Runs the example's command lines, one after the other.
	/// </summary>
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Command(line);
	}

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// The last frame's draws whose text, style or texture is the given one.
	/// </summary>
	protected static GUIDraw[] Drawn(string what) =>
		GUI.drawn.Where(d => d.text == what || d.style == what || d.texture == what).ToArray();

	/// <summary>
	/// Clicks the middle of the first drawn control with that text or style.
	/// </summary>
	protected static void Click(string what)
	{
		Rect r = Drawn(what).First(d => d.kind == "Button" || d.kind == "Toggle").rect;
		Run($"click {r.x + r.width / 2} {r.y + r.height / 2}");
	}
}

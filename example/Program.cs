using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host: what the engine does around the game. It registers the scenes and prefabs, starts the
/// "Menu" scene at 800x480 and reads commands from standard input, one a line (see README).
/// `stats-server [PORT]` instead runs the stats stand-in server until stopped.
/// </summary>
public static class Program
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		CultureInfo.CurrentCulture = inv;
		if (args.Length > 0 && args[0] == "stats-server") return StatsServer(args.Length > 1 ? int.Parse(args[1]) : 80);
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") Application.persistentDataPath = args[i + 1];

		Screen.SetResolution(800, 480);
		Scenes.RegisterAll();
		Application.LoadLevelNow("Menu");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try
			{
				if (!Command(line)) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		return 0;
	}

	static float F(string s) => float.Parse(s, inv);

	/// <summary>
	/// A point typed in GUI coordinates (y down) as the engine's screen point (y up).
	/// </summary>
	static Vector3 ScreenPoint(string x, string y) => new Vector3(F(x), Screen.height - F(y), 0);

	/// <summary>
	/// Runs one command line; false for quit.
	/// </summary>
	public static bool Command(string line)
	{
		string[] c = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (c[0])
		{
			case "frames": Host.Frames(int.Parse(c[1])); break;
			case "click":
				Input.MouseDown(0, ScreenPoint(c[1], c[2]));
				Input.MouseUp(0, ScreenPoint(c[1], c[2]));
				Host.Frame();
				break;
			case "drag":
				Vector3 from = ScreenPoint(c[1], c[2]), to = ScreenPoint(c[3], c[4]);
				Input.MouseDown(0, from);
				Host.Frame();
				for (int i = 1; i <= 10; i++) { Input.mousePosition = Vector3.Lerp(from, to, i / 10f); Host.Frame(); }
				Input.MouseUp(0, to);
				Host.Frame();
				break;
			case "axis": Input.SetAxis(c[1], F(c[2])); break;
			case "hold": Input.PressButton(c[1]); break;
			case "release": Input.ReleaseButton(c[1]); break;
			case "key":
				var key = Enum.Parse<KeyCode>(c[1], true);
				Input.PressKey(key);
				Host.Frame();
				Input.ReleaseKey(key);
				break;
			case "touch":
				Input.SetTouch(int.Parse(c[1]), Enum.Parse<TouchPhase>(c[2], true), new Vector2(F(c[3]), F(c[4])));
				Host.Frame();
				break;
			case "platform": Application.platform = Enum.Parse<RuntimePlatform>(c[1], true); break;
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); break;
			case "scene": LoadScene(c[1]); break;
			case "screen": PrintScreen(); break;
			case "state": PrintState(); break;
			case "quit": return false;
			default: Console.WriteLine("? unknown command " + c[0]); break;
		}
		return true;
	}

	/// <summary>
	/// Loads a scene as Application.LoadLevel would; for a mission scene its mission becomes the
	/// current one, as the menu would have set it.
	/// </summary>
	public static void LoadScene(string name)
	{
		if (Config.AllMissions == null) InitMissions.setAllMissions();
		int index = Config.AllMissions.FindIndex(m => string.Equals(m.Scene, name, StringComparison.OrdinalIgnoreCase));
		if (index >= 0)
		{
			Config.currentMISSION = Config.AllMissions[index];
			Config.nbMISSION = index + 1;
		}
		Application.LoadLevelNow(name);
	}

	/// <summary>
	/// What the last frame drew, then the pictures on screen (GUITextures, pixelInset from the
	/// bottom-left).
	/// </summary>
	static void PrintScreen()
	{
		foreach (var d in GUI.drawn) Console.WriteLine("  " + d);
		foreach (var g in Host.objects.Where(g => g.activeInHierarchy))
		{
			var t = g.GetComponent<GUITexture>();
			if (t != null && t.enabled) Console.WriteLine($"  GUITexture {g.name} {t.pixelInset} tex:{t.texture?.name}");
		}
	}

	static void PrintState()
	{
		Console.WriteLine($"  scene {Application.loadedLevelName}  step {Config.Step}  timeScale {Time.timeScale}");
		var m = Config.currentMISSION;
		if (m != null)
			Console.WriteLine($"  mission {Config.nbMISSION} (Id {m.Id}) {m.line1}  score {Config.currentScore} / {Config.currentScore2}  winScore {Config.winScore}  stars won {Config.winNbStar}  best {PlayerPrefs.GetInt("mission_" + m.Id, 0)}");
		var aircraft = GameObject.Find("Aircraft");
		var physics = aircraft?.GetComponent<AircraftPhysics>();
		if (physics != null)
			Console.WriteLine($"  aircraft {aircraft.transform.position} angles {aircraft.transform.eulerAngles} speed {physics.vitesseSpeed:F1} kts  status {physics.Status}");
		foreach (var g in Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<MeshFilter>() != null))
			Console.WriteLine($"  mesh {g.name} {g.GetComponent<MeshFilter>().mesh.vertexCount} vertices at {g.transform.position}{(g.rigidbody != null ? " thrown" : "")}");
	}

	static int StatsServer(int port)
	{
		string folder = null;
		for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null && folder == null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "stubs", "stats"))) folder = Path.Combine(d.FullName, "stubs", "stats");
		using var server = new StatsStandIn.StatsServer(port, folder);
		server.Start();
		Console.WriteLine($"stats stand-in on port {port}, data in {folder}; Ctrl+C stops it");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}

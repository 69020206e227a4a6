// Stand-in for the Unity engine: the application around the scripts. Scenes are builders the host
// registers by name (matched without case); LoadLevel loads at the end of the frame; LoadLevelAsync
// reaches progress 0.9 once ready and activates when allowSceneActivation is true. OpenURL and Quit
// are recorded and printed. PlayerPrefs are kept in a file under persistentDataPath, so a second
// run sees them. Resources.Load gives a prefab the host registered, else an image under Resources/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public partial class AsyncOperation
	{
		internal string scene;
		internal bool ready;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : ready ? 0.9f : 0f;
	}

	public static partial class Application
	{
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static string pendingLevel;
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static string dataPath;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get; private set; } = "";
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		/// <summary>
		/// Set by the host; by default a folder under the user's local application data.
		/// </summary>
		public static string persistentDataPath
		{
			get => dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "flightgame");
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		static int Index(string name)
		{
			int i = scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) throw new ArgumentException("Level '" + name + "' is not registered");
			return i;
		}
		public static void LoadLevel(string name) => pendingLevel = scenes[Index(name)].name;
		public static void LoadLevel(int index) => pendingLevel = scenes[index].name;
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { scene = scenes[Index(name)].name };
			loads.Add(op);
			return op;
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}
		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Quit");
		}

		/// <summary>
		/// Loads a registered scene now, as the host does at start.
		/// </summary>
		public static void LoadLevelNow(string name)
		{
			int i = Index(name);
			loadedLevel = i;
			loadedLevelName = scenes[i].name;
			Engine.LoadScene(scenes[i].build);
		}

		/// <summary>
		/// A level asked for with LoadLevel wins over asynchronous loads of the same frame.
		/// </summary>
		internal static void EndOfFrame()
		{
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				loads.Clear();
				LoadLevelNow(name);
				return;
			}
			foreach (var op in loads.ToList())
			{
				if (!op.ready) { op.ready = true; continue; }
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadLevelNow(op.scene);
				op.isDone = true;
			}
		}

		internal static void Clear()
		{
			scenes.Clear(); loads.Clear(); openedURLs.Clear();
			pendingLevel = null;
			quitRequested = false;
			loadedLevel = -1;
		}
	}

	public static partial class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		internal static void Reload() => values = null;

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (System.IO.File.Exists(File))
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
				}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values().TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value);

		/// <summary>
		/// Writes every key to the file, one "key TAB value" a line.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, Values().Select(kv => kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}
	}

	public static partial class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();
		static string root;

		/// <summary>
		/// The Resources folder: set by the host, else the nearest "Resources" folder above the
		/// program.
		/// </summary>
		public static string rootPath
		{
			get
			{
				if (root != null) return root;
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return root = Path.Combine(d.FullName, "Resources");
				return root = "Resources";
			}
		}

		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out var prefab)) return prefab;
			if (images.TryGetValue(path, out var image)) return image;
			foreach (string ext in new[] { ".png" })
			{
				string file = Path.Combine(rootPath, path + ext);
				if (!System.IO.File.Exists(file)) continue;
				var t = new Texture2D(1, 1) { name = Path.GetFileName(path) };
				t.LoadImage(System.IO.File.ReadAllBytes(file));
				return images[path] = t;
			}
			return null;
		}
	}

	public static partial class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time { get; internal set; }
		internal static void Clear() { deltaTime = time = 0; fixedDeltaTime = 0.02f; timeScale = 1; }
	}

	public static partial class Debug
	{
		/// <summary>
		/// Every logged line, for the host and the tests.
		/// </summary>
		public static readonly List<string> logged = new List<string>();
		public static bool echo = true;
		public static void Log(object message)
		{
			logged.Add(message?.ToString());
			if (echo) Console.WriteLine("[log] " + message);
		}
	}

	/// <summary>
	/// What the host (the example program, or a test) uses to run the game: scenes, prefabs and the
	/// frames.
	/// </summary>
	public static partial class Host
	{
		public static void RegisterScene(string name, Action build) => Application.scenes.Add((name, build));

		/// <summary>
		/// Keeps the object (with its children) out of the scene as a prefab for Resources.Load.
		/// </summary>
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			MarkAsset(prefab);
			Resources.prefabs[name] = prefab;
		}
		static void MarkAsset(GameObject g)
		{
			g.isAsset = true;
			Engine.Objects.Remove(g);
			foreach (Transform child in g.transform) MarkAsset(child.gameObject);
		}

		/// <summary>
		/// One frame of 1/50 s of real time (scaled by Time.timeScale for the game).
		/// </summary>
		public static void Frame() => Engine.Frame(0.02f);
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>
		/// The live objects of the scene, in creation order.
		/// </summary>
		public static IReadOnlyList<GameObject> objects => Engine.Objects;

		/// <summary>
		/// Sends OnApplicationPause(paused) to every live script, as the platform does.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy).ToList())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				{
					Engine.Call(b, "OnApplicationPause", paused);
					if (!paused) Engine.Call(b, "OnApplicationFocus", true);
				}
		}

		/// <summary>
		/// Forgets all objects, scenes, prefabs, input and time: a fresh engine.
		/// </summary>
		public static void Reset()
		{
			Engine.Clear();
			Physics.Clear();
			Application.Clear();
			Resources.prefabs.Clear();
			Input.Clear();
			Time.Clear();
			GUI.drawn.Clear();
			AudioListener.pause = false;
			Debug.logged.Clear();
		}
	}
}

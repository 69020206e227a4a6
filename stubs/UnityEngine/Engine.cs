// Stand-in for the Unity engine: the player loop that the host (example/) drives frame by frame.
// Awake and OnEnable when an active object is created (after the whole scene when a scene loads),
// Start before the first update, FixedUpdate on scaled time every Time.fixedDeltaTime followed by the
// physics step, Update, coroutines, Invoke, LateUpdate, OnGUI, then destruction and scene loads at
// the end of the frame. Disabled behaviours and inactive objects get no calls. A script's exception
// is logged once per script and message, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<(Type, string)> failed = new HashSet<(Type, string)>();
		internal static bool loading;
		static float fixedTime;

		internal static void Add(GameObject g) => Objects.Add(g);

		internal static IEnumerable<MonoBehaviour> Behaviours(GameObject g) =>
			g.components.OfType<MonoBehaviour>().Concat(g.transform.children.SelectMany(c => Behaviours(c.gameObject)));

		internal static List<MonoBehaviour> ActiveBehaviours(GameObject g) =>
			Behaviours(g).Where(b => b.gameObject.activeInHierarchy).ToList();

		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}

		/// <summary>
		/// Calls a message method by name; one that takes an argument gets value. A script's
		/// exception is logged, once per script and message, and the game goes on.
		/// </summary>
		internal static void Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null || b.destroyed) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				if (failed.Add((b.GetType(), name))) Debug.Log($"Exception in {b.GetType().Name}.{name}: {e.InnerException.Message}");
			}
		}

		static void AwakeAndEnable(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnableCalled && !b.destroyed) { b.onEnableCalled = true; Call(b, "OnEnable"); }
		}

		static void Disable(MonoBehaviour b) => b.onEnableCalled = false;

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour b && !loading && !c.gameObject.isAsset) AwakeAndEnable(b);
		}

		internal static void ActivationChanged(GameObject g, List<MonoBehaviour> before)
		{
			if (loading || g.isAsset) return;
			var after = ActiveBehaviours(g);
			foreach (var b in before.Except(after)) Disable(b);
			foreach (var b in after.Except(before)) AwakeAndEnable(b);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (loading || b.gameObject.isAsset || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) AwakeAndEnable(b); else Disable(b);
		}

		/// <summary>
		/// Behaviours that get the player loop's calls this moment, in creation order.
		/// </summary>
		static List<MonoBehaviour> Live() =>
			Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && !b.destroyed && b.awoken).ToList();

		static void Broadcast(string message)
		{
			foreach (var b in Live())
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		static void RunStarts()
		{
			foreach (var b in Live())
				if (!b.started) { b.started = true; Call(b, "Start"); }
		}

		internal static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			for (int steps = 0; fixedTime >= Time.fixedDeltaTime - 1e-6f && steps < 10; steps++)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			if (fixedTime > Time.fixedDeltaTime) fixedTime = 0;
			Time.deltaTime = frameDelta;
			RunStarts();
			Broadcast("Update");
			RunCoroutines();
			RunInvokes();
			Broadcast("LateUpdate");
			GUI.RunFrame(Live().Where(b => Method(b.GetType(), "OnGUI") != null).ToList());
			EndOfFrame();
			Input.EndFrame();
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time) =>
			invokes.Add((b, method, Time.time + time));
		internal static void CancelInvoke(MonoBehaviour b) =>
			invokes.RemoveAll(i => i.owner == (object)b);

		static void RunInvokes()
		{
			while (true)
			{
				var due = invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).FirstOrDefault();
				if (due.owner is null) return;
				invokes.Remove(due);
				if (due.owner.destroyed) continue;
				Call(due.owner, due.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			var c = new Coroutine { owner = b, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.owner.destroyed || !c.routine.MoveNext()) { c.done = true; coroutines.Remove(c); return; }
			c.waitFor = c.routine.Current;
		}

		/// <summary>
		/// A coroutine waiting on a WWW resumes once it is done (the request is waited for here, so a
		/// frame sees it finished); one waiting on a loading level resumes when the level is done.
		/// </summary>
		static void RunCoroutines()
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.done || !c.owner.gameObject.activeInHierarchy) continue;
				if (c.waitFor is WWW www) www.Wait();
				Step(c);
			}
		}

		internal static void Destroy(Object o)
		{
			if (o is null) return;
			toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var b in ActiveBehaviours(g)) Disable(b);
				MarkDestroyed(g);
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b) Disable(b);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void MarkDestroyed(GameObject g)
		{
			foreach (var child in g.transform.children.ToList()) MarkDestroyed(child.gameObject);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			Objects.Remove(g);
			invokes.RemoveAll(i => i.owner.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		static void EndOfFrame()
		{
			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			Application.EndOfFrame();
		}

		/// <summary>
		/// Destroys every object not kept with DontDestroyOnLoad, then builds the scene and wakes its
		/// active objects in creation order.
		/// </summary>
		internal static void LoadScene(Action build)
		{
			foreach (var g in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
			toDestroy.Clear();
			int first = Objects.Count;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var g in Objects.Skip(first).ToList())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) AwakeAndEnable(b);
		}

		/// <summary>
		/// Clones a GameObject with its children and components (fields copied; references to the
		/// original's own objects and components point at the clone's).
		/// </summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			foreach (var c in copy.components) Remap(c, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!loading)
				foreach (var b in Behaviours(copy).ToList()) AwakeAndEnable(b);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(parent == null ? source.name + "(Clone)" : source.name)
			{ layer = source.layer, activeSelfValue = source.activeSelfValue };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			if (parent != null) g.transform.SetParent(parent, false);
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var cc = c.CloneFor(g);
				g.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in source.transform.children.ToList()) Clone(child.gameObject, g.transform, map);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
		}

		/// <summary>
		/// Forgets every object, timer and input, for a fresh start.
		/// </summary>
		internal static void Clear()
		{
			foreach (var g in Objects.ToList()) MarkDestroyed(g);
			Objects.Clear();
			failed.Clear();
			invokes.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			fixedTime = 0;
		}
	}
}

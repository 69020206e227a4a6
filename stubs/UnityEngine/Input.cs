// Stand-in for the Unity engine: input and screen, set by the host. Buttons and keys pressed in a
// frame are "down" for that frame and held until released; mousePosition and touch positions are in
// screen pixels with y up. A touch stays reported every frame (Stationary when it does not move)
// until the frame of its Ended phase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public partial struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition;
		internal static Vector3 mouseDownPosition;

		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains("key:" + key);
		public static bool GetMouseButtonDown(int button) => mouseDown[button];
		public static bool GetMouseButtonUp(int button) => mouseUp[button];
		public static int touchCount => touchList.Count;
		public static Touch GetTouch(int index) => touchList[index];

		// Set by the host.
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void PressButton(string name) { if (held.Add(name)) down.Add(name); }
		public static void ReleaseButton(string name) { if (held.Remove(name)) up.Add(name); }
		public static void PressKey(KeyCode key) => PressButton("key:" + key);
		public static void ReleaseKey(KeyCode key) => ReleaseButton("key:" + key);
		public static void MouseDown(int button, Vector3 position)
		{
			mousePosition = mouseDownPosition = position;
			mouseDown[button] = true;
		}
		public static void MouseUp(int button, Vector3 position)
		{
			mousePosition = position;
			mouseUp[button] = true;
		}
		/// <summary>
		/// Reports a finger for this frame: Began adds it, Moved moves it, Ended lifts it.
		/// </summary>
		public static void SetTouch(int fingerId, TouchPhase phase, Vector2 position)
		{
			int i = touchList.FindIndex(t => t.fingerId == fingerId);
			var touch = new Touch { fingerId = fingerId, phase = phase, position = position };
			if (i < 0) touchList.Add(touch);
			else { touchList[i] = touch; }
		}

		/// <summary>
		/// A screen point (y up) in GUI coordinates (y down).
		/// </summary>
		internal static Vector2 GuiPoint(Vector3 p) => new Vector2(p.x, Screen.height - p.y);

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			for (int b = 0; b < 3; b++) mouseDown[b] = mouseUp[b] = false;
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++)
			{
				var t = touchList[i];
				t.phase = TouchPhase.Stationary;
				touchList[i] = t;
			}
		}

		internal static void Clear()
		{
			axes.Clear(); held.Clear(); down.Clear(); up.Clear(); touchList.Clear();
			for (int b = 0; b < 3; b++) mouseDown[b] = mouseUp[b] = false;
		}
	}

	public static partial class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static void SetResolution(int w, int h) { width = w; height = h; }
	}
}

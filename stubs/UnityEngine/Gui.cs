// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn: each frame's labels,
// boxes, buttons, toggles and textures are recorded (GUI.drawn) so a host can print them. A Button
// returns true, and a Toggle flips, in the frame a mouse click (press and release) falls inside its
// rect, in GUI coordinates (y down, group offsets applied); the first control hit takes the click,
// scripts being called front (lower GUI.depth) first. GUITexture is the screen-space picture.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { MiddleLeft, MiddleCenter }
	public enum ScaleMode { ScaleToFit }

	public partial class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public int horizontal => left + right;
		public int vertical => top + bottom;
	}

	public partial class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public partial class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset(), overflow = new RectOffset();
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();

		public GUIStyle(string name) { this.name = name; }

		/// <summary>
		/// Width from the longest line's length and the font size (about 0.55 of it a character),
		/// height 1.2 font sizes a line, padding added.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 13;
			string[] lines = (content.text ?? "").Split('\n');
			return new Vector2(lines.Max(l => l.Length) * size * 0.55f + padding.horizontal, lines.Length * size * 1.2f + padding.vertical);
		}

		/// <summary>
		/// A style given by name is looked up in the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);
	}

	public partial class GUIContent
	{
		public string text = "";
		public GUIContent(string text) { this.text = text; }
	}

	public partial class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		/// <summary>
		/// Styles are made on demand, so every name the scripts use exists.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out var s)) styles[styleName] = s = new GUIStyle(styleName);
			return s;
		}
		public GUIStyle button => GetStyle("button");
		public GUIStyle box => GetStyle("box");
	}

	/// <summary>
	/// One recorded draw: what, where on the screen (GUI coordinates), with which text, style and
	/// texture, at which rotation, by which script.
	/// </summary>
	public sealed class GUIDraw
	{
		public string kind, text, style, texture, owner;
		public Rect rect;
		public float angle;
		public bool value;
		public override string ToString() =>
			$"{kind,-7} {rect} {(text != "" ? "\"" + text.Replace("\n", "\\n") + "\" " : "")}{(style != "" ? "[" + style + "] " : "")}{(texture != null ? "tex:" + texture + " " : "")}{(angle != 0 ? $"rot:{angle:F0} " : "")}{(kind == "Toggle" ? (value ? "on " : "off ") : "")}<{owner}>";
	}

	public static partial class GUI
	{
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin;
		static readonly Stack<Rect> groups = new Stack<Rect>();
		static Vector2? click;
		static Vector2 pressedAt;
		static MonoBehaviour caller;
		/// <summary>
		/// The draws of the last frame, in call order.
		/// </summary>
		public static readonly List<GUIDraw> drawn = new List<GUIDraw>();

		public static GUISkin skin { get => currentSkin ?? defaultSkin; set => currentSkin = value; }
		public static int depth;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool enabled = true;

		/// <summary>
		/// Calls OnGUI of the given scripts, front first by the depth each set last time; the GUI
		/// state is reset before each.
		/// </summary>
		internal static void RunFrame(List<MonoBehaviour> scripts)
		{
			drawn.Clear();
			click = null;
			if (Input.GetMouseButtonUp(0))
			{
				click = Input.GuiPoint(Input.mousePosition);
				pressedAt = Input.GuiPoint(Input.mouseDownPosition);
			}
			foreach (var b in scripts.OrderBy(s => s.guiDepth))
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				currentSkin = null;
				depth = 0;
				color = Color.white;
				matrix = Matrix4x4.identity;
				enabled = true;
				groups.Clear();
				caller = b;
				Engine.Call(b, "OnGUI");
				b.guiDepth = depth;
			}
			caller = null;
			click = null;
		}
		static Rect Screen(Rect r)
		{
			foreach (var g in groups) { r.x += g.x; r.y += g.y; }
			return r;
		}

		static GUIDraw Record(string kind, Rect rect, string text, GUIStyle style, Texture texture)
		{
			var d = new GUIDraw
			{
				kind = kind, rect = Screen(rect), text = text ?? "", style = style?.name ?? "", texture = texture?.name,
				angle = Mathf.Atan2(matrix.m10, matrix.m00) * Mathf.Rad2Deg,
				owner = caller?.GetType().Name ?? ""
			};
			drawn.Add(d);
			return d;
		}

		/// <summary>
		/// True once a frame for the first control whose rect holds both the press and the release.
		/// </summary>
		static bool Clicked(Rect rect)
		{
			if (click == null || !enabled) return false;
			Rect r = Screen(rect);
			if (!r.Contains(click.Value) || !r.Contains(pressedAt)) return false;
			click = null;
			return true;
		}

		public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text, style, null);
		public static void Box(Rect r, string text) => Record("Box", r, text, skin.box, null);

		public static bool Button(Rect r, string text) => Button(r, text, skin.button);
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Record("Button", r, text, style, style.normal.background);
			return Clicked(r);
		}

		public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
		{
			if (Clicked(r)) { value = !value; }
			Record("Toggle", r, text, style, null).value = value;
			return value;
		}

		public static void DrawTexture(Rect r, Texture image) => Record("Texture", r, "", null, image);
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) => DrawTexture(r, image);
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) => DrawTexture(r, image);

		public static void BeginGroup(Rect r) => groups.Push(r);
		public static void EndGroup() => groups.Pop();
	}

	public static partial class GUIUtility
	{
		/// <summary>
		/// Turns GUI.matrix by angle degrees (clockwise on screen) about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Matrix4x4 m = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.identity, Vector3.one)
				* Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(angle, Vector3.forward), Vector3.one)
				* Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}
	}

	/// <summary>
	/// A picture in screen pixels (pixelInset from the bottom-left corner).
	/// </summary>
	public partial class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = Color.gray;
		public Texture texture;
	}
}

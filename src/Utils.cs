using UnityEngine;
using System.IO;

/// <summary>
/// Small helpers shared by the game scripts.
/// </summary>
public static class Utils {

	public static void Log (string msg) {
		Debug.Log(msg);
	}

	/// <summary>
	/// A random int from 0 to n, n included.
	/// </summary>
	public static int nbRandom (int n) {
		return Random.Range(0, n + 1);
	}

	/// <summary>
	/// -1 or 1.
	/// </summary>
	public static int nbRandomSens () {
		return Random.Range(0, 2) == 0 ? -1 : 1;
	}

	public static bool nbRandomIf () {
		return Random.Range(0, 2) == 0;
	}

	/// <summary>
	/// An angle in degrees brought into -180..180, e.g. 270 gives -90.
	/// </summary>
	public static float Angle180 (float angle) {
		angle = Mathf.Repeat(angle + 180f, 360f) - 180f;
		return angle;
	}

	/// <summary>
	/// Moves each angle of to by whole turns so that a blend from from to it takes the short way,
	/// e.g. from 350 to 10 gives 370. Every caller asks for the short way.
	/// </summary>
	public static Vector3 normalizeAngle (Vector3 from, Vector3 to, bool shortWay) {
		to.x = from.x + Angle180(to.x - from.x);
		to.y = from.y + Angle180(to.y - from.y);
		to.z = from.z + Angle180(to.z - from.z);
		return to;
	}

	/// <summary>
	/// True when the pub image of that version, as Menu.DownloadImage writes it, is on disk.
	/// </summary>
	public static bool CheckFileOnDisk (int version) {
		return File.Exists(Application.persistentDataPath + "/airdroid_" + version.ToString() + ".png");
	}

	/// <summary>
	/// Draws text in a style with an outline: the text in the outline colour shifted by width to
	/// each side, then the text in its colour on top.
	/// </summary>
	public static void drawOutline (string style, string text, Rect rect, Color color, Color outColor, int width, bool unused) {
		GUIStyle myStyle = GUI.skin.GetStyle(style);
		Color baseColor = myStyle.normal.textColor;
		myStyle.normal.textColor = outColor;
		GUI.Label(new Rect(rect.x - width, rect.y, rect.width, rect.height), text, myStyle);
		GUI.Label(new Rect(rect.x + width, rect.y, rect.width, rect.height), text, myStyle);
		GUI.Label(new Rect(rect.x, rect.y - width, rect.width, rect.height), text, myStyle);
		GUI.Label(new Rect(rect.x, rect.y + width, rect.width, rect.height), text, myStyle);
		myStyle.normal.textColor = color;
		GUI.Label(rect, text, myStyle);
		myStyle.normal.textColor = baseColor;
	}
}

// Stand-in for the analytics plug-in: nothing is sent, each call is logged.
using UnityEngine;

/// <summary>
/// Screen and event hits, logged with Debug.Log.
/// </summary>
public class GoogleAnalytics {

	private static GoogleAnalytics instance;

	/// <summary>
	/// The one tracker, made on first use.
	/// </summary>
	public static GoogleAnalytics Instance {
		get {
			if (instance == null) {
				instance = new GoogleAnalytics();
			}
			return instance;
		}
	}

	public void LogScreen (string title) {
		Debug.Log("GoogleAnalytics: LogScreen " + title);
	}

	public void LogEvent (string category, string action, string label, int value) {
		Debug.Log("GoogleAnalytics: LogEvent " + category + " / " + action + " / " + label + " / " + value);
	}
}

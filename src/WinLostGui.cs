using UnityEngine;

/// <summary>
/// Result box of a mission: won or failed, the stars, the score, and restart and menu buttons. It
/// draws only while enabled, which ShowResultBox sets.
/// </summary>
public class WinLostGui : MonoBehaviour {

	private bool isWin;
	private int nbStar;
	private string score;

	private Texture2D starOn;
	private Texture2D starOff;
	private Write myWrite;

	void Awake () {
		starOn = (Texture2D)Resources.Load("img/staron");
		starOff = (Texture2D)Resources.Load("img/staroff");
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

		// Starts hidden so OnGUI runs only once a result is shown.
		this.enabled = false;
	}

	/// <summary>
	/// Keeps the stars as PlayerPrefs "mission_Id" (what Menu's grid reads) when a won mission beats
	/// the saved best; a lost mission saves nothing. The box then stays until a button is pressed.
	/// </summary>
	public void ShowResultBox (bool win, int stars, string score) {
		isWin = win;
		nbStar = stars;
		this.score = score;

		string key = "mission_" + Config.currentMISSION.Id.ToString();
		if (win && stars > PlayerPrefs.GetInt(key, 0)) {
			PlayerPrefs.SetInt(key, stars);
			PlayerPrefs.Save();
		}

		this.enabled = true;
	}

	void OnGUI () {
		GUI.skin = Config.guiskin;
		GUI.depth = 0;

		float boxWidth = 380f * Config.WidthRatio;
		float boxHeight = 300f * Config.HeightRatio;
		float boxLeft = Screen.width / 2f - boxWidth / 2f;
		float boxTop = Screen.height / 2f - boxHeight / 2f;
		GUI.Box(new Rect(boxLeft, boxTop, boxWidth, boxHeight), string.Empty);

		// Title
		int fs = Mathf.RoundToInt(35f * Config.WidthRatio);
		GUI.skin.GetStyle("CreditTitre").fontSize = fs;
		string title = "Mission Complete";
		if (!isWin) {
			title = "Mission Failed";
		}
		GUI.Label(new Rect(boxLeft, boxTop + 16f * Config.HeightRatio, boxWidth, fs), title, "CreditTitre");

		float lineTop = boxTop + 16f * Config.HeightRatio + fs + 14f * Config.HeightRatio;
		fs = Mathf.RoundToInt(17f * Config.WidthRatio);
		if (!isWin && myWrite.hasFailedExplication) {
			GUI.skin.GetStyle("CreditTitre").fontSize = fs;
			// As high as the reason's lines.
			float reasonHeight = GUI.skin.GetStyle("CreditTitre").CalcSize(new GUIContent(myWrite.failedExplication)).y;
			GUI.Label(new Rect(boxLeft, lineTop, boxWidth, reasonHeight), myWrite.failedExplication, "CreditTitre");
			lineTop += reasonHeight + 10f * Config.HeightRatio;
		}

		// Stars won
		float starSize = 40f * Config.WidthRatio;
		float starPad = 10f * Config.WidthRatio;
		float starLeft = Screen.width / 2f - (starSize * 3f + starPad * 2f) / 2f;
		for (int i = 0; i < 3; i++) {
			Rect starRect = new Rect(starLeft + i * (starSize + starPad), lineTop, starSize, starSize);
			if (i < nbStar) {
				GUI.DrawTexture(starRect, starOn);
			} else {
				GUI.DrawTexture(starRect, starOff);
			}
		}
		lineTop += starSize + 12f * Config.HeightRatio;

		// Score with the mission's measure and unit
		GUI.skin.GetStyle("GameLabelWin").fontSize = Mathf.RoundToInt(17f * Config.WidthRatio);
		GUI.skin.GetStyle("GameLabelWin").alignment = TextAnchor.MiddleCenter;
		string scoreLine = Config.currentMISSION.starmsg + " : " + score + " " + Config.currentMISSION.starunite;
		GUI.Label(new Rect(boxLeft, lineTop, boxWidth, 22f * Config.HeightRatio), scoreLine, "GameLabelWin");

		// Buttons
		float buttonWidth = 70f * Config.WidthRatio;
		float buttonTop = boxTop + boxHeight - buttonWidth - 14f * Config.HeightRatio;
		float buttonPad = 40f * Config.WidthRatio;
		if (GUI.Button(new Rect(Screen.width / 2f - buttonWidth - buttonPad / 2f, buttonTop, buttonWidth, buttonWidth), "", "RestartBT")) {
			// timeScale persists across scene loads, so it is reset to 1 before loading.
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
		if (GUI.Button(new Rect(Screen.width / 2f + buttonPad / 2f, buttonTop, buttonWidth, buttonWidth), "", "MenuBT")) {
			Time.timeScale = 1;
			Application.LoadLevel("menu");
		}
	}
}

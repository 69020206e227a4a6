/*
 * Draws a centred mission dialog each frame while showDialog has set a nonzero state; Menu sets
 * currentMission and the state, and the buttons call back into Menu to launch the mission or close
 * the dialog. Sizes scale with the Config ratios, and getShowDialog lets other scripts read the
 * current state.
 */
using UnityEngine;

/// <summary>
/// Mission dialog of the menu grid: 0 shows nothing, 1 says the mission is locked, 2 shows the
/// mission currentMission with PLAY and CLOSE. It draws in front of Menu.
/// </summary>
public class SimpleDiag : MonoBehaviour
{
	/// <summary>
	/// Index into Config.AllMissions, set by Menu before showDialog(2).
	/// </summary>
	public int currentMission;
	private int dialogShown = 0;
	private Menu myMenu;

	void Start ()
	{
		// The buttons need an object named "Menu" carrying the Menu script; it is looked up once
		// here.
		myMenu = (Menu)GameObject.Find("Menu").GetComponent(typeof(Menu));
	}

	/// <summary>
	/// Values other than 0, 1 and 2 still draw the box with the locked text, but with no button.
	/// </summary>
	public void showDialog (int n)
	{
		dialogShown = n;
	}

	public int getShowDialog ()
	{
		return dialogShown;
	}

	void OnGUI ()
	{
		if (dialogShown == 0) return;

		GUI.skin = Config.guiskin;
		GUI.depth = 1;

		// Above the aircraft buttons and the mission grid, right of the option buttons.
		float diagWidth = 380f * Config.WidthRatio;
		float diagHeight = 220f * Config.HeightRealRatio;
		// With WidthRatio 1 on a 1280 px wide screen, the box is 380 px wide and starts at x =
		// 450.
		float diagLeft = (Screen.width / 2f) - (diagWidth / 2f);
		float diagTop = 10f * Config.HeightRealRatio;

		float buttonWidth = 115f * Config.WidthRatio;
		float buttonHeight = 56.25f * Config.HeightRealRatio;
		float buttonTop = diagTop + diagHeight - buttonHeight - 14f * Config.HeightRealRatio;
		float buttonPad = 40f * Config.WidthRatio;

		GUI.Box(new Rect(diagLeft, diagTop, diagWidth, diagHeight), string.Empty);
		int fs = Mathf.RoundToInt(30f * Config.WidthRatio);
		// The font sizes are written into the shared skin's styles on every draw, so later GUI
		// drawing that uses these styles gets them too.
		GUI.skin.GetStyle("CreditTitre").fontSize = fs;
		GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(20f * Config.WidthRatio);
		GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(-2f * Config.HeightRatio);

		string title = "Mission locked";
		string line = "Win stars on the missions before it";
		if (dialogShown == 2)
		{
			// currentMission must be a valid index into Config.AllMissions; the title counts
			// missions from 1.
			OneMission m = Config.AllMissions[currentMission];
			title = "Mission " + (currentMission + 1) + " : " + m.line1;
			line = m.line2;
		}
		GUI.Label(new Rect(diagLeft, diagTop + (20f * Config.HeightRealRatio), diagWidth, fs), title, "CreditTitre");
		int fs2 = Mathf.RoundToInt(17f * Config.WidthRatio);
		GUI.skin.GetStyle("CreditTitre").fontSize = fs2;
		GUI.Label(new Rect(diagLeft, diagTop + (20f * Config.HeightRealRatio) + fs + 20f * Config.HeightRealRatio, diagWidth, fs2), line, "CreditTitre");

		if (dialogShown == 1)
		{
			if (GUI.Button(new Rect((Screen.width / 2f) - (buttonWidth / 2f), buttonTop, buttonWidth, buttonHeight), "CLOSE", "LongBT"))
			{
				myMenu.retourSimpleDiag();
			}
		}
		else if (dialogShown == 2)
		{
			// PLAY and CLOSE are centred as a pair with buttonPad between them; at ratio 1 on 1280
			// px, PLAY starts at 505 and CLOSE at 660.
			float buttonLeft = (Screen.width / 2f) - buttonWidth - (buttonPad / 2f);
			if (GUI.Button(new Rect(buttonLeft, buttonTop, buttonWidth, buttonHeight), "PLAY", "LongBT"))
			{
				myMenu.launchMission(currentMission);
			}
			buttonLeft += buttonWidth + buttonPad;
			if (GUI.Button(new Rect(buttonLeft, buttonTop, buttonWidth, buttonHeight), "CLOSE", "LongBT"))
			{
				myMenu.retourSimpleDiag();
			}
		}
	}
}

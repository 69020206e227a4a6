/*
 * Shows a pause panel with restart and menu buttons, and switches the game in and out of pause.
 * askForPause, reached from the pause button in ManageGUI, saves Config.Step, hides the
 * AllControls object, freezes time and audio and enables this component so that its OnGUI draws
 * the panel. A second call undoes each of these and disables the component again.
 */
using UnityEngine;

public class PauseGui : MonoBehaviour {

	private float tailleX;
	private float tailleY;

	public Texture boxBg;

	private GameObject allControl;
	private Write myWrite;

	private float buttonWidth;

	void Awake () {
		allControl = GameObject.Find("AllControls");
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	void Start () {
		tailleY = 200 * Config.HeightRatio;
		tailleX = 114 * Config.WidthRatio;
		
		buttonWidth = 70 * Config.WidthRatio;
		
		// Keeps the panel hidden until askForPause enables the component.
		this.enabled = false;
	}
	
	void OnGUI () 
	{
		GUI.skin = Config.guiskin;
		// Lower depth draws over OnGUI output with higher depth, which keeps the panel on top.
		GUI.depth = 0;
		
		GUI.DrawTexture(new Rect(0, Screen.height / 2f - tailleY / 2f, tailleX, tailleY), boxBg);
		// The two square buttons sit above and below the screen centre, with a 20·HeightRatio gap
		// between them.
		if (GUI.Button (new Rect(20 * Config.WidthRatio, Screen.height / 2 - buttonWidth - 10 * Config.HeightRatio, buttonWidth, buttonWidth), "", "RestartBT")) {
			// Time.timeScale is global and is kept across scene loads, so it is reset to 1 before
			// the reload.
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel); 
		}
		if (GUI.Button (new Rect(20 * Config.WidthRatio, Screen.height / 2 + 10 * Config.HeightRatio, buttonWidth, buttonWidth), "", "MenuBT")) {
			Time.timeScale = 1;
			Application.LoadLevel("menu"); 
		}

	}
	
	
	
	public void askForPause(){
		// In stepFin and stepFinFailed only audio is paused; pause state is not toggled.
		if(Config.Step == Config.stepFin || Config.Step == Config.stepFinFailed){
			AudioListener.pause = true;
			return;
		}

		if(Config.Step != Config.stepPause){
			// The step is saved so resuming restores it. A saved stepIntroCam resumes as stepRotation.
			Config.LastStep = Config.Step;
			Config.Step = Config.stepPause;
			allControl.SetActive(false);
			Config.showGUI = false;
			myWrite.ecrirePause();

			Time.timeScale = 0;
			AudioListener.pause = true;

			this.enabled = true;

		}else{
			allControl.SetActive(true);
			Config.showGUI = true;
			Time.timeScale = 1;
			// Audio resumes only when the global mute is off, so a mute set by the player stays in
			// effect after pause.
			if(!Config.muteAll){
				AudioListener.pause = false;
			}
			Config.Step = Config.LastStep;
			if(Config.Step == Config.stepIntroCam) Config.Step = Config.stepRotation;
			myWrite.clearPause();
			
			this.enabled = false;
		}
	}

}

/*
 * Runs a takeoff mission. The aircraft cannot fly until TakeOffZone is called, and the score is
 * the rounded ground speed recorded up to the moment the aircraft leaves the ground. Checkpoints
 * are lit in chain order, and the last one ends the mission. Lower takeoff speeds earn more stars.
 * OnGUI draws a label over the left pad and sizes it once from Config.WidthRatio.
 */
using UnityEngine;

public class TakeoffMain : MonoBehaviour
{
	Write	myWrite;

// Mission des checkPoint
// Il faut franchir le min de vitesse fixer, pour s'envoler.
	
	bool	isTakeoff;
	bool	isFinnished;

	private string Msg1="It's time to take off !\nMinimum speed to take off is 19 kts";
	
	public AircraftPhysics myAircraft;
	public TextMesh TxtSpeed;
	public TextMesh TxtPitch;
	
	public CheckWarn 	firstCheck;
	private CheckWarn	currentCheck;
	private WinLostGui	myWinLostGui;
	
	float currentVitesse;
	float lastVitesse;

	ManageGUI		myGui;
	
	//For Labels
	private bool		initLabelPad;
	private Rect		rectLabelPad;
	private string msgPad="Takeoff minSpeed";

	
	void Awake ()
	{
		isTakeoff=false;
		isFinnished=false;
		
		Config.winScore= "0";
		Config.currentScore = 0f;

		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		myWinLostGui = (WinLostGui)GameObject.Find ("WinLostBox").GetComponent (typeof(WinLostGui));
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent (typeof(ManageGUI));
		
		currentCheck = firstCheck;
		
		initLabelPad = false;
	}

	void Start ()
	{
		myWrite.ecrireTopLeft (Msg1, 0, false);
		currentCheck.startClignote();
		// Stays set until a TakeOffZone trigger clears it, so speed alone cannot lift the aircraft
		// before the end of the runway.
		myAircraft.DisableFly = true;
		TxtSpeed.text ="SPEED : 0 kts";
	}
	
	public void TakeOffZone ()
	{
		myAircraft.DisableFly = false;
	}
	
	void Update ()
	{
		if(Config.Step == EnumStep.PlayStade && !isFinnished){
			
			if(!isTakeoff){
				// Any status other than Ground counts as takeoff, and after that the score stops
				// changing.
				if(myAircraft.Status != AircraftPhysics.StatusEnum.Ground){
					isTakeoff = true;
				}
			}
			currentVitesse = myAircraft.vitesseSpeed;
			// The score is updated only when the speed has moved by at least 1 since the last
			// recording, so it changes in whole steps; for example, 22.4 records 22.
			if(Mathf.Abs(currentVitesse - lastVitesse) >= 1f && !isTakeoff){
				lastVitesse = myAircraft.vitesseSpeed;
				Config.currentScore = Mathf.RoundToInt( myAircraft.vitesseSpeed );
			}
			// The display shows the recorded score, so after takeoff it stays at the liftoff
			// speed.
			TxtSpeed.text = "SPEED : " + Config.currentScore.ToString () +" kts";
		}
	}
	
	public void validCheckPoint ()
	{
		if(Config.Step != EnumStep.PlayStade){return;}
		
		currentCheck.stopClignote ();
		
		if(currentCheck.nextCheck != null){
			currentCheck = currentCheck.nextCheck;
			currentCheck.startClignote ();
		}else{
			
			isFinnished = true;
			// Stars go to low scores here: with star3 = 20 and star2 = 24, a takeoff at 22 earns 2
			// stars.
			if (Config.currentScore<=Config.currentMISSION.star3) {
				Config.winNbStar = 3;
			} else if (Config.currentScore<=Config.currentMISSION.star2) {
				Config.winNbStar = 2;
			} else {
				Config.winNbStar = 1;
			}
			Config.winScore= Config.currentScore.ToString();
			Config.Step = EnumStep.GameOver;
			myWinLostGui.ShowResultBox (true, Config.winNbStar, Config.winScore);
		}
	}
	
	void OnGUI()
	{
		if(Config.Step == EnumStep.PlayStade || Config.Step == EnumStep.FreeCam)
		{
			GUI.skin = Config.guiskin;
			// Style sizes and the label rectangle are computed only on the first draw; a
			// WidthRatio of 2 gives a font size of 22.
			if(!initLabelPad){
				initLabelPad = true;
				GUI.skin.GetStyle ("GameLabelPad").fontSize = Mathf.RoundToInt ( 11 * Config.WidthRatio);
				GUI.skin.GetStyle ("GameLabelPad").padding.left = Mathf.RoundToInt ( 28 * Config.WidthRatio);
				GUI.skin.GetStyle ("GameLabelPad").padding.right = Mathf.RoundToInt ( 4 * Config.WidthRatio);
				GUI.skin.GetStyle ("GameLabelPad").padding.top = Mathf.RoundToInt ( -1 * Config.WidthRatio);
				GUI.skin.GetStyle ("GameLabelPad").padding.bottom = Mathf.RoundToInt ( -1 * Config.WidthRatio);
				
				Vector2 mysize = GUI.skin.GetStyle ("GameLabelPad").CalcSize(new GUIContent(msgPad));
				// The label starts at the pad's horizontal center. Its vertical position is
				// measured from the top, as Screen.height minus a point 60% of the way up the pad.
				rectLabelPad = new Rect (myGui.guiLeftPad.pixelInset.x + myGui.guiLeftPad.pixelInset.width/2f, Screen.height - (myGui.guiLeftPad.pixelInset.y + myGui.guiLeftPad.pixelInset.height *0.6f), mysize.x, mysize.y);
			}
			GUI.Label (rectLabelPad,msgPad, "GameLabelPad");
		}
	}
}

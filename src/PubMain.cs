/*
 * Runs a checkpoint mission on the aircraft. It lights checkpoints one after another, and the last
 * one arms the landing pad. Passing the second checkpoint forces a side camera angle for
 * timeSidecCam seconds and shows a countdown. Star pickups raise the score, and missionOK turns
 * the score into 1 to 3 stars. A cloth flag is blown backwards and up in proportion to speed.
 */
using UnityEngine;

public class PubMain : MonoBehaviour {

// Mission des checkPoint, de la voile, de l'étoile et de la gestion de surprise de la caméra latérale

	Write myWrite;
	
	private string Msg1="It is Valentine's day\nTell your love to Marie <3";
	private string Msg5="Great, she saw you ! Go Landing now";
	
	public Transform	myCraft;
	public AircraftPhysics	myAirCraft;
	
	public InteractiveCloth myFlag;
	private float flagACCback=100f;
	private float flagACCup=18f;
	
	CameraMove		myCam;
	
	public CheckWarn 	firstCheck;
	private CheckWarn	currentCheck;
	
	private int		countCheck;
	private float 	countSideTime;
	public  float 	timeSidecCam=20f;
	private bool	beginSideCam;
	
	private Clignote	myWarn;
	private WinLostGui	myWinLostGui;

	void Awake ()
	{
		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		
		myCam = (CameraMove)GameObject.Find ("Main Camera").GetComponent (typeof(CameraMove));
		myWarn = (Clignote)GameObject.Find("Pad").GetComponent (typeof(Clignote));
		myWinLostGui = (WinLostGui)GameObject.Find ("WinLostBox").GetComponent (typeof(WinLostGui));
		
		// The checkpoint chain starts from firstCheck and is followed through each nextCheck.
		currentCheck = firstCheck;
		countCheck=0;
		
		beginSideCam=false;
		countSideTime=0f;
	}

	void Start ()
	{
		Config.winScore= "0";
		Config.currentScore = 0f;
		Config.currentScore2 = 0f;
		
		myWrite.ecrireTopLeft (Msg1, 0, false);
		currentCheck.startClignote();
	}

	void Update ()
	{
		if(beginSideCam && countSideTime < timeSidecCam){
			countSideTime += Time.deltaTime;
			// The remaining time is shown with one decimal, so 20 s minus 7.43 s displays 12.6.
			myWrite.ecrireTopLeft ("Time before normal cam : " + (timeSidecCam-countSideTime).ToString ("F1"), 0, false);
			if(countSideTime >= timeSidecCam){
				beginSideCam = false;
				myCam.ForceAngleCamLiveStop();
				myWrite.ecrireTopLeft (Msg5, 2, true);
			}
		}
		// Once the last checkpoint has lit the pad, stopping within 80 of it ends the mission.
		Vector3 pad = myWarn.transform.position;
		// missionOK sets Config.Step to GameOver, so this test fails on later frames and the
		// mission ends only once.
		if(!myWarn.isFinnish && Config.Step == EnumStep.PlayStade && myAirCraft.vitesseSpeed01 < 0.1f && Vector2.Distance(new Vector2(pad.x,pad.z),new Vector2(myCraft.position.x,myCraft.position.z)) < 80f){
			missionOK();
		}
	}

	void FixedUpdate ()
	{
		// The field initial values are overwritten on the first physics step. At half speed (0.5),
		// the flag gets an upward push of 9.5 and a backward push of 50.
		flagACCup = Mathf.Lerp(0f,19f,myAirCraft.vitesseSpeed01);
		flagACCback = Mathf.Lerp(0f,100f,myAirCraft.vitesseSpeed01);
		
		// The backward push is opposite to the craft's horizontal forward direction, so the flag
		// trails behind it.
		myFlag.externalAcceleration = new Vector3 (-flagACCback*myCraft.forward.x,flagACCup,-flagACCback*myCraft.forward.z);
	}

	public void getStar ()
	{
		audio.Play();
		Config.currentScore++;
	}

	public void missionOK ()
	{
		// The thresholds are tested from highest to lowest. With star2 = 2 and star3 = 4, a score
		// of 3 earns 2 stars.
		if (Config.currentScore>=Config.currentMISSION.star3) {
			Config.winNbStar = 3;
		} else if (Config.currentScore>=Config.currentMISSION.star2) {
			Config.winNbStar = 2;
		} else {
			Config.winNbStar = 1;
		}
		Config.winScore= Config.currentScore.ToString();
		Config.Step = EnumStep.GameOver;
		myWinLostGui.ShowResultBox (true, Config.winNbStar, Config.winScore);
	}
	
	public void validCheckPoint ()
	{
		if(Config.Step != EnumStep.PlayStade){return;}
		currentCheck.stopClignote ();
		
		// countCheck is still 1 while the second checkpoint is being validated, so the side camera
		// starts there.
		if(countCheck == 1){
			myCam.ForceAngleCamLive (new Vector3(-20f,50f,0f));
			beginSideCam = true;
		}
		countCheck++;
		
		// Without a next checkpoint, the pad warning is set, which arms the landing check in
		// Update.
		if(currentCheck.nextCheck != null){
			currentCheck = currentCheck.nextCheck;
			currentCheck.startClignote ();
		}else{
			myWarn.setWarning(true);
		}
	}
}

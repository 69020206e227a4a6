/*
 * Runs a low-altitude landing mission. Touching the ground before the runway trigger fails the
 * mission, and so does flying above Config.currentMISSION.opt1. Stopping near the beacon wins.
 * isFinnished makes success and failure final, and stars are scored from collected pickups.
 */
using UnityEngine;

public class RazmotteMain : MonoBehaviour {

	Write myWrite;
	
	private string Msg1;
	
	public AircraftPhysics	myCraft;
	public Transform	myAircraft;
	public Transform	Beacon;
	bool isFinnished;
	private WinLostGui	myWinLostGui;
	private bool CanGround;

	void Awake ()
	{
		CanGround = false;
		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		myWinLostGui = (WinLostGui)GameObject.Find ("WinLostBox").GetComponent (typeof(WinLostGui));
		isFinnished = false;
	}

	void Start ()
	{
		Config.winScore= "0";
		Config.currentScore = 0f;
		Config.currentScore2 = 0f;
		
		Msg1 = "Go landing, but keep\nlow altitude below " + Config.currentMISSION.opt1;
		
		myWrite.ecrireTopLeft (Msg1, 0, true);
	}

	void Offgear ()
	{
		myCraft.GearOnOff ();
	}

	void Update ()
	{
		if(!isFinnished && Config.Step == EnumStep.PlayStade){
			
			// Any status other than Fly counts as touching the ground until the runway trigger
			// calls setCanGround.
			if(myCraft.Status != AircraftPhysics.StatusEnum.Fly && !CanGround){missionFAIL("Don't touch the ground\nbefore the runway"); return;}
			
			// The altitude is offset by 1, rounded and clamped to 0–999, so y = 35.6 reads 35.
			float realAlt = Mathf.Clamp(Mathf.Round (myAircraft.position.y-1f),0f,999f);
			
			if(realAlt > Config.currentMISSION.opt1){missionFAIL("Aircraft Altitude > " + Config.currentMISSION.opt1 + " !"); return;}
			
			float distToBeacon = Vector2.Distance(new Vector2 (Beacon.position.x,Beacon.position.z),new Vector2 (myAircraft.position.x,myAircraft.position.z));

			// A win needs speed below 0.1 and a horizontal distance under 80 from the beacon.
			if(myCraft.vitesseSpeed01 < 0.1f && distToBeacon < 80f){
				missionOK();
			}
		}
	}

	public void getStar ()
	{
		if(!isFinnished){
			audio.Play();
			Config.currentScore++;
		}
	}
	
	public void setCanGround()
	{
		CanGround = true;
	}
	
	public void missionFAIL (string msg)
	{
		if(!isFinnished){
			// Pending Invoke calls on this behaviour are cancelled before the failure is shown.
			CancelInvoke ();
			isFinnished = true;
			myWrite.hasFailedExplication = true;
			myWrite.failedExplication = msg;
			myWrite.ecrireMission ("Mission  Failed", 1);
			myCraft.FailedInAir ();
		}
	}

	public void missionOK ()
	{
		isFinnished = true;
		if (Config.currentScore >= Config.currentMISSION.star3) {
			Config.winNbStar = 3;
		} else if (Config.currentScore >= Config.currentMISSION.star2) {
			Config.winNbStar = 2;
		} else {
			Config.winNbStar = 1;
		}
		Config.winScore= Config.currentScore.ToString ();
		Config.Step = EnumStep.GameOver;
		myWinLostGui.ShowResultBox (true, Config.winNbStar, Config.winScore);
	}
	
}

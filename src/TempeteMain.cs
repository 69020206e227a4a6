/*
 * Runs a windy landing mission. After 3.5 seconds, ForceForce and StopForce schedule each other
 * through Invoke, alternating random gusts with calm spells. FixedUpdate turns the current gust
 * into a local force on the aircraft and eases PlayerMove.ForceRoll toward the gust's roll. Update
 * fails the mission if the aircraft touches the ground before TempeteRunway calls setCanGround,
 * and succeeds on a near stop close to the Beacon.
 */
using UnityEngine;
public class TempeteMain : MonoBehaviour {
	private Write myWrite;
	private bool isFinnished;
	private WinLostGui     myWinLostGui;
	public AircraftPhysics myCraft;
	public Transform myAircraft;
	private PlayerMove myMove;
	public Transform Beacon;
	public bool isMainMission=true;
	public int isForceForce=0;
	public float isForceRoll=0;
	public int isForceForceUP=0;

	private bool CanGround=false;
	private string Msg1="Go landing, but beacreful\nThere are a lot of wind";
	private float rollforce=0.6f;
	public bool stopFixedUpdate;


	void Awake() {
	   myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	   myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
	   myMove=(PlayerMove)myAircraft.GetComponent(typeof(PlayerMove));
	   isFinnished=false;
	   stopFixedUpdate=false;
	}
	void Start () {
		CanGround=false;
		
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=0;

		rollforce=0.47f;
		if(Config.currentMISSION.opt1==0)rollforce=0.4f;
		if(Config.currentMISSION.opt1==2)rollforce=0.4f;

		if(isMainMission)myWrite.ecrireTopLeft(Msg1,0,true);
		
		Invoke("ForceForce",3.5f);
	}
	void ForceForce () {
		int r=Utils.nbRandomSens();
		isForceForceUP=Utils.nbRandomSens();
		isForceForce=r;
		isForceRoll=r*rollforce;
		// A gust lasts 3 seconds plus Utils.nbRandom(2); StopForce then waits 1.5 seconds plus the
		// same before the next one.
		Invoke("StopForce",Utils.nbRandom(2)+3);
	}
	void StopForce () {
		isForceForce=0;
		isForceRoll=0;
		Invoke("ForceForce",Utils.nbRandom(2)+1.5f);
	}
	void FixedUpdate () {
		if(stopFixedUpdate)return;
		if(isForceForce!=0){

			// With isForceForce and isForceForceUP both 1, opt1 0 or 2 pushes (2600, 1600, 0) in
			// the aircraft's local frame, and other opt1 values push (3100, 1900, 0).
			if(Config.currentMISSION.opt1==0){
				myAircraft.rigidbody.AddRelativeForce(new Vector3(2600*isForceForce,1600*isForceForceUP,0));
			}else if(Config.currentMISSION.opt1==2){
				myAircraft.rigidbody.AddRelativeForce(new Vector3(2600*isForceForce,1600*isForceForceUP,0));
			}else{
				myAircraft.rigidbody.AddRelativeForce(new Vector3(3100*isForceForce,1900*isForceForceUP,0));
			}

		}
		// Moves 0.02 per physics tick and is clamped at the target: going from 0 to 0.47 takes 24
		// ticks, the last one clipped from 0.48.
		if(myMove.ForceRoll<isForceRoll){
			myMove.ForceRoll+=0.02f;
			if(myMove.ForceRoll>isForceRoll)myMove.ForceRoll=isForceRoll;
		}else{
			myMove.ForceRoll-=0.02f;
			if(myMove.ForceRoll<isForceRoll)myMove.ForceRoll=isForceRoll;
		}
	}
	void Update () {
		if(!isFinnished && Config.Step==Config.stepInGame){
			// RESETALL repeats every frame on the ground, cancelling pending gust invokes; when
			// flying resumes, stopFixedUpdate restarts the gusts one second later.
			if(myCraft.Status!=AircraftPhysics.StatusEnum.Fly){
				RESETALL();
				if(!CanGround && isMainMission){
					missionFAIL("Don't touch the ground before the runway");
					return;
				}
			}else if(stopFixedUpdate){
				stopFixedUpdate=false;
				Invoke("ForceForce",1);
			}
			if(isMainMission){
				// Only horizontal X and Z count, so altitude does not affect the 80 unit radius.
				float mydistance=Vector2.Distance(new Vector2(Beacon.position.x,Beacon.position.z),new Vector2(myAircraft.position.x,myAircraft.position.z));
				if(myCraft.vitesseSpeed01<0.1f && mydistance<80){
					missionOK();
				}
			}
		}
	}
	void RESETALL () {
		CancelInvoke();
		isForceForce=0;
		isForceForceUP=0;
		isForceRoll=0;
		myMove.ForceRoll=0;
		stopFixedUpdate=true;
	}
	public void getStar() {
		if(!isFinnished){
			audio.Play();
			Config.currentScore++;
		}
	}
	public void setCanGround() {
		CanGround=true;
	}

	public void missionFAIL(string msg) {
		if(!isFinnished){
			RESETALL();
			isFinnished=true;
			// Must precede ecrireMission, which appends the explanation only if
			// hasFailedExplication is already true.
			myWrite.hasFailedExplication=true;
			myWrite.failedExplication=msg;
			myWrite.ecrireMission("Mission  Failed",1);
			myCraft.FailedInAir();
		}
	}
	public void missionOK() {
		isFinnished=true;
		if(Config.currentScore >= Config.currentMISSION.star3) {
			Config.winNbStar=3;
		} else if(Config.currentScore >= Config.currentMISSION.star2) {
			Config.winNbStar=2;
		} else {
			Config.winNbStar=1;
		}
		Config.winScore=Config.currentScore.ToString();
		Config.Step=Config.stepFin;
		myWinLostGui.ShowResultBox(true,Config.winNbStar,Config.winScore);
	}
}

/*
 * Runs an emergency water landing mission. After BeginLooseWheel seconds, StepLooseWheel raises
 * the alarm, starts slow motion and detaches the three wheels one by one through staggered Invoke
 * calls. Each frame, the smoke effect and the slow-motion camera follow the craft. When
 * AircraftPhysics reports Water status, the alarm and smoke stop, and the mission succeeds once
 * speed drops under 0.1.
 */
using UnityEngine;
public class WaterlandMain : MonoBehaviour {
	private Write myWrite;
	public GameObject WheelR;
	public GameObject WheelL;
	public GameObject WheelF;
	public WheelCollider FrontWheel;
	public WheelCollider RWheel;
	public WheelCollider LWheel;
	public Transform myCraft;
	private AircraftPhysics myPhysics;
	public Transform SmokeEffect;
	public BoxCollider Watter;
	private bool onceEffectWater;
	private WinLostGui myWinLostGui;
	public float BeginLooseWheel=10;
	private float count;
	public SlowMotion mySlowMotion;
	public float slowmoationPositionCoef=0.7f;
	public float slowmoationPositionAile=1;
	public Transform Beacon;

	public AudioSource audioAlarm;
	public AudioSource audioDetach;
	public AudioSource audioStar;

	private string Msg1= "End of the day\nReturn to your base";
	private string Msg2= "! WARNING ! WARNING !\nProblem with the landing gear";
	private string Msg3= "Problem with landing gear\nFind a way to emergency landing";
	private string Msg4= "Great ! Stop the engines";

	void Awake() {
	   myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	   myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
	   myPhysics=(AircraftPhysics)myCraft.GetComponent(typeof(AircraftPhysics));
		// Wheel colliders go to layer 11 and the water starts solid; Update turns it into a
		// trigger only after a failure.
		FrontWheel.gameObject.layer=11;
		RWheel.gameObject.layer=11;
		LWheel.gameObject.layer=11;
		Watter.isTrigger=false;
		SmokeEffect.particleEmitter.emit=false;
	}
	void Start () {
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=0;
		myWrite.ecrireTopLeft(Msg1,0,true);
		audioDetach.volume=0.9f;
	}
	void Update () {
		// On stepFin or stepFinFailed only the alarm stops and, for stepFinFailed, the water turns
		// back into a trigger; the rest of Update is skipped.
		if(Config.Step==Config.stepFin || Config.Step==Config.stepFinFailed){
			if(audioAlarm.isPlaying){
				audioAlarm.Stop();
			}
			if(Config.Step==Config.stepFinFailed){
				SmokeEffect.particleEmitter.emit=false;
				Watter.isTrigger=true;
			}
			return;
		}
		// count stops growing once it reaches BeginLooseWheel, so StepLooseWheel fires once, about
		// ten seconds in with the default 10; a value of 0 or less never fires it.
		if(count<BeginLooseWheel){
			count+=Time.deltaTime;
			if(count>=BeginLooseWheel){
				StepLooseWheel();
			}
		}
		// The smoke sits one unit behind the craft; with the default coefficients, the slow-motion
		// camera sits 4 units to its left, 1.6 below and 0.7 ahead, pitched -20 and turned 105
		// degrees.
		SmokeEffect.position=myCraft.position-myCraft.forward;
		SmokeEffect.rotation=myCraft.rotation;
		mySlowMotion.targetCam.position=myCraft.position-myCraft.right*4*slowmoationPositionAile-myCraft.up*1.6f+myCraft.forward*slowmoationPositionCoef;
		mySlowMotion.targetCam.rotation=myCraft.rotation*Quaternion.Euler(-20,105*slowmoationPositionAile,0);
		if(myPhysics.Status==AircraftPhysics.StatusEnum.Water){
			if(!onceEffectWater){
				onceEffectWater=true;
				audioAlarm.Stop();
				SmokeEffect.particleEmitter.emit=false;
				myWrite.ecrireTopLeft(Msg4,2,false);
			}

			// missionOK runs again on each frame while speed stays under 0.1 and Step is still not
			// stepFin; setting Step to stepFin makes the early return stop it.
			if(myPhysics.vitesseSpeed01<0.1f){
				missionOK();
			}
		}
	}

	void StepLooseWheel () {
		// Wheels detach at 0.4, 0.6 and 0.7 seconds in the order right, front, left; FinSlowMotion
		// is passed to StartSlowMotion as the callback that later shows the emergency message.
		Beacon.gameObject.SetActive(false);
		myWrite.ecrireTopLeft(Msg2,1,false);
		audioAlarm.volume=0.2f;
		audioAlarm.Play();
		mySlowMotion.StartSlowMotion(FinSlowMotion);
		SmokeEffect.particleEmitter.emit=true;
		Invoke("StepLooseWheelR",0.4f);
		Invoke("StepLooseWheelF",0.6f);
		Invoke("StepLooseWheelL",0.7f);
	}
	void FinSlowMotion () {
		myWrite.ecrireTopLeft(Msg3,1,false);
	}
	void StepLooseWheelR () {
		LooseWheel(WheelR);
	}
	void StepLooseWheelL () {
		LooseWheel(WheelL);
	}
	void StepLooseWheelF () {
		LooseWheel(WheelF);
	}
	void LooseWheel (GameObject g) {
		audioDetach.Play();

		// Unparenting frees the wheel from the craft's transform so its new Rigidbody moves on its
		// own.
		g.transform.parent=null;
		g.AddComponent( typeof (Rigidbody));
		g.AddComponent( typeof (BoxCollider));
		g.rigidbody.mass=10;
		g.rigidbody.drag=1;
		// Only the side wheels get the upward 20 impulse; every wheel gets 140 along the craft's
		// forward and a 300 torque per axis scaled by Utils.nbRandomSens().
		if(g!=WheelF)g.rigidbody.AddForce(0,20,0,ForceMode.Impulse);
		g.rigidbody.AddForce(myCraft.forward*140,ForceMode.Impulse);
		g.rigidbody.AddTorque(300*Utils.nbRandomSens(),300*Utils.nbRandomSens(),300*Utils.nbRandomSens(),ForceMode.Impulse);		
	}
	public void getStar() {
		audioStar.Play();
		Config.currentScore++;
	}
	public void missionOK() {
		// With star2 at 1 and star3 at 2, a score of 2 gives 3 stars, 1 gives 2 and 0 gives 1.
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

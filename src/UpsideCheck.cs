/*
 * Leads the aircraft through a chain of UpsideCheckWarn rings, starting at myFristCheck. Only the
 * current ring blinks, and when it calls validCheckPoint the aircraft's attitude decides whether
 * the chain moves on. After the last ring, a Beacon found by name is shown for a landing check;
 * without one, missionOK runs after 1 s. Stars collected through getStar form the score, and hints
 * from MsgHint rotate every 5 s until the beacon appears.
 */
using UnityEngine;

public class UpsideCheck : MonoBehaviour
{

	public UpsideCheckWarn myFristCheck;
	Write myWrite;
	string Msg10 = "Good Work ! Land next to the goal";
	public Transform myAircraft;
	public AircraftPhysics myAircraft2;
	Transform Beacon;
	public string[] MsgHint;
	int currentMsg;
	float timeMsg;
	bool isFinnished;

	int count3Star;
	public AudioClip ok;
	public AudioClip nok;
	public AudioClip star;

	WinLostGui myWinLostGui;

	bool beaconActive;

	UpsideCheckWarn myCurrentCheck;

	void Start()
	{
		beaconActive = false;
		count3Star = 0;
		isFinnished = false;
		Config.winScore = "0";
		Config.currentScore = 0;
		Config.currentScore2 = 0;
		if (GameObject.Find ("Beacon"))
			Beacon = GameObject.Find ("Beacon").transform;
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
		myCurrentCheck = myFristCheck;
		myCurrentCheck.startClignote();
		ShowMsgTurn();
		if (Beacon != null) Beacon.gameObject.SetActive(false);
	}
	void ShowMsgTurn()
	{
		myWrite.ecrireTopLeft(MsgHint[currentMsg]);
		currentMsg++;
		if (currentMsg >= MsgHint.Length) 
		    currentMsg = 0;     
	}

	void Update()
	{
		if (Config.Step == Config.stepInGame && !isFinnished) {
			timeMsg += Time.deltaTime;
			if (timeMsg > 5f && !beaconActive) {
				timeMsg = 0;
				ShowMsgTurn();
			}

			if (Beacon != null && beaconActive) {
				float myDist = Vector2.Distance (new Vector2 (Beacon.position.x, Beacon.position.z), new Vector2 (myAircraft.position.x, myAircraft.position.z));
				if (myAircraft2.vitesseSpeed01 < 0.1f && myDist < 80f)
					missionOK();
			}

		}
	}

	public void validCheckPoint()
	{

		// Upside
		float horizAngle = Mathf.Abs(Utils.Angle180(myAircraft.eulerAngles.z));
		// Example: with the z angle at 120, a ring that wants the aircraft upright plays nok and
		// stays current for another pass, while an UpsideDown ring accepts. A ring with
		// UpsideDontCare accepts any angle.
		if ((!myCurrentCheck.UpsideDontCare && !myCurrentCheck.UpsideDown && horizAngle > 90) || (!myCurrentCheck.UpsideDontCare && myCurrentCheck.UpsideDown && horizAngle <= 90)) {
			audio.clip = nok;
			audio.Play();
		}
		else {
			audio.clip = ok;
			audio.Play();
			myCurrentCheck.stopClignote();
			if (myCurrentCheck.have3StarEquivalent != null)
			    myCurrentCheck.have3StarEquivalent.stopClignote();
			// count3Star is never incremented, so this stores 0.
			Config.currentScore2 = count3Star;
			if (myCurrentCheck.myNextCheck != null) {
				myCurrentCheck = myCurrentCheck.myNextCheck;
				myCurrentCheck.startClignote();
				if (myCurrentCheck.have3StarEquivalent != null)
				    myCurrentCheck.have3StarEquivalent.startClignote();
			}
			else if (Beacon != null) {
				if (Beacon != null) Beacon.gameObject.SetActive(true);
				beaconActive = true;
				myWrite.ecrireTopLeft(Msg10, 2, true);
			}
			else
			    Invoke("missionOK", 1);
		}
	}
	public void getStar()
	{
        // Stars entered after missionOK no longer count.
        if (!isFinnished)
        {
            audio.clip = star;
            audio.Play();
            Config.currentScore++;
        }
    }

	public void missionOK() {
		isFinnished = true;
		if (Config.currentScore >= Config.currentMISSION.star3) Config.winNbStar = 3;
		else if (Config.currentScore >= Config.currentMISSION.star2) Config.winNbStar = 2;
		else Config.winNbStar = 1;
		Config.winScore = Config.currentScore.ToString();
		Config.Step = Config.stepFin;
		myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore);
	}
}

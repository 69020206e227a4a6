/*
 * Runs the balloon mission's countdown and landing check. Start seeds the timer from
 * Config.currentMISSION.opt1, resets the score and hides Beacon. Update counts down while in game
 * and writes the remaining time to Config.winScore; at zero it calls missionPREOK, which fixes the
 * star count and shows Beacon. BalloonOne instances report each pop through touchBalloon. A
 * landing near Beacon then calls missionOK, which replaces the time in winScore with the balloon
 * count and moves Config.Step to stepFin.
 */
using UnityEngine;

/// <summary>
/// Balloon mission: pop balloons in the mission's time limit (opt1 seconds), then land near the
/// beacon; the score is the number of balloons popped.
/// </summary>
public class BalloonMain : MonoBehaviour
{
	public Transform balloonExplode;
    AudioSource myAudio;
    float mytime;
    public bool isFinnished;
    Clignote myWarn;
    Write myWrite;
    string Msg1 = "Find and explose as much balloon\nas possible !";
    string Msg10 = "Good Work ! Land next to the goal";
    public BoxCollider Watter; 
    public Transform Beacon; 
	public AircraftPhysics myCraft;
	public Transform myAircraft;
	float refreshDist;
	WinLostGui myWinLostGui;

    // Use this for initialization
    void Start()
    {
        // The water collider stays solid until Config.Step is stepFinFailed, and then becomes a trigger.
        Watter.isTrigger = false;
        isFinnished = false;
        Config.currentScore = 0f;
        myAudio = audio;
        mytime = Config.currentMISSION.opt1;
        // "F1" keeps one decimal, so 12.34 seconds shows as "12.3".
        Config.winScore = mytime.ToString("F1");
        isFinnished = false;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        Beacon.gameObject.SetActive(false);
        myWrite.ecrireTopLeft(Msg1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Config.Step == Config.stepFinFailed) {
            Watter.isTrigger = true;
        }
        else if ((Config.Step == Config.stepInGame || Config.Step == Config.stepInGameButNotReady) && !isFinnished) {
            mytime -= Time.deltaTime;
            // Clamping to 0 keeps winScore from showing a negative time on the frame the timer
            // runs out. The isFinnished flag set by missionPREOK keeps this branch from running
            // again.
            if (mytime < 0f) {
                mytime = 0f;
                this.missionPREOK();
            }
            Config.winScore = mytime.ToString("F1");
        }
        else if (isFinnished && Config.Step == Config.stepInGame) {
			// Only x and z enter the distance, so height above Beacon does not matter. This branch
			// runs only in stepInGame, so missionOK's switch to stepFin stops it after the first
			// success.
			float myDist = Vector2.Distance(new Vector2(Beacon.position.x, Beacon.position.z), new Vector2(myAircraft.position.x, myAircraft.position.z));
			if (myCraft.vitesseSpeed01 < 0.1f && myDist < 80f) missionOK();
        }
    }

    public void touchBalloon(Vector3 pos, Quaternion rot)
    {
        Config.currentScore++;
        this.myAudio.Play();
        Instantiate(this.balloonExplode, pos, rot);
    }

    public void missionPREOK() {
        isFinnished = true;
		myWrite.ecrireTopLeft(Msg10, 2, true);
        Beacon.gameObject.SetActive(true);
        // winNbStar is set only here, from the score at the moment the timer ends; missionOK does
        // not recompute it.
        if (Config.currentScore >= Config.currentMISSION.star3) Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2) Config.winNbStar = 2;
        else Config.winNbStar = 1;
	}
    public void missionOK() {
        Config.winScore = Config.currentScore.ToString();
        Config.Step = Config.stepFin;
        myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore);
    }
}

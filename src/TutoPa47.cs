/*
 * Runs the first tutorial. Awake resets the score. Start, and then every 8 s in game, shows the
 * next entry of MsgHint. TutoPa47Star children add to the score through getStar, and stopping near
 * Beacon calls missionOK, which rates the stars and ends the mission.
 */
using UnityEngine;

public class TutoPa47 : MonoBehaviour
{
    public string[] MsgHint;
    int currentMsg;
    float timeMsg;
    Write myWrite;

    public AircraftPhysics myCraft;
	public Transform myAircraft;
	public Transform Beacon;
	WinLostGui myWinLostGui;

    void Awake()
    {
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
		Config.winScore = "0";
		Config.currentScore = 0;
	}

    void Start()
    {
        ShowMsgTurn();
    }

    void ShowMsgTurn()
    {
        // MsgHint needs at least one entry, or MsgHint[0] throws. The index wraps to 0 after the
        // last hint.
        myWrite.ecrireTopLeft(MsgHint[currentMsg], 0, true);
        currentMsg++;
        if (currentMsg >= MsgHint.Length) currentMsg = 0;
    }

    void Update()
    {
        if (Config.Step == Config.stepInGame) {
            timeMsg += Time.deltaTime;
            if (timeMsg > 8f) {
                timeMsg = 0;
                ShowMsgTurn();
            }
            // A landing counts when vitesseSpeed01 is under 0.1 within 80 units of Beacon
            // horizontally. missionOK sets stepFin, so this check stops once it succeeds.
            float myDist = Vector2.Distance(new Vector2(Beacon.position.x, Beacon.position.z), new Vector2(myAircraft.position.x, myAircraft.position.z));
			if (myCraft.vitesseSpeed01 < 0.1f && myDist < 80f) missionOK();
        }

    }

    public void getStar()
    {
        audio.Play();
        Config.currentScore++;
    }

    public void missionOK() {
		if (Config.currentScore >= Config.currentMISSION.star3) Config.winNbStar = 3;
		else if (Config.currentScore >= Config.currentMISSION.star2) Config.winNbStar = 2;
		else Config.winNbStar = 1;
		Config.winScore = Config.currentScore.ToString();
		Config.Step = Config.stepFin;
		myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore);
	}
}

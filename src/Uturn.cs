/*
 * Teaches the U-turn as a Step sequence driven from Update. The steps are a 4 s intro, waiting for
 * the aircraft's Status to reach Fly, one detected U-turn, a 3 s pause, a second U-turn, a 2 s
 * pause, then missionOK. Each U-turn adds 1 to Config.currentScore, so the score ends at 2.
 * isTurnBottom and isTurnTop track the two ways into the maneuver through stepTurnBottom and
 * stepTurnTop, which persist across frames and are both reset after a success. missionOK rates the
 * score and invokes missionFIN, which ends the mission 3 s later; OnGUI shows the Turn picture
 * while a U-turn is expected.
 */
using UnityEngine;

public class Uturn : MonoBehaviour
{
	Write myWrite;
	string Msg1 = "Today we will learn the U-Turn";
	string Msg2 = "Take off and get some altitude";
	string Msg3 = "1/ Do a half-Loop";
	string Msg3b = "2/ And now do a Roll";
	string Msg4 = "!! Good !!";
	string Msg5 = "Do it again. Try with a half-Loop from Top";
	string Msg10 = "Great, you know how to make\na U-Turn !";
	public AircraftPhysics myAircraft;
	public Texture2D Turn;
	Rect rectTexture;
	public Transform myAircraft2;
	public Transform Beacon;
	WinLostGui myWinLostGui;
	int Step;
	float time;
	float txtWidth;
	float txtHeight;
	/// <summary>
	/// Phase counters from 0 to 2 for the two detectors; at 2 a detector waits only for
	/// |horizAngle| to fall under 25.
	/// </summary>
	public int stepTurnBottom;
	public int stepTurnTop;
	void Awake()
    {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        Config.winScore = "0";
        Config.currentScore = 0;
        myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        time = 0f;
        this.Step = 0;
        this.stepTurnBottom = 0;
        this.stepTurnTop = 0;
    }

    // Use this for initialization
    void Start()
    {
        txtWidth = 150f * Config.WidthRatio;
        txtHeight = txtWidth * 0.782f;
        rectTexture = new Rect(Screen.width - txtWidth, myWrite.labelRectLeft.y + myWrite.labelRectLeft.height + 4 * Config.WidthRatio, txtWidth, txtHeight);
        myWrite.ecrireTopLeft(Msg1);
        Beacon.gameObject.SetActive(false);
    }
    void Update()
    {
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady) return;

        if (this.Step == 0) {
            time += Time.deltaTime;
            if (time > 4f) {
                time = 0f;
                this.Step = 1;
                myWrite.ecrireTopLeft(Msg2);
            }
        }
        else if (this.Step == 1) {
            time += Time.deltaTime;
            if (myAircraft.Status == AircraftPhysics.StatusEnum.Fly) {
                time = 0f;
                this.Step = 2;
                myWrite.ecrireTopLeft(Msg3);
            }
        }
        else if (this.Step == 2) {
            // The || skips isTurnTop on any frame where isTurnBottom returns true. Both counters
            // reset here, so the second U-turn starts from phase 0 on each detector.
            if (this.isTurnBottom() || this.isTurnTop()) {
                this.stepTurnBottom = 0;
                this.stepTurnTop = 0;
	            myWrite.ecrireTopLeft(Msg4, 2);
                Config.currentScore++;
                this.audio.Play();
                time = 0f;
                this.Step = 3;
            }
        }
        else if (this.Step == 3) {
            time += Time.deltaTime;
            if (time > 3f) {
                time = 0f;
                this.Step = 4;
                myWrite.ecrireTopLeft(Msg5);
            }
        }
        else if (this.Step == 4) {
            if (this.isTurnBottom() || this.isTurnTop()) {
                this.stepTurnBottom = 0;
                this.stepTurnTop = 0;
	            myWrite.ecrireTopLeft(Msg4, 2);
                Config.currentScore++;
                this.audio.Play();
                time = 0f;
                this.Step = 5;
            }
        }
        else if (this.Step == 5) {
            time += Time.deltaTime;
            if (time > 2f) {
                time = 0f;
                this.Step = 6;
                this.missionOK();
            }
        }

    }

    bool isTurnBottom() {
        float rollAngle = Utils.Angle180(myAircraft.transform.eulerAngles.x);
        float horizAngle = Utils.Angle180(myAircraft.transform.eulerAngles.z);
        // Phase 0 needs rollAngle below -55 with |horizAngle| under 90, e.g. -60 and 10. Phase 1
        // needs rollAngle above -50 with |horizAngle| over 90, e.g. -40 and 170, and then shows
        // Msg3b. Phase 2 returns true once |horizAngle| is under 25.
        if (this.stepTurnBottom == 0) {
            if (rollAngle < -55 && Mathf.Abs(horizAngle) < 90) this.stepTurnBottom = 1;
        }
        else if (this.stepTurnBottom == 1) {
            if (rollAngle > -50 && Mathf.Abs(horizAngle) > 90) {
                myWrite.ecrireTopLeft(Msg3b);
                this.stepTurnBottom = 2;
            }
        }
        else if (this.stepTurnBottom == 2) {
            if (Mathf.Abs(horizAngle) < 25) return true;
        }
        return false;
    }
    bool isTurnTop() {
        float rollAngle = Utils.Angle180(myAircraft.transform.eulerAngles.x);
        float horizAngle = Utils.Angle180(myAircraft.transform.eulerAngles.z);
        // Same phases as isTurnBottom with the rollAngle signs reversed: above 55 first, then
        // below 50.
        if (this.stepTurnTop == 0) {
            if (rollAngle > 55 && Mathf.Abs(horizAngle) < 90) this.stepTurnTop = 1;
        }
        else if (this.stepTurnTop == 1) {
            if (rollAngle < 50 && Mathf.Abs(horizAngle) > 90) {
                myWrite.ecrireTopLeft(Msg3b);
                this.stepTurnTop = 2;
            }
        }
        else if (this.stepTurnTop == 2) {
            if (Mathf.Abs(horizAngle) < 25) return true;
        }
        return false;
    }

    public void missionOK() {
        myWrite.ecrireTopLeft(Msg10, 2);
        // Step 5 is reached only after two U-turns, so the score here is 2 and the stars follow
        // from comparing 2 with star3 and star2.
        if (Config.currentScore >= Config.currentMISSION.star3) Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2) Config.winNbStar = 2;
        else Config.winNbStar = 1;
        Config.winScore = Config.currentScore.ToString();
        Invoke("missionFIN", 3);
    }
    void missionFIN() {
        Config.Step = Config.stepFin;
        myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore);
    }

    void OnGUI() {
        if (Config.Step != Config.stepInGame) return;

        // Steps 2 and 4 are the two waits for a U-turn. y is recomputed each frame to sit 4 *
        // WidthRatio below myWrite.labelRectLeft.
        if (Step == 2) {
            rectTexture.y = myWrite.labelRectLeft.y + myWrite.labelRectLeft.height + 4 * Config.WidthRatio;
            GUI.DrawTexture(rectTexture, Turn);
        }
        else if (Step == 4) {
            rectTexture.y = myWrite.labelRectLeft.y + myWrite.labelRectLeft.height + 4 * Config.WidthRatio;
            GUI.DrawTexture(rectTexture, Turn);
        }
    }
}

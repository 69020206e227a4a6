/*
 * Runs the spin lesson as a numbered Step sequence driven from Update: a timed intro, a climb to
 * 210 (or 20 s), a pause, one detected spin, a pause, a counted run of spins, then missionOK.
 * isRollL and isRollR track left and right spins through stepRollL and stepRollR, which persist
 * between frames. With count false they report a finished spin; with count true they add it to
 * Config.currentScore instead. missionOK rates the score, and missionFIN, invoked 3 s later, sets
 * stepFin and opens the result box. OnGUI draws SpinTxt while a spin is expected.
 */
using UnityEngine;

public class SpinMain : MonoBehaviour
{
    Write myWrite;
    string Msg1 = "Last aerobatic maneuver : the Spin";
    string Msg2 = "Gain altitude to : 210m";
    string Msg3 = "Now do a Spin";
    string Msg4 = "!! Good !!";
    string Msg5 = "Now do Spins as mush as possible, in a row !";
    string Msg10 = "Nice, you know how to make a Spin !";
    public Transform myCraft;
    Clignote myWarn;
    public GameObject Beacon;
    public Texture2D SpinTxt;
    Rect rectTexture;
    int Step;
    float time;
    float txtWidth;
    float txtHeight;
    WinLostGui myWinLostGui;
	/// <summary>
	/// Phase counters for the left and right spin detectors; every completed spin resets both to 0.
	/// </summary>
	public int stepRollL;
    public int stepRollR;

    void Awake()
    {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        Config.winScore = "0";
        Config.currentScore = 0;
        time = 0f;
        this.Step = 0;
        this.stepRollL = 0;
        this.stepRollR = 0;
	}
    // Use this for initialization
    void Start()
    {
        txtWidth = 150f * Config.WidthRatio;
        // Height is 0.782 of width, so at WidthRatio 1 the picture is 150 by 117.3 pixels, placed
        // against the right screen edge.
        txtHeight = txtWidth * 0.782f;
        rectTexture = new Rect(Screen.width - txtWidth, myWrite.labelRectLeft.y + myWrite.labelRectLeft.height + 4 * Config.WidthRatio, txtWidth, txtHeight);
        myWrite.ecrireTopLeft(Msg1);
        Beacon.SetActive(false);
    }
    void Update()
    {
        // Steps advance only while Config.Step is stepInGame or stepInGameButNotReady; in any other
        // state the timers and checks pause.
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
            // y of 210.6 becomes 209.6, which rounds to 210 and passes. The 20 s limit advances
            // the lesson even if the climb is never reached.
            if (time > 20f || (Mathf.Round(myCraft.position.y - 1f) >= 210f)) {
                time = 0f;
                this.Step = 2;
                audio.Play();
				myWrite.ecrireTopLeft(Msg4, 2);
            }
        }
        else if (this.Step == 2) {
            time += Time.deltaTime;
            if (time > 3f) {
                time = 0f;
                this.Step = 3;
                myWrite.ecrireTopLeft(Msg3);
            }
        }
        else if (this.Step == 3) {
            // The score is still 0 here, so the rollAngle shortcut inside the detectors returns
            // false and only a full phase sequence passes this step. Nothing is counted.
            if (this.isRollL(false) || this.isRollR(false)) {
            	myWrite.ecrireTopLeft(Msg4, 2);
                this.audio.Play();
            	this.time = 0f;
            	this.Step = 4;
            }
        }
        else if (this.Step == 4) {
             time += Time.deltaTime;
            if (time > 3f) {
                time = 0f;
                this.Step = 5;
                myWrite.ecrireTopLeft(Msg5);
            }
        }
        else if (this.Step == 5) {
            // With count true, a finished spin adds to the score and returns false. Once the score
            // is above 0, the next frame with rollAngle under 25 returns true, which ends this
            // step.
            if (this.isRollL(true) || this.isRollR(true)) {
            	myWrite.ecrireTopLeft(Msg4, 2);
            	this.time = 0f;
            	this.Step = 6;
            }
        }
        else if (this.Step == 6) {
            time += Time.deltaTime;
            if (time > 2f) {
                time = 0f;
                this.Step = 7;
                this.missionOK();
            }
        }
    }

     bool isRollL(bool count) {
        float rollAngle = Utils.Angle180(myCraft.eulerAngles.x);
        float horizAngle = Utils.Angle180(myCraft.eulerAngles.z);
		float vertAngle = Utils.Angle180(myCraft.eulerAngles.y);
		// When horizAngle is exactly 0, the y angle is tracked in its place.
		if (horizAngle == 0) horizAngle = vertAngle;

        if (rollAngle < 25) {    // Verif déclenchement Roulis forcé (cf spinCamera.cs)
        	if (Config.currentScore == 0) return false;
        	return true;
        }

        // A left spin needs horizAngle to rise above 80, then above 160, then fall below -160,
        // then climb above -100 and finally above -50. At most one phase advances per call.
        if (this.stepRollL == 0) {
            if (horizAngle > 80) this.stepRollL = 1;
        }
        else if (this.stepRollL == 1) {
            if (horizAngle > 160) this.stepRollL = 2;
        }
        else if (this.stepRollL == 2) {
            if (horizAngle < -160) this.stepRollL = 3;
        }
        else if (this.stepRollL == 3) {
            if (horizAngle > -100) this.stepRollL = 4;
        }
        else if (this.stepRollL == 4) {
            if (horizAngle > -50) {
                this.stepRollL = 0;
                this.stepRollR = 0;
                if (!count) return true;
                Config.currentScore++;
                this.audio.Play();
            }
        }
        return false;
    }

    bool isRollR(bool count) {
        float rollAngle = Utils.Angle180(myCraft.eulerAngles.x);
        float horizAngle = Utils.Angle180(myCraft.eulerAngles.z);
		float vertAngle = Utils.Angle180(myCraft.eulerAngles.y);
		if (horizAngle == 0) horizAngle = vertAngle;

        if (rollAngle < 25) {    // Verif déclenchement Roulis forcé (cf spinCamera.cs)
        	if (Config.currentScore == 0) return false;
        	return true;
        }

        // Mirror of the left detector: below -80, below -160, above 160, below 100, then below 50.
        if (this.stepRollR == 0) {
            if (horizAngle < -80) this.stepRollR = 1;
        }
        else if (this.stepRollR == 1)    {
            if (horizAngle < -160) this.stepRollR = 2;
        }
        else if (this.stepRollR == 2)    {
            if (horizAngle > 160) this.stepRollR = 3;
        }
        else if (this.stepRollR == 3)    {
            if (horizAngle <  100) this.stepRollR = 4;
        }
        else if (this.stepRollR == 4)    {
            if (horizAngle < 50) {
                this.stepRollL = 0;
                this.stepRollR = 0;
                if (!count) return true;
                Config.currentScore++;
                this.audio.Play();
            }
        }
        return false;
    }

    public void missionOK() {
        myWrite.ecrireTopLeft(Msg10, 2);
        // Example: with star2 at 3 and star3 at 6, a score of 4 earns 2 stars. Any score below
        // star2, including 0, still earns 1.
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

        // Only Steps 3 and 5 wait on a spin, so the picture shows only then. y is recomputed each
        // frame to stay 4 * WidthRatio below myWrite.labelRectLeft.
        if (Step == 3 || Step == 5) {
            rectTexture.y = myWrite.labelRectLeft.y + myWrite.labelRectLeft.height + 4 * Config.WidthRatio;
            GUI.DrawTexture(rectTexture, SpinTxt);
        }
    }
}

/*
 * Draws the in-game HUD with immediate-mode GUI. OnGUI shows one top-right banner by priority:
 * pause first, then a timed intro, then a mission result, then the normal HUD, and it returns
 * after drawing any of the first three. The normal HUD adds an out-of-range warning, the top-left
 * message with an optional arrow pointing at the Beacon, and one or two score lines chosen by
 * mission type. Other scripts drive it through ecrireTopLeft, ecrireIntro, ecrireMission,
 * ecrirePause, clearPause and ecrireLimit. A banner's style and rect are rebuilt only on the first
 * OnGUI after its setter clears the matching init flag.
 */
using UnityEngine;

public class Write : MonoBehaviour {


	private int sizeTitre;
	private string msgTopLeft;
	private string msgIntro;
	private string msgMission;
	private Color colorTopLeft;
	private bool isPause;
	
	private Rect labelRectTopLeft;
	private Rect labelRectIntro;
	private Rect labelRectMission;
	private Rect labelRectPause;
	public Rect labelRectLeft;
	private Rect radarRectTopLeft;
	/// <summary>
	/// Must be set before ecrireMission is called, which reads it to append failedExplication on a
	/// new line.
	/// </summary>
	public bool hasFailedExplication=false;
	public string failedExplication=string.Empty;
	private bool labelTopLeft=false;
	/// <summary>
	/// The init flags mark a banner whose font, color and rect are already applied; since all
	/// banners share the GameLabelTopLeft style, clearing a flag forces a restyle on the next
	/// OnGUI.
	/// </summary>
	private bool initLabelTopLeft=false;
	private bool initLabelLeft=false;
	private bool initPause=false;
	private bool labelIntro=false;
	private bool initLabelIntro=false;
	private bool labelMission=false;
	private bool initLabelMission=false;
	private Color colorMission;
	private Color colorRouge;
	private Color colorVert;
	
	//radar
	private Texture RadarTexture=null;
	private bool hasRadar=false;
	private Vector2 radarCenter;
	private Transform radarTarget=null;
	private Transform radarFrom;
	private Param2Point myParam2Point;
	
	private float deltaIntro;
	
	private bool isFin=false;

	private bool labelLimit=false;

	
	void Awake() {
		colorRouge=new Color(0.88f,0.0f,0.0f);
		colorVert=new Color(0.0f,0.88f,0.0f);

		hasFailedExplication=false;
		RadarTexture=(Texture2D)Resources.Load ("img/fleche");
		labelRectTopLeft=new Rect(0,0,0,0);
		labelRectIntro=new Rect(0,0,0,0);
		labelRectMission=new Rect(0,0,0,0);
		labelRectPause=new Rect(0,0,0,0);
		labelRectLeft=new Rect(0,0,0,0);
		
		// The radar arrow is a square 54 times WidthRatio wide, so 54 pixels at ratio 1, rotated
		// about its centre.
		var myWidth=54.0f*Config.WidthRatio;
		radarRectTopLeft=new Rect(0,2.0f*Config.WidthRatio,myWidth,myWidth);

		radarCenter=new Vector2(myWidth/2,myWidth/2);
		// Without a Beacon object at Awake the arrow is never drawn; an Aircraft object is
		// required for radarFrom.
		if(GameObject.Find("Beacon")){
			radarTarget=GameObject.Find("Beacon").transform;
		}
		radarFrom=GameObject.Find("Aircraft").transform;
		myParam2Point=new Param2Point();
		isFin=false;
		colorTopLeft=Color.white;
		isPause=false;
	}
	public void changeTextFin () {
		isFin=true;
	}
	/// <summary>
	/// Pause changed the shared style's size and color, so the mission and top-left init flags are
	/// cleared to reapply theirs.
	/// </summary>
	public void clearPause () {
		isPause=false;
		initLabelMission=false;
		initLabelTopLeft=false;
	}
	public void ecrirePause () {
		isPause=true;
		// Clearing initPause makes the next OnGUI rebuild the pause rect.
		initPause=false;
	}
	public void ecrireTopLeft (string msg,int color=0,bool radar=false) {
		hasRadar=radar;
		msgTopLeft=msg;
		// Color 0 is white, 1 red and 2 green; any other value keeps the previous color.
		if(color==0){
			colorTopLeft=Color.white;
		}else if(color==1){
			colorTopLeft=colorRouge;
		}else if(color==2){
			colorTopLeft=colorVert;
		}
		labelTopLeft=true;
		initLabelTopLeft=false;
	}
	/// <summary>
	/// Hides the top-left and intro banners; a mission banner stays.
	/// </summary>
	public void Clear () {
		labelTopLeft=false;
		labelIntro=false;
		deltaIntro=0;
	}
	void Update () {
		// Clamped to zero so OnGUI's deltaIntro>0 test turns false and the intro stops blocking
		// the lower banners.
		if(deltaIntro>0){
			deltaIntro-=Time.deltaTime;
			if(deltaIntro<=0){
				deltaIntro=0;
			}
		}
	}
	void OnGUI () {
		GUI.skin=Config.guiskin;
		GUI.depth=1;
		if(isPause){
			var leTxt="Pause : Mission "+Config.nbMISSION;
			// Banner width is the text width plus 10 times WidthRatio, and x is Screen.width minus
			// that width, which right-aligns it: a 200 pixel text at ratio 1 gives a width of 210.
			if(!initPause){
				initPause=true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize=Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right=Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor=Color.white;
				
				var mySize=GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(leTxt));
				var leWidth=mySize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				var leHeight=mySize.y+4*Config.WidthRatio;
				
				labelRectPause.x=Screen.width-leWidth;
				labelRectPause.y=12*Config.HeightRatio;
				labelRectPause.width=leWidth;
				labelRectPause.height=leHeight;
			}
			GUI.Label(labelRectPause,leTxt,"GameLabelTopLeft");
			return;
		}
		// The intro shows only while deltaIntro is positive; after it expires, labelIntro stays
		// true but OnGUI falls through.
		if(labelIntro && deltaIntro>0){
			if(!initLabelIntro){
				initLabelIntro=true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize=Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right=Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor=Color.white;
				
				var mySize=GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgIntro));
				var leWidth=mySize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				var leHeight=mySize.y+4*Config.WidthRatio;
				
				labelRectIntro.x=Screen.width-leWidth;
				labelRectIntro.y=12*Config.HeightRatio;
				labelRectIntro.width=leWidth;
				labelRectIntro.height=leHeight;
			}
			GUI.Label(labelRectIntro,msgIntro,"GameLabelTopLeft");
			return;
		}
		if(labelMission){
			if(!initLabelMission){
				initLabelMission=true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize=Mathf.RoundToInt(30*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right=Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor=colorMission;
				
				var mySize=GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgMission));
				var leWidth=mySize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				var leHeight=mySize.y+4*Config.WidthRatio;
				
				labelRectMission.x=Screen.width-leWidth;
				labelRectMission.y=12*Config.HeightRatio;
				labelRectMission.width=leWidth;
				labelRectMission.height=leHeight;
			}
			GUI.Label(labelRectMission,msgMission,"GameLabelTopLeft");
			return;
		}
		if(Config.showGUI){
			if(labelLimit){
				GUI.skin.GetStyle("GameLabelLimit").fontSize=Mathf.RoundToInt(32*Config.WidthRatio);
				GUI.Label(new Rect(0,Screen.height*0.15f,Screen.width,50*Config.WidthRatio),"!! Signal out of range !!","GameLabelLimit");
			}
			if(labelTopLeft){
				if(!initLabelTopLeft){
					initLabelTopLeft=true;
					GUI.skin.GetStyle("GameLabelTopLeft").fontSize=Mathf.RoundToInt(19*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").padding.right=Mathf.RoundToInt(10*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor=colorTopLeft;
					
					var mySize=GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgTopLeft));
					var leWidth=mySize.x+Mathf.RoundToInt(10*Config.WidthRatio);
					var leHeight=mySize.y+4*Config.WidthRatio;
					
					labelRectTopLeft.x=Screen.width-leWidth;
					labelRectTopLeft.y=12*Config.HeightRatio;
					labelRectTopLeft.width=leWidth;
					labelRectTopLeft.height=leHeight;
					// The arrow is placed to the banner's left, overlapping it by a tenth of its
					// own width.
					if(hasRadar)	radarRectTopLeft.x=labelRectTopLeft.x-radarRectTopLeft.width*0.9f;
				}
				GUI.Label(labelRectTopLeft,msgTopLeft,"GameLabelTopLeft");
				if(hasRadar && radarTarget!=null){
					// GUI.matrix is saved and restored so the rotation applied for the arrow does
					// not tilt later GUI drawing.
					var rotMatrix=GUI.matrix;
					// Param2Point.calculParam takes the aircraft position, the beacon position and
					// the aircraft's yaw; its angleXZ sets the arrow's rotation in degrees about
					// its centre.
					myParam2Point.calculParam(radarFrom.position,radarTarget.position,radarFrom.eulerAngles.y);
					GUIUtility.RotateAroundPivot(myParam2Point.angleXZ, new Vector2(radarRectTopLeft.x + radarCenter.x, radarRectTopLeft.y + radarCenter.y));
					GUI.DrawTexture(radarRectTopLeft, RadarTexture);
					GUI.matrix=rotMatrix;
				}
			}
			
			if(!initLabelLeft){
				initLabelLeft=true;
				GUI.skin.GetStyle("GameLabelLeft").fontSize=Mathf.RoundToInt(15*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft").padding.right=Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft").normal.textColor=Color.white;
				
				GUI.skin.GetStyle("GameLabelLeft2").fontSize=Mathf.RoundToInt(13*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft2").padding.right=Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft2").normal.textColor=Color.white;
			}
			string leLeft=string.Empty;
			string leLeft2=string.Empty;
			Color colorLeft=Color.white;
			Color colorLeft2=Color.white;
			// Most types show the score out of 2. Spin and Parking show a bare count, and Parking
			// turns red on any collision. TakeOff turns green above 18, Landing shows -- for -1,
			// and Checkpoint with opt1 1 adds a ring count out of 3.
			switch (Config.currentMISSION.Type) {
			case Config.typeWaterLand:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeCanadair:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeCarrier:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeSkyWriting:
				leLeft="Loops : "+Config.currentScore+" / 2";
				break;
			case Config.typeTutoPa47:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeBirds:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeUpsideDown:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeTempest:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeRazmotte:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeEngineBreak:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeLoop:
				leLeft="Aerobatics : "+Config.currentScore+" / 2";
				break;
			case Config.typeSpin:
				leLeft="Number of Spin : "+Config.currentScore;
				break;
			case Config.typeRoll:
				leLeft="Aerobatics : "+Config.currentScore+" / 2";
				break;
			case Config.typeUturn:
				leLeft="Aerobatics : "+Config.currentScore+" / 2";
				break;
			case Config.typeParking:
				leLeft="Collision : "+Config.currentScore;
				if(Config.currentScore!=0)colorLeft=colorRouge;
				break;
			case Config.typeTakeOff:
				leLeft="Takeoff Speed : "+Config.currentScore;
				if(Config.currentScore>18)colorLeft=colorVert;
				break;
			case Config.typeLanding:
				var leLeftTxt=Config.currentScore.ToString();
				if(Config.currentScore==-1)leLeftTxt="--";
				leLeft="Landing Distance : "+leLeftTxt+" m";
				break;
			case Config.typeCheckpoint:
				leLeft="Stars : "+Config.currentScore+" / 2";
				if(Config.currentMISSION.opt1==1)leLeft2="Stars Rings : "+Config.currentScore2+" / 3";
				break;
			case Config.typeBalloon:
				// Balloon reads its time left from winScore and the balloon count from
				// currentScore.
				leLeft="Timeleft : "+Config.winScore+" sec";
				leLeft2="Exploded Balloons : "+Config.currentScore;
				break;
			case Config.typePub:
				leLeft="Stars : "+Config.currentScore+" / 2";
				break;
			case Config.typeFollowMe:
				// Follow Me expects winScore to hold a parseable number; the label turns red
				// at opt2 and orange at opt1.
				if(!isFin && Config.currentScore!=-1){
					var distance=float.Parse(Config.winScore);
					// With opt1 at 50 and opt2 at 100, a winScore of 75 turns the label orange and
					// 120 turns it red; below 50 it stays white.
					if(distance>=Config.currentMISSION.opt2){
						colorLeft=new Color(0.9f,0.18f,0.18f);
					}else if(distance>=Config.currentMISSION.opt1){
						colorLeft=new Color(0.9f,0.46f,0.17f);
					}
					leLeft="Distance : "+Config.winScore+" m";
					leLeft2="Max Distance : "+Config.currentScore.ToString("F1")+" m";
				}else if(isFin){
					colorLeft=new Color(1.0f,1.0f,1.0f);
					leLeft="Max Distance : "+Config.winScore+" m";
				}else{
					leLeft="Distance : -- m";
					leLeft2="Max Distance : -- m";
				}
				break;
			}
			if(leLeft.Length>0){
				Vector2 mySizeLeft;
				// With two lines, the rect takes the size of the wider one, so both fit the same
				// right-aligned column.
				if(leLeft2.Length>0){
					var mySizeLeft1=GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent(leLeft));
					var mySizeLeft2=GUI.skin.GetStyle("GameLabelLeft2").CalcSize(new GUIContent(leLeft2));
					if(mySizeLeft1.x<mySizeLeft2.x){
						mySizeLeft=mySizeLeft2;
					}else{
						mySizeLeft=mySizeLeft1;
					}
				}else{
					mySizeLeft=GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent(leLeft));
				}
				var leWidthLeft=mySizeLeft.x+Mathf.RoundToInt(10*Config.WidthRatio);
				var leHeightLeft=mySizeLeft.y+6*Config.WidthRatio;
				
				labelRectLeft.x=Screen.width-leWidthLeft;
				// The score column starts 6 times HeightRatio below the top-left banner's bottom,
				// using whatever rect that banner last had, or zeros from Awake.
				labelRectLeft.y=6*Config.HeightRatio+labelRectTopLeft.y+labelRectTopLeft.height;
				labelRectLeft.width=leWidthLeft;
				labelRectLeft.height=leHeightLeft;
				GUI.color=colorLeft;
				GUI.Label(labelRectLeft,leLeft,"GameLabelLeft");
				if(leLeft2.Length>0){
					// The second line sits below the first with a gap of 1 times WidthRatio, in
					// the smaller GameLabelLeft2 style.
					labelRectLeft.y+=labelRectLeft.height+1*Config.WidthRatio;
					GUI.color=colorLeft2;
					GUI.Label(labelRectLeft,leLeft2,"GameLabelLeft2");
				}
			}
		}
	}
	public void ecrireIntro (string msg,float time) {
		// time is in seconds: ecrireIntro with 3 keeps the intro up for roughly 3 seconds of
		// Update ticks.
		deltaIntro=time;
		labelIntro=true;
		initLabelIntro=false;
		
		msgIntro=msg;
	}
	public void ecrireLimit (bool write) {
		labelLimit=write;
	}
	public void ecrireMission (string msg,int color) {
		if(color==0){
			colorMission=Color.white;
		}else{
			colorMission=colorRouge;
		}
		labelMission=true;
		initLabelMission=false;
		msgMission=msg;
		// The explanation is appended at call time, so it must be set beforehand; a later change
		// does not reach msgMission.
		if(hasFailedExplication){
			msgMission+="\n"+failedExplication;
		}
	}

}

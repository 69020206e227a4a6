/*
 * Lays out the on-screen touch controls and the pause button, and publishes the sizes and anchor
 * values that the instrument scripts read. Awake sizes everything from the Config screen ratios,
 * caps or overrides the sizes for tablet and small-screen configurations, finds each control
 * object by name, sets its pixelInset and then calls its StartMe. Unity runs every Awake before
 * any Start, so the Tool scripts can read posXTool, posYTool, size_ToolX and pad_8 in their own
 * Start. OnGUI draws the pause button and passes clicks to PauseGui.askForPause.
 */
using UnityEngine;

public class ManageGUI : MonoBehaviour {
	/// <summary>
	/// Textures for the action button, swapped by RefreshCanadairTexture.
	/// </summary>
	private Texture2D Canadair0;
	private Texture2D Canadair1;

	/// <summary>
	/// Gear and brake images chosen by RefreshBreakTexture; Awake sets which image file each field
	/// holds, and the file numbers differ from the field numbers.
	/// </summary>
	private Texture2D Break0;
	private Texture2D Break1;
	private Texture2D Break2;
	private Texture2D Break3;
	private Texture2D Break5;
	private Texture2D Break6;

	public GUITexture guiLeftPad;
	public GuiPadThrotle padLeftPad;

	public GUITexture guiRightPad;
	public GuiPadXY padRightPad;

	public GUITexture guiAction;
	public GuiButton buttonAction;

	public GUITexture guiCenterPad;
	public GuiPad padCenterPad;

	public GUITexture guiBreak;
	public GuiButton buttonBreak;

	public Rect rectPause;

	/// <summary>
	/// These defaults are overwritten in Awake before any other script reads them.
	/// </summary>
	public float size_Pad = 208;
	public float size_Thrust = 260;
	public float size_OneBTX = 80;
	public float size_CameraX = 48;
	public float size_FireX = 150;

	public float size_FireY = 70;

	public float pad_8 = 8;
	public float padY_8 = 8;
	public float pad_16 = 16;
	public float pad_20 = 20;
	public float pad_32 = 32;
	public float pad_40 = 40;

	/// <summary>
	/// Set at the end of Awake; the instrument scripts read them in Start to place their dials.
	/// </summary>
	public float posXTool;
	public float posYTool;
	public float size_ToolX;
	public float size_GearY;

	private PauseGui pauseMenu;

	void Awake () {
		float extraPosition = 0;

		// The drop-button textures are loaded only when TypeSB is typeSBCanadair. Otherwise
		// RefreshCanadairTexture assigns null textures.
		if(Config.currentMISSION.TypeSB == Config.typeSBCanadair){
			Canadair0 = (Texture2D)Resources.Load("img/canadair0");
			Canadair1 = (Texture2D)Resources.Load("img/canadair1");
		}

		Break0 = (Texture2D)Resources.Load("img/gear1");
		Break1 = (Texture2D)Resources.Load("img/gear3");
		Break2 = (Texture2D)Resources.Load("img/gear0");
		Break3 = (Texture2D)Resources.Load("img/gear2");
		Break5 = (Texture2D)Resources.Load("img/gear6");
		Break6 = (Texture2D)Resources.Load("img/gear5");

		// Horizontal sizes scale with WidthRatio and vertical ones with HeightRatio.
		float ratioH = Config.WidthRatio;
		float ratioV = Config.HeightRatio;

		size_Pad = 208 * ratioH;
		size_Thrust = 260 * ratioV;
		size_OneBTX = 80 * ratioH;
		size_CameraX = 60 * ratioH;
		size_FireX = 150 * ratioH;
		size_FireY = 70 * ratioV;
		
		pad_8 = 8 * ratioH;
		padY_8 = 8 * ratioV; 

		pad_16 = 16 * ratioV;
		pad_20 = 20 * ratioV;
		pad_32 = 32 * ratioH; 
		pad_40 = 40 * ratioH;

		//TABLETTE!!!
		if(Config.Tablette){
			// The ratio is recomputed from screen DPI, and Mathf.Min keeps the smaller of the two
			// sizes, so this block can only shrink controls; e.g. at 264 DPI the ratio is about
			// 2.58 and the pad cap is about 386, so a screen-based pad of 312 is kept.
			ratioH = 1.6f * Config.screenDPI / 164;
			ratioV = 1.6f * Config.screenDPI / 164;
			
			size_Pad = Mathf.Min(size_Pad,150 * ratioH);
			size_Thrust = Mathf.Min(size_Thrust, 211 * ratioV);
			size_OneBTX = Mathf.Min(size_OneBTX, 71 * ratioH);
			size_CameraX = Mathf.Min(size_CameraX, 50 * ratioH);
			size_FireX = Mathf.Min(size_FireX, 130 * ratioH);
			size_FireY = Mathf.Min(size_FireY, 61 * ratioV);
			
			pad_8 = Mathf.Min(pad_8,8 * ratioH);
			pad_16 = Mathf.Min(pad_16,16 * ratioV);
			pad_20 = Mathf.Min(pad_20,20 * ratioV);
			pad_32 = Mathf.Min(pad_32,32 * ratioH);
			pad_40 = Mathf.Min(pad_40,40 * ratioH);
		}


		//TABLETTE MINI!!!
		if(Config.MiniTablette){
			// Same capping with a divisor of 306; if both tablet flags are set, these caps apply
			// on top of the earlier ones.
			ratioH = 1.6f * Config.screenDPI / 306;
			ratioV = 1.6f * Config.screenDPI / 306;

			size_Pad = Mathf.Min(size_Pad,192 * ratioH);
			size_Thrust = Mathf.Min(size_Thrust, 249 * ratioV);
			size_OneBTX = Mathf.Min(size_OneBTX, 80 * ratioH);
			size_CameraX = Mathf.Min(size_CameraX, 60 * ratioH);
			size_FireX = Mathf.Min(size_FireX, 150 * ratioH);
			size_FireY = Mathf.Min(size_FireY, 70 * ratioV);
			
			pad_8 = Mathf.Min(pad_8,8 * ratioH);
			padY_8 = Mathf.Min(padY_8,8 * ratioV); 
			pad_16 = Mathf.Min(pad_16,16 * ratioV);
			pad_20 = Mathf.Min(pad_20,20 * ratioV);
			pad_32 = Mathf.Min(pad_32,32 * ratioH);
			pad_40 = Mathf.Min(pad_40,40 * ratioH);
		}
		
		//TRES PETIT ECRAN!!!
		if(Config.Mini){
			// This block replaces the sizes outright, and ratioH may by now be the DPI-based value
			// from a tablet block.
			ratioH *= 1f;
			ratioV *= 1f;
			size_Pad = 220 * ratioH;
			size_Thrust = 286 * ratioV;
			size_OneBTX = 80 * ratioH;
			size_CameraX = 58 * ratioH;
			size_FireX = 165 * ratioH;
			size_FireY = 77 * ratioV;
			
			pad_8 = 8 * ratioH;
			pad_16 = 15 * ratioV; 
			pad_20 = 18 * ratioV;
			pad_32 = 20 * ratioH;
			pad_40 = 38 * ratioH;
		}

		//BIG TOOLS
		guiLeftPad = (GUITexture)GameObject.Find("LeftPad").GetComponent(typeof(GUITexture));
		padLeftPad = (GuiPadThrotle)GameObject.Find("LeftPad").GetComponent(typeof(GuiPadThrotle));

		guiRightPad = (GUITexture)GameObject.Find("RightPad").GetComponent(typeof(GUITexture));
		padRightPad = (GuiPadXY)GameObject.Find("RightPad").GetComponent(typeof(GuiPadXY));

		buttonBreak = (GuiButton)GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
		guiBreak = (GUITexture)GameObject.Find("BreakButton").GetComponent(typeof(GUITexture));

		guiCenterPad = (GUITexture)GameObject.Find("CenterPad").GetComponent(typeof(GUITexture));
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));

		pauseMenu = (PauseGui)GameObject.Find("PauseBox").GetComponent(typeof(PauseGui));

		Color transparence = new Color(0.5F, 0.5F, 0.5F, 90.0F/255.0F);
		guiRightPad.color = transparence;

		transparence = new Color(0.5F, 0.5F, 0.5F, 110.0F/255.0F);
		guiLeftPad.color = transparence;
		guiBreak.color = transparence;

		buttonAction = (GuiButton)GameObject.Find("ActionButton").GetComponent(typeof(GuiButton));
		guiAction = (GUITexture)GameObject.Find("ActionButton").GetComponent(typeof(GUITexture));

		// The throttle width follows its height, e.g. 260 / 2.2 ≈ 118.
		float size_X = size_Thrust / 2.2F;

		float posX = pad_32 * (0.9f) + pad_8;
		guiLeftPad.pixelInset = new Rect(posX,pad_32 + extraPosition,size_X,size_Thrust);
		// Each StartMe is called only after that control's pixelInset is assigned.
		padLeftPad.StartMe();

		// Right edge minus the margin, e.g. 1280 - 208 - 32 = 1040; left-handed mode mirrors it to
		// the left margin.
		posX = (Screen.width - size_Pad - pad_32);
		if(Config.leftHand == true) posX = pad_32;
		guiRightPad.pixelInset = new Rect(posX, pad_32 + extraPosition, size_Pad, size_Pad);
		padRightPad.StartMe();

		posX = pad_40 + size_Pad;
		float sizeX = Screen.width - posX;
		// A width of sizeX - posX equals Screen.width - 2·posX, so the pad is centred
		// horizontally; with 1280 and 248 it spans 248 to 1032.
		guiCenterPad.pixelInset = new Rect(posX ,Screen.height * 30/100f, sizeX - posX, Screen.height/2f);
		padCenterPad.StartMe();

		// OnGUI coordinates start at the top-left, so this square sits in the top-left corner.
		rectPause = new Rect(0,0,size_CameraX, size_CameraX);

		//BREAK
		size_GearY = size_Thrust * 0.47f;

		posX = pad_32 * (0.9f) + pad_8 + size_X;
		guiBreak.pixelInset = new Rect(posX,pad_32 - size_Thrust*0.06f + extraPosition, size_GearY*0.742f, size_GearY);
		buttonBreak.StartMe();

		posXTool = Screen.width / 2f;
		// The dials are square, with the fire-button height as their side, and are anchored on the
		// screen centre 5·HeightRatio above the bottom edge.
		size_ToolX = size_FireY;
		posYTool = 5 * Config.HeightRatio;

		if(Config.currentMISSION.HasSB){
			posX = (Screen.width - size_OneBTX - pad_20);
			if(Config.leftHand == true) posX = pad_20;
			// The action button sits above the right pad; without HasSB its object is deactivated
			// and its StartMe is never called.
			guiAction.pixelInset = new Rect(posX,size_Pad + (pad_32 + pad_20 + extraPosition), size_OneBTX, size_OneBTX);
			buttonAction.StartMe();
		}else{
			guiAction.gameObject.SetActive(false);
		}

	}

	void Start () {
		// Starts with the brake off and the gear flag set.
		RefreshBreakTexture (false, true);
	}


	public void RefreshCanadairTexture(bool onoff){
		if(onoff){
			// True selects Canadair0 and false selects Canadair1.
			guiAction.texture = Canadair0;	    
		}else{
			guiAction.texture = Canadair1;	    
		}
	}

	public void RefreshBreakTexture(bool Break, bool Gear){
		
		if(Break == false){
			// Without retractable gear, the Gear argument is ignored and only the brake flag picks
			// the image.
			if(Config.currentMISSION.HasGearRetract){
				if(Gear == false){
					guiBreak.texture = this.Break0;	    
				}else{
					guiBreak.texture = this.Break1;
				}
			}else{
				guiBreak.texture = this.Break5;
			}
		}else{
			if(Config.currentMISSION.HasGearRetract){
				if(Gear == false){
					guiBreak.texture = this.Break2;	    
				}else{
					guiBreak.texture = this.Break3;
				}
			}else{
				guiBreak.texture = this.Break6;
			}
		}

	}


	void OnGUI () 
	{
		// stepFin and stepFinFailed hide the pause button. askForPause treats the same steps
		// specially.
		if(Config.Step == Config.stepFin || Config.Step == Config.stepFinFailed) return;

		GUI.skin = Config.guiskin;
		
		// The "PauseBT" style must exist in Config.guiskin.
		if(GUI.Button(rectPause,"","PauseBT")){
			pauseMenu.askForPause();	
		}

	}
}

/*
 * Draws an altimeter dial with a three-digit readout and a needle that turns with the aircraft's
 * height. Start places the dial from values ManageGUI computed in Awake, and OnGUI reads the
 * aircraft's height every call.
 */
using UnityEngine;

public class ToolAltitude : MonoBehaviour {
	
	//declare the texures to be used in the editor
	public Texture2D smallneedletexture;
	public Texture2D altimeter;
	
	private ManageGUI myGui;
	private Transform myAircraft;
	public int Position = 2;
	private int tailleTexte = 11;
	
	private bool initFont = false;
	
	Rect rectLabel;
	Rect rectInit;
	Vector2 vecCenter;
	
	private string msg;
	
	
	void Awake () {
		
		myAircraft = GameObject.Find ("Aircraft").transform;
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent(typeof(ManageGUI));
		initFont = false;
	}
	
	void Start () {
		float size = myGui.size_ToolX;
		float halfSize;
		// Begins pad_8 to the right of the horizon dial, which ToolHorizontal centres on posXTool.
		float posX = myGui.posXTool + size * 0.5f + myGui.pad_8;
		float posY = Screen.height - myGui.posYTool - size;
		
		halfSize = size * 0.5f;
		
		rectInit = new Rect(posX, posY, size, size);
		vecCenter = new Vector2(rectInit.x + halfSize, rectInit.y + halfSize);
		
		// Text size follows the dial size, e.g. 70 / 7 = 10, and the label is 2.8 times that wide.
		tailleTexte = Mathf.RoundToInt(size / 7);
		float textWidth = tailleTexte * 2.8f;
		rectLabel = new Rect(rectInit.x + size / 2 - textWidth / 2, rectInit.y + 0.595f * size, textWidth, tailleTexte * 1.1f);
	}
	
	void OnGUI () {
		GUI.skin = Config.guiskin;
		if(!initFont){
			initFont = true;
			// This sets the font size once on the shared skin style, which ToolSpeed also draws
			// with.
			GUI.skin.GetStyle("GameLabelSpeed").fontSize = tailleTexte;
		}
		
		// Height minus 1, rounded and clamped to 0–999 so that it fits three digits.
		float currentAltitude = Mathf.Clamp(Mathf.Round (myAircraft.position.y - 1), 0, 999);
		
		GUI.DrawTexture(rectInit, altimeter);
		
		msg = currentAltitude.ToString();
		// Pads to three digits, e.g. 7 gives "007" and 45 gives "045".
		if(currentAltitude <= 9){
			msg = "00" + currentAltitude;
		}else if(currentAltitude <= 99){
			msg = "0" + currentAltitude;
		}
		
		GUI.Label(rectLabel, msg, "GameLabelSpeed");
		
		Matrix4x4 matrixBackup = GUI.matrix;
		
		// One full turn per 100 units, e.g. 250 gives 900°, which points the same way as 180°.
		float needleAngle = (currentAltitude * 360) / 100;
		
		GUIUtility.RotateAroundPivot(needleAngle, vecCenter);
		
		GUI.DrawTexture(rectInit, smallneedletexture, ScaleMode.ScaleToFit, true);
		// Restoring the matrix keeps the rotation from affecting later GUI drawing.
		GUI.matrix = matrixBackup;
		
	}
}

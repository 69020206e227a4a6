/*
 * Draws a speedometer whose readout and needle follow the average of the last 50 speeds. OnGUI
 * stores each new speed in a ring buffer and keeps a running total, then places the text and
 * needle from that average.
 */
using UnityEngine;

public class ToolSpeed : MonoBehaviour {

	//declare the texures to be used in the editor
	public Texture2D needleTexture;
	public Texture2D tacho_texture;
	
	private ManageGUI myGui;
	private Rigidbody myAircraft;
	public int Position = 3;
	private int tailleTexte = 11;
	
	/// <summary>
	/// The window counts OnGUI calls, not frames, and OnGUI can run more than once per frame.
	/// </summary>
	int nbTab = 50;
	
	Rect rectLabel;
	Rect rectInit;
	Vector2 vecCenter;
	
	float[] tab;
	int currentTab;
	float currentTotal;
	
	string msg;
	
	void Awake () {

		myAircraft = GameObject.Find ("Aircraft").rigidbody;
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent(typeof(ManageGUI));
	}

	void Start () {
		tab = new float[nbTab];
		
		for(int i=0;i<nbTab;i++){
			tab[i] = 0;
		}
		currentTab = 0;
		currentTotal = 0;

		float size = myGui.size_ToolX;
		float posX;
		float halfSize;
		float posY = Screen.height - myGui.posYTool - size;
		
		halfSize = size * 0.5f;
		// Placed pad_8 to the left of the horizon dial, mirroring the altimeter.
		posX = myGui.posXTool - size * 1.5f - myGui.pad_8;
		
		rectInit = new Rect(posX,posY,size,size);
		vecCenter = new Vector2(rectInit.x + halfSize, rectInit.y + halfSize);
		
		tailleTexte = Mathf.RoundToInt(size/7);
		float textWidth = tailleTexte * 2;
		
		rectLabel = new Rect(rectInit.x + size/2 - textWidth/2, rectInit.y + 0.595f*size, textWidth, tailleTexte * 1.1f);
		
	}
	
	void OnGUI () {
		GUI.skin = Config.guiskin;
		GUI.DrawTexture(rectInit, tacho_texture);
		
		float currentSpeed = myAircraft.velocity.magnitude;
		
		// Swapping the oldest sample for the new one keeps the total current without summing the
		// whole buffer.
		currentTotal -= tab[currentTab];
		currentTotal += currentSpeed;
		tab[currentTab] = currentSpeed;
		
		currentTab ++;
		if(currentTab >= nbTab){
			currentTab = 0;
		}
		
		// The divisor is always nbTab, so while the buffer still holds zeros the average starts
		// low and rises over the first 50 calls.
		float newSpeed = currentTotal / nbTab;
		
		msg = Mathf.RoundToInt(newSpeed).ToString();
		// Only one leading zero is added, e.g. 7 gives "07".
		if(Mathf.RoundToInt(newSpeed) <= 9){
			msg = "0" + msg;
		}
		
		GUI.Label(rectLabel, msg, "GameLabelSpeed");
		
		Matrix4x4 matrixBackup = GUI.matrix;
		// The needle sits at -128° at zero and turns 9° per unit, e.g. 20 gives 52°.
		float needleAngle = (-128f + newSpeed * 9);
		GUIUtility.RotateAroundPivot(needleAngle, vecCenter);
		
		GUI.DrawTexture(rectInit, needleTexture, ScaleMode.ScaleToFit, true);
		GUI.matrix = matrixBackup;
	}
}

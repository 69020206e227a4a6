/*
 * Draws an artificial horizon: a tall foreground strip moved up and down by pitch and turned by
 * roll inside a clipped window, with the frame drawn over it. The dial is centred on
 * ManageGUI.posXTool.
 */
using UnityEngine;

public class ToolHorizontal : MonoBehaviour {

	private ManageGUI myGui;
	private Transform myAircraft;
	public Texture2D bgImage;
	public Texture2D fgImage;
	public float pitch;
	public float tilt;
	
	private float nb210;
	public int Position = 0;
	private Rect rectInit;
	private Rect rectIn;
	private Rect rectImg;
	private Vector2 vecCenter;
	
	private float nb84;
	private float nb512;

	void Awake () {

		myAircraft = GameObject.Find ("Aircraft").transform;
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent(typeof(ManageGUI));
	}
	
	void Start () {
		float size = myGui.size_ToolX;
		float posX = myGui.posXTool - size/2;
		float posY = Screen.height - myGui.posYTool - size;
		
		// With a 128-pixel dial these give nb210 = 210, nb512 = 512, nb22 = 22, nb84 = 84 and nb42
		// = 42.
		nb210 = 1.640625f * size;
		nb512 = 4 * size;
		
		float nb22 = 0.171875f * size;
		nb84 = 0.65625f * size;
		float nb42 = 0.328125f * size;
		
		rectInit = new Rect(posX, posY, size, size);
		rectIn = new Rect(nb22, nb22, nb84, nb84);
		rectImg = new Rect(0, 0, size, size);
		
		// The pivot uses coordinates local to rectIn, because GUI groups move the origin, and
		// marks its centre.
		vecCenter = new Vector2(nb42, nb42);
	}

	void OnGUI() {
		// Angles of 180 or more are shifted down by 360 so that pitch is signed; with a 128 dial,
		// x = 10 gives -222 and x = 350 gives -202.
		if(myAircraft.eulerAngles.x < 180){
			pitch = -nb210 - (myAircraft.eulerAngles.x+2) * nb512/512;
		}else{
			pitch = -nb210 - (myAircraft.eulerAngles.x+2 - 360) * nb512/512; 
		}
		tilt = myAircraft.eulerAngles.z;

		GUI.BeginGroup(rectInit);
		GUI.BeginGroup(rectIn);
		Matrix4x4 matrixBackup2 = GUI.matrix;
		GUIUtility.RotateAroundPivot(tilt, vecCenter);
		
		Rect rectFg = new Rect(0, pitch, nb84, nb512);
		
		GUI.DrawTexture(rectFg, fgImage, ScaleMode.ScaleToFit, true);
		// The matrix is restored before the groups close, so the frame is drawn unrotated.
		GUI.matrix = matrixBackup2;
		GUI.EndGroup();
		GUI.DrawTexture(rectImg, bgImage);
		GUI.EndGroup();
	}
}

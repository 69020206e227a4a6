/*
 * Draws a heading strip that scrolls sideways inside a clipped window under a frame image, driven
 * by the aircraft's yaw. Position moves the dial right from posXTool in steps of one dial width
 * plus pad_16.
 */
using UnityEngine;

public class ToolCompass : MonoBehaviour
{

    private ManageGUI myGui;
    private Transform myAircraft;

    public Texture2D bgImage;
    public Texture2D fgImage;
    public float compass;
    
    public int Position = 1;
    
    private float sizeToolX;
    
    private float nb24;
    private float nb270;
    private float nb40;
    private float nb80;
    private float nb48;
    
    private float posX;
    private float posY;
    
    private float nb5;
    private float nb05;
    
    private Rect rectInit;
    private Rect rectIn;
    private Rect rectImg;
    
    void Awake()
    {
        myAircraft = GameObject.Find("Aircraft").transform;
        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
    }
    
    void Start()
    {
        sizeToolX = myGui.size_ToolX;
        
        posX = myGui.posXTool + (sizeToolX + (myGui.pad_16)) * Position;
        posY = Screen.height - myGui.posYTool - sizeToolX;
        
        // The multipliers are fractions of 128, so a 128-pixel dial gives nb24 = 24, nb40 = 40,
        // nb80 = 80, nb48 = 48, nb270 = 270, nb5 = 5 and nb05 = 0.5.
        nb24 = 0.1875f * sizeToolX;
        nb40 = 0.3125f * sizeToolX;
        nb80 = 0.625f * sizeToolX;
        nb48 = 0.375f * sizeToolX;
        nb270 = 2.109375f * sizeToolX;
        nb5 = 0.0390625f * sizeToolX;
        nb05 = 0.00390625f * sizeToolX;
        
        rectInit = new Rect(posX, posY, sizeToolX, sizeToolX);
        rectIn = new Rect(nb24, nb40, nb80, nb48);
        rectImg = new Rect(0, 0, sizeToolX, sizeToolX);
    }
    
    void OnGUI()
    {
        float shiftedHeading;
        // eulerAngles.y is below 360, so a single subtraction keeps the shifted value within (0,
        // 360].
        shiftedHeading = myAircraft.eulerAngles.y + 115;
        if (shiftedHeading > 360)
            shiftedHeading -= 360;
        
        // The strip moves nb05 per degree; with a 128 dial and a shifted heading of 90 it sits at
        // 270·-0.5 - 5 = -140.
        compass = (360 - shiftedHeading) * -nb05 - nb5;
        
        // The inner group clips the strip to rectIn, and the frame is drawn afterwards so that it
        // overlays the strip.
        GUI.BeginGroup(rectInit);
        GUI.BeginGroup(rectIn);
        GUI.DrawTexture(new Rect(compass, 0, nb270, nb48), fgImage, ScaleMode.ScaleToFit);
        GUI.EndGroup();
        GUI.DrawTexture(rectImg, bgImage);
        GUI.EndGroup();
    }
    
}

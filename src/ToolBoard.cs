/*
 * Draws a board texture along the bottom of the screen, centred on the tool X position and sized
 * from layout values on the GUI controller found in Awake.
 */
using UnityEngine;

public class ToolBoard : MonoBehaviour
{
    public Texture2D board;
    Rect rectInit;
    ManageGUI myGui;
    void Awake()
    {
        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
    }

    // Use this for initialization
    void Start()
    {
        // Room for three tool slots plus nine paddings.
        float width = myGui.size_ToolX * 3 + myGui.pad_8 * 9;
        float height = (myGui.size_ToolX) + myGui.padY_8 * 1.5f;

        float PosX = myGui.posXTool - (width / 2);
        float PosY = Screen.height - height;

        rectInit = new Rect(PosX, PosY, width, height);

    }

    void OnGUI()
    {

        GUI.depth = 2;
        GUI.skin = Config.guiskin;
        GUI.DrawTexture(rectInit, board);
    }

}

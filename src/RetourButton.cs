using UnityEngine;

/// <summary>
/// Back button of the menu, drawn at the bottom right while showButton is true; it calls
/// Menu.retourBT.
/// </summary>
public class RetourButton : MonoBehaviour
{
	public bool showButton = false;
	private Menu myMenu;

	void Start ()
	{
		myMenu = (Menu)GameObject.Find("Menu").GetComponent(typeof(Menu));
	}

	void OnGUI ()
	{
		if (!showButton) return;

		GUI.skin = Config.guiskin;
		GUI.depth = 1;

		// Same place and size as Menu's own RetourBT buttons.
		float btWidth = 90.625f * Config.WidthRatio;
		float btHeight = 81.25f * Config.HeightRealRatio;
		float padX = 10f * Config.WidthRatio;
		float padY = 14f * Config.HeightRealRatio;
		if (GUI.Button(new Rect(Screen.width - padX - btWidth, Screen.height - padY - btHeight, btWidth, btHeight), string.Empty, "RetourBT"))
		{
			myMenu.retourBT();
		}
	}
}

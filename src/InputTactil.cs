/*
 * Drives PlayerMove from the touch controls each frame. Every touch is passed to each pad and
 * button, which set their own status and position, and this class then reads those states. The
 * left pad gives thrust, the right pad gives pitch and roll, the center pad drags the view, and
 * the break and action buttons trigger commands. A control found in SORTIE is reset here after it
 * is handled. StartMe must run first to look up the controls and the mission options.
 */
using UnityEngine;

public class InputTactil : MonoBehaviour {
	
	GuiPadThrotle padLeftPad;
	GuiPadXY padRightPad;
	GuiPad padCenterPad;
	
	GuiButton buttonBreak;
	GuiButton buttonGear;
	float TOUCH_SCALE_FACTOR = 180.0f / 960;
	float previousX;
	float previousY;
	
	GuiButton buttonAction;
	
	bool showActionButton;
	bool showGearButton;

  bool disablePitch;
	bool updateRoll;
	
	
	// Use this for initialization
	public void StartMe () {
		
		padLeftPad = (GuiPadThrotle) GameObject.Find("LeftPad").GetComponent(typeof(GuiPadThrotle));
		padRightPad = (GuiPadXY) GameObject.Find("RightPad").GetComponent(typeof(GuiPadXY));
		padCenterPad = (GuiPad) GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		
		buttonBreak = (GuiButton) GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
		
		// The action button is looked up, fed and read only when the mission has it, so
		// buttonAction stays null otherwise.
		showActionButton = Config.currentMISSION.HasSB;
		if(showActionButton) buttonAction = (GuiButton) GameObject.Find("ActionButton").GetComponent(typeof(GuiButton));
		
		showGearButton = Config.currentMISSION.HasGearRetract;
		
		if(Config.currentMISSION.Type == Config.typeParking) disablePitch = true;
		// For typeTempest, when no finger is down, roll keeps the last right pad x; other
		// missions do nothing without touches.
		if(Config.currentMISSION.Type == Config.typeTempest) updateRoll = true;
		
	}
	
	// Update is called once per frame
	public void UpdateMe (PlayerMove playerMove) {
	  
    int fingerCount = Input.touchCount;

    if (fingerCount > 0)
		{
      int fingerIndex;
      Touch touch;

      // Each touch goes to every control, and each control decides whether the finger belongs to
      // it.
      for (fingerIndex = 0; fingerIndex < fingerCount; fingerIndex++) 
		  {
        touch = Input.GetTouch(fingerIndex);
				
				padLeftPad.UpdateMe(touch);

       	padRightPad.UpdateMe(touch);
				
				padCenterPad.UpdateMe(touch);
				
				if(showActionButton)	buttonAction.UpdateMe(touch);
				
				buttonBreak.UpdateMe(touch);

			}
	  }	
	  else if(updateRoll) playerMove.Roll(padRightPad.position.x); else return;
	  
		//**********************  LEFT PAD TOUCH	   *********************
		
		if(padLeftPad.status !=  Constantes.INACTIF)
		{
		  if(padLeftPad.status == Constantes.SORTIE) padLeftPad.ResetPad();
		  
		  playerMove.Thrust(padLeftPad.position.y);
    }
		
		
		//**********************  RIGHT PAD TOUCH	   *********************
		
		if(padRightPad.status !=  Constantes.INACTIF)
		{
			// ResetPad zeroes the right pad's position before it is read, so a release sends 0
			// pitch and 0 roll.
			if(padRightPad.status == Constantes.SORTIE) padRightPad.ResetPad();
			
			if(disablePitch == false) playerMove.Pitch(padRightPad.position.y);
			playerMove.Roll(padRightPad.position.x);
			
    }
		
		
		//**********************  CENTER PAD TOUCH	   *********************
		
		if(padCenterPad.status == Constantes.ENTREE)
		{
			previousX = padCenterPad.position.x;
			previousY = padCenterPad.position.y;
			
			playerMove.ResetView(false);
		}
		else if(padCenterPad.status == Constantes.SORTIE)
		{
			playerMove.ResetView(true);
			padCenterPad.ResetPad();
		}
		else if(padCenterPad.status == Constantes.TRANSITION)
		{
			
			float diffMouseX = padCenterPad.position.x - previousX;
			float diffMouseY = padCenterPad.position.y - previousY;
			if(previousY != 0)
			{
				// Example: a 96 pixel upward drag gives -96 * 180/960 = -18 for the first
				// argument.
				playerMove.RotateView(-diffMouseY * TOUCH_SCALE_FACTOR, diffMouseX * TOUCH_SCALE_FACTOR);
			}
			previousX = padCenterPad.position.x;
			previousY = padCenterPad.position.y;
		}
		
		//**********************  BUTTON BREAK TOUCH	   *********************
		
		if(buttonBreak.status != Constantes.INACTIF)
		{
			
			if(buttonBreak.status == Constantes.ENTREE)
			{
			  // The break button toggles the gears instead of braking when its up flag is false,
			  // and only if the mission has retractable gear.
			  if(!buttonBreak.up)
        {
          if(showGearButton) playerMove.Gears();
        }
        else
          playerMove.Breaks(true);
      }
			else
			if(buttonBreak.status == Constantes.SORTIE)
			{
			  // Brakes are released on every SORTIE, even when the press toggled the gears.
			  playerMove.Breaks(false);
				
			  buttonBreak.ResetButton();
			  
			}
			
		}		

		//**********************  BUTTON ACTION TOUCH	   *********************
		
		if(showActionButton && buttonAction.status != Constantes.INACTIF)
		{
			
			if(buttonAction.status == Constantes.ENTREE)
			{
				playerMove.Action();
			}
			else if(buttonAction.status == Constantes.SORTIE)
			{
				 buttonAction.ResetButton();
			}
		}		
		
	}
}

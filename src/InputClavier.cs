/*
 * Maps keyboard axes, buttons and mouse drags to PlayerMove calls each frame. StartMe must run
 * before UpdateMe so that the center pad and the aircraft are found.
 */
using UnityEngine;
public class InputClavier : MonoBehaviour {

	float TOUCH_SCALE_FACTOR = 180.0f / 640;
	float previousX;
	float previousY;

	bool leftClick;

	GuiPad padCenterPad;
	GuiButton buttonCamera;
	AircraftPhysics myAircraft;

	// Use this for initialization
	public void StartMe () {

		padCenterPad = (GuiPad) GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		myAircraft = (AircraftPhysics) GameObject.Find("Aircraft").GetComponent(typeof(AircraftPhysics));

  }

	// Update is called once per frame
	public void UpdateMe (PlayerMove playerMove) {

		float vertical = Input.GetAxis("Pitch");
		float horizontal = Input.GetAxis("Roll");
		float thrust = Input.GetAxis("Thrust");
		// Negative thrust means reverse only when the aircraft is on the ground (Constantes.STOP);
		// in flight it is set to 0.
		if (thrust < 0)
		{
			//BackWard
			if(myAircraft.Status == Constantes.STOP)
			{
				// Reverse is always full strength, whatever the negative axis value.
				thrust = -1;
			}
			// En vol on met la palette a 0
			else thrust = 0;
		}

    playerMove.Pitch(vertical);
    playerMove.Roll(horizontal);
    playerMove.Thrust(thrust);

		// A drag starts only when the press lands inside the center pad's zone, and it ends on any
		// release.
		if (Input.GetMouseButtonDown(0) && padCenterPad.touchZone.Contains(Input.mousePosition))
		{
			previousX = Input.mousePosition.x;
			previousY = Input.mousePosition.y;

			leftClick = true;
			playerMove.ResetView(false);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			leftClick = false;
			playerMove.ResetView(true);
		}

		if(leftClick)
		{

			float diffMouseX = Input.mousePosition.x - previousX;
			float diffMouseY = Input.mousePosition.y - previousY;
			// Rotation is skipped while the stored Y is exactly 0. Example: a 64 pixel move to the
			// right gives 64 * 180/640 = 18 for the second argument.
			if(previousY != 0)
			{
				playerMove.RotateView(-diffMouseY * TOUCH_SCALE_FACTOR, diffMouseX * TOUCH_SCALE_FACTOR);
			}
			previousX = Input.mousePosition.x;
			previousY = Input.mousePosition.y;
		}

		// Gear toggling is ignored for missions without retractable gear.
		if(Input.GetButtonDown("Gears") && Config.currentMISSION.HasGearRetract)
		{
			playerMove.Gears();
		}

		// Brakes stay on from press to release.
		if(Input.GetButtonDown("Brake"))
		{
		  playerMove.Breaks(true);
    }
    else
      if (Input.GetButtonUp("Brake"))
      {
        playerMove.Breaks(false);
    }

		if(Input.GetButtonDown("Action"))
		{
	    playerMove.Action();
    }

  }
}

/*
 * Turns player input into AircraftPhysics commands and camera and GUI updates. StartMe must run
 * before any other method, because it looks up every collaborator by scene object name. Each
 * control checks Config.Step first. In FreeCam, a non-zero axis input switches play back to
 * PlayStade, but that input is dropped for the frame. Gear and brake states are cached here so
 * that each GUI refresh can pass both.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
	private CameraMove myCameraMove;
	private AircraftPhysics myAircraftPhysics;
	private ManageGUI myGui;
	private bool ONgear;
	private bool ONbreak;
	
	private	CanadairMain	myCanadair;
	
	public float ForceRoll=0f;
	
	public AnimationCurve PITCH_OFFSET_CURVE ;

	public void StartMe ()
	{
		myCameraMove = (CameraMove)GameObject.Find ("Main Camera").GetComponent (typeof(CameraMove));
		myAircraftPhysics = GetComponent<AircraftPhysics> ();
		myGui = (ManageGUI)GameObject.Find ("GuiControl").GetComponent (typeof(ManageGUI));
		ONgear = true;
		ONbreak = false;
		
		// Only set for Canadair missions, and Action checks the same mission type before using it.
		if (Config.currentMISSION.Type == EnumMissionsType.Canadair) {
			myCanadair = (CanadairMain) GameObject.Find ("Mission").GetComponent (typeof(CanadairMain));
		}
	}
	
	public void Pitch (float force)
	{
		if(Config.Step != EnumStep.PlayStade){ if(Config.Step == EnumStep.FreeCam && force != 0f){Config.Step = EnumStep.PlayStade;}return;}
		
		// The curve shapes only the magnitude and the sign is restored afterwards, so force -0.5
		// gives -PITCH_OFFSET_CURVE(0.5).
		myAircraftPhysics.Pitch = PITCH_OFFSET_CURVE.Evaluate (Mathf.Abs(force)) * Mathf.Sign(force) ;
	}

	public void Thrust (float force)
	{
		if(Config.Step != EnumStep.PlayStade){ if(Config.Step == EnumStep.FreeCam && force != 0f){Config.Step = EnumStep.PlayStade;}return;}
		
		float thrust;
		// Forward input goes through the pad curve; reverse input passes through unchanged, so
		// -0.3 sets a thrust of -0.3.
		if (force >= 0f) {
			thrust =  myAircraftPhysics.THRUST_PAD_CURVE.Evaluate (force);
		} else {
			thrust =  force;
		}
		myAircraftPhysics.Thrust = thrust;
		if(Config.DEBUG) myAircraftPhysics.myThrottlePad.ThrottleCmdSet(force);
	}

	public void Roll (float force)
	{
		// Outside play, a non-zero ForceRoll still drives Roll, clamped to [-1, 1] but not shaped
		// by the curve.
		if(Config.Step != EnumStep.PlayStade){ if(ForceRoll != 0f)myAircraftPhysics.Roll = Mathf.Clamp(force + ForceRoll,-1f,1f); if(Config.Step == EnumStep.FreeCam && force != 0f){Config.Step = EnumStep.PlayStade;}return;}
		
		// ForceRoll biases the stick before shaping; for example, force 0.8 plus ForceRoll 0.4
		// clamps to 1, and the curve is then evaluated at 1.
		float realInput = Mathf.Clamp(force + ForceRoll,-1f,1f);
		myAircraftPhysics.Roll = PITCH_OFFSET_CURVE.Evaluate (Mathf.Abs(realInput)) * Mathf.Sign(realInput);
	}
	
	public void ResetView (bool b)
	{
		if(Config.Step != EnumStep.PlayStade && Config.Step != EnumStep.FreeCam){return;}
		
		myCameraMove.setResetView (b);
	}
	
	public void RotateView (float x, float y)
	{
		myCameraMove.setRotate (new Vector3 (x, y, 0f));
	}

	public void Gears ()
	{
		if(Config.Step != EnumStep.PlayStade && Config.Step != EnumStep.FreeCam){return;}

		// GearOnOff returns the resulting gear state, which is stored so that later brake
		// refreshes show the correct gear texture too.
		ONgear = myAircraftPhysics.GearOnOff ();
		myGui.RefreshBreakTexture (ONbreak, ONgear);
	}

	public void Action ()
	{
		if(Config.Step != EnumStep.PlayStade && Config.Step != EnumStep.FreeCam){return;}
		
		if (Config.currentMISSION.Type == EnumMissionsType.Canadair) {
			
			bool ONCanadair= myCanadair.ActionBT();
			myGui.RefreshCanadairTexture (ONCanadair);
		}
	}

	public void Breaks (bool status)
	{
		if(Config.Step != EnumStep.PlayStade && Config.Step != EnumStep.FreeCam){return;}
		
		bool newStatus = myAircraftPhysics.BreaksOnOff (status);
		ONbreak = newStatus;
		myGui.RefreshBreakTexture (ONbreak, ONgear);
	}

	public void Reset ()
	{
		myAircraftPhysics.StopAll ();
		// Thrust is kept only when the mission lets the engine keep running after the end and the
		// game-over animation is not playing.
		if(!Config.currentMISSION.EndEngineContinue || Config.Step == EnumStep.GameOverAnim) myAircraftPhysics.Thrust = 0f;
		myAircraftPhysics.Roll = 0f;
		myAircraftPhysics.Pitch = 0f;
	}
}

using UnityEngine;

/// <summary>
/// One entry of Config.AllMissions, filled field by field by InitMissions. The force* camera
/// values default to -1, which AircraftSetting reads as no override.
/// </summary>
public class OneMission {

	public int 		Id;
	public int 		idAircraft;
	public int 		Type;
	public int 		TypeSB;
	public bool		HasSB;
	public Vector3	initCam;
	public string	Scene;

	public float	star3;
	public float	star2;
	public string	starsigne3;
	public string	starsigne2;
	public string	starmsg;
	public string	starunite;

	public string	line1;
	public string	line2;
	public string	introCam1;
	public string	introCam2;
	public string	introCam3;

	public float	opt1;
	public float	opt2;
	/// <summary>
	/// Share of the aircraft's top speed at start; 0 starts on the ground.
	/// </summary>
	public float	initSpeed;
	public bool		EndEngineContinue;
	public bool		BeginWater;
	public bool		HasGearRetract;
	public bool		ezPitch = true;

	public float	forceHeightDamping = -1;
	public float	forceRotationDamping = -1;
	public float	forceMinAngle = -1;
	public float	forceAngleCam = -1;
	public float	forceDistanceCam = -1;
}

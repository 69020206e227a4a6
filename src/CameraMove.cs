using UnityEngine;

/// <summary>
/// Follow camera behind the aircraft, smoothed like a smooth-follow camera (heading by
/// rotationDamping, height by heightDamping, each frame). Angles are x elevation (above the
/// aircraft when positive) and y yaw around it from behind. A free look turned by the player, and
/// a side view held for a mission. At start it puts the mission into play.
/// </summary>
public class CameraMove : MonoBehaviour {

	public float heightDamping = 0.1f;
	public float rotationDamping = 0.13f;
	public float DistanceDefault = 10f;
	public float AngleDefault = 19f;
	public float minAngle = -19f;

	const float MAX_ANGLE = 85f;

	private Transform target;
	private bool isIntro;			// the mission's intro view, until the first stick input
	private bool isFreeLook;
	private bool isLive;
	private Vector3 freeAngles;
	private Vector3 liveAngles;
	private Vector3 wantedAngles;
	private float lastHeading;
	private float currentYaw;		// world heading of the camera around the aircraft
	private float currentHeight;

	void Start () {
		target = GameObject.Find ("Aircraft").transform;

		// The mission comes into play: the view is free until PlayerMove sees a stick input.
		Config.Step = EnumStep.FreeCam;
		Config.showGUI = true;
		// A pause left the sound paused: the new run has it back, as the menu does.
		if (!Config.muteAll) AudioListener.pause = false;

		isIntro = true;
		isFreeLook = true;
		freeAngles = Config.currentMISSION.initCam;
		wantedAngles = freeAngles;

		// The intro view is placed at once, without smoothing.
		lastHeading = target.eulerAngles.y;
		currentYaw = Heading () + freeAngles.y;
		currentHeight = WantedHeight (freeAngles.x);
		Place (freeAngles.x);
	}

	void LateUpdate () {
		if (isIntro && Config.Step == EnumStep.PlayStade) {
			isIntro = false;
			isFreeLook = false;
		}

		if (isLive) wantedAngles = liveAngles;
		else if (isFreeLook) wantedAngles = freeAngles;
		else wantedAngles = new Vector3 (AngleDefault, 0f, 0f);

		currentYaw = Mathf.LerpAngle (currentYaw, Heading () + wantedAngles.y, rotationDamping);
		currentHeight = Mathf.Lerp (currentHeight, WantedHeight (wantedAngles.x), heightDamping);
		Place (wantedAngles.x);
	}

	/// <summary>
	/// false starts a free look from the present view; true returns behind the aircraft.
	/// </summary>
	public void setResetView (bool b) {
		if (b) {
			isFreeLook = false;
			isIntro = false;
		} else {
			isFreeLook = true;
			freeAngles = wantedAngles;
		}
	}

	/// <summary>
	/// Turns the free look: x changes the elevation (not below minAngle), y turns around the aircraft.
	/// </summary>
	public void setRotate (Vector3 delta) {
		if (!isFreeLook) return;
		freeAngles.x = Mathf.Clamp (freeAngles.x + delta.x, minAngle, MAX_ANGLE);
		freeAngles.y = freeAngles.y + delta.y;
	}

	/// <summary>
	/// Holds a view at these angles from the aircraft's heading until ForceAngleCamLiveStop.
	/// </summary>
	public void ForceAngleCamLive (Vector3 angles) {
		isLive = true;
		liveAngles = angles;
	}

	public void ForceAngleCamLiveStop () {
		isLive = false;
	}

	void Place (float elevation) {
		Vector3 back = Quaternion.Euler (0f, currentYaw, 0f) * Vector3.back * (DistanceDefault * Mathf.Cos (elevation * Mathf.Deg2Rad));
		transform.position = new Vector3 (target.position.x + back.x, currentHeight, target.position.z + back.z);
		transform.rotation = Quaternion.LookRotation (target.position - transform.position);
	}

	float WantedHeight (float elevation) {
		return target.position.y + DistanceDefault * Mathf.Sin (elevation * Mathf.Deg2Rad);
	}

	/// <summary>
	/// The aircraft's heading from its nose; kept as it was while the nose points straight up or down.
	/// </summary>
	float Heading () {
		Vector3 f = target.forward;
		if (f.x * f.x + f.z * f.z > 0.01f) lastHeading = Mathf.Atan2 (f.x, f.z) * Mathf.Rad2Deg;
		return lastHeading;
	}
}

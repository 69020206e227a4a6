using UnityEngine;

/// <summary>
/// Plain arcade flight on the aircraft's Rigidbody (1 unit/s = 1 kt), and the start of the player
/// controls: PlayerMove, then InputTactil on touch platforms or InputClavier elsewhere.
/// On the ground or water the height is held here, since nothing else stops the body.
/// </summary>
public class AircraftPhysics : MonoBehaviour {

	public enum StatusEnum { Ground, Fly, Water, Stop }

	// Commands, -1..1. Thrust is negative only as reverse on the ground.
	public float Thrust;
	public float Pitch;
	public float Roll;
	public AnimationCurve THRUST_PAD_CURVE = AnimationCurve.Linear (0f, 0f, 1f, 1f);
	public GuiPadThrotle myThrottlePad;

	public float vitesseSpeed;		// kts
	public float vitesseSpeed01;	// share of TopSpeed
	public StatusEnum Status = StatusEnum.Ground;
	public bool DisableFly = false;

	public float TopSpeed = 30f;		// kts at full thrust
	public float TakeOffSpeed = 19f;	// kts needed to lift off, and for full lift
	public float LandingSink = 4f;		// fastest downward speed that still lands

	const float ACCELERATION = 4f;		// kts/s while the speed rises to the thrust
	const float AIR_SLOWDOWN = 2f;		// kts/s in the air above the thrust
	const float GROUND_SLOWDOWN = 3f;	// kts/s rolling without brakes
	const float BRAKE_SLOWDOWN = 8f;	// kts/s with brakes on the ground
	const float WATER_SLOWDOWN = 6f;	// kts/s floating
	const float REVERSE_SPEED = 4f;		// kts backwards at full reverse
	const float CLIMB_COST = 6f;		// kts/s lost nose straight up, won nose straight down
	const float STALL_SPEED = 9f;		// kts where all lift is gone
	const float MAX_SINK = 8f;			// units/s falling without lift
	const float STALL_PITCH = 30f;		// deg/s the nose drops without lift
	const float PITCH_RATE = 60f;		// deg/s at full stick
	const float ROLL_RATE = 120f;		// deg/s at full stick
	const float TURN_RATE = 45f;		// deg/s of heading at 90 degrees of bank
	const float TAXI_TURN = 40f;		// deg/s of heading on the ground at full roll
	const float PUSH_FADE = 0.99f;		// share of an outside push kept each physics step
	const float LANDING_BANK = 25f;		// degrees
	const float LANDING_NOSE_DOWN = 10f;	// degrees
	const float LANDING_NOSE_UP = 30f;	// degrees
	const float CRASH_FORCE_STEP = 8f;	// kts of impact speed per step of crash force (0..3)
	const float LOST_DELAY = 3f;		// seconds before the lost box
	const int WATER_LAYER = 4;

	private float speed;				// kts along the nose
	private float sinkSpeed;			// units/s down, from too little speed
	private Vector3 pushVelocity;		// outside pushes (gusts), fading out
	private Vector3 lastVelocity;		// the velocity set on the last physics step
	private float groundHeight;			// height held on the ground or water
	private int contacts;				// static colliders touched now
	private bool lastContactWater;
	private float lastContactTop;		// top of the last static collider touched
	private bool onWater;
	private bool gearDown = true;
	private bool breaks = false;
	private bool isCrashed = false;

	private PlayerMove playerMove;
	private InputTactil inputTactil;
	private InputClavier inputClavier;
	private bool isTactil;
	private bool isPlaying = false;
	private ExplodeAll myExplode;
	private BoxCollider myBox;
	private WinLostGui myWinLostGui;

	void Start () {
		myThrottlePad = (GuiPadThrotle)GameObject.Find ("LeftPad").GetComponent (typeof(GuiPadThrotle));
		myExplode = (ExplodeAll)GetComponent (typeof(ExplodeAll));
		myBox = (BoxCollider)GetComponent (typeof(BoxCollider));
		myWinLostGui = (WinLostGui)GameObject.Find ("WinLostBox").GetComponent (typeof(WinLostGui));

		// The flight is computed here: no gravity or drag from the engine.
		rigidbody.useGravity = false;
		rigidbody.drag = 0f;
		rigidbody.angularVelocity = Vector3.zero;
		groundHeight = transform.position.y;

		if (Config.currentMISSION.BeginWater) {
			Status = StatusEnum.Water;
			onWater = true;
		} else if (Config.currentMISSION.initSpeed > 0f) {
			// Starts in flight, the throttle set to hold that speed.
			Status = StatusEnum.Fly;
			speed = Config.currentMISSION.initSpeed * TopSpeed;
			Thrust = Config.currentMISSION.initSpeed;
			myThrottlePad.ThrottleCmdSet (Thrust);
		} else {
			Status = StatusEnum.Ground;
		}
		rigidbody.velocity = transform.forward * speed;
		lastVelocity = rigidbody.velocity;

		// The control start: touch platforms as the menu decides, else keyboard and mouse.
		playerMove = (PlayerMove)GetComponent (typeof(PlayerMove));
		playerMove.StartMe ();
		isTactil = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		if (isTactil) {
			inputTactil = (InputTactil)GetComponent (typeof(InputTactil));
			inputTactil.StartMe ();
		} else {
			inputClavier = (InputClavier)GetComponent (typeof(InputClavier));
			inputClavier.StartMe ();
		}
	}

	void Update () {
		if (Config.Step == EnumStep.PlayStade || Config.Step == EnumStep.FreeCam) {
			isPlaying = true;
			if (isTactil) inputTactil.UpdateMe (playerMove);
			else inputClavier.UpdateMe (playerMove);
		}
		// Once the mission has ended, the controls are put back at rest once.
		else if (isPlaying && (Config.Step == EnumStep.GameOver || Config.Step == EnumStep.GameOverAnim)) {
			isPlaying = false;
			playerMove.Reset ();
		}
	}

	void FixedUpdate () {
		if (isCrashed) {
			rigidbody.velocity = Vector3.zero;
			return;
		}
		float dt = Time.fixedDeltaTime;
		rigidbody.angularVelocity = Vector3.zero;

		// What the body gained beyond the velocity set last step came from outside (gusts); it is
		// kept and fades out.
		pushVelocity = (pushVelocity + rigidbody.velocity - lastVelocity) * PUSH_FADE;

		if (Status == StatusEnum.Fly) FlyStep (dt);
		else SurfaceStep (dt);

		lastVelocity = rigidbody.velocity;
		vitesseSpeed = rigidbody.velocity.magnitude;
		vitesseSpeed01 = Mathf.Clamp01 (vitesseSpeed / TopSpeed);
	}

	/// <summary>
	/// In the air: the stick turns the aircraft about its own axes, the bank turns the heading, the
	/// velocity follows the nose, and below TakeOffSpeed it sinks and drops its nose more and more.
	/// </summary>
	void FlyStep (float dt) {
		// Stick up (Pitch > 0) raises the nose; stick right (Roll > 0) lowers the right wing.
		transform.Rotate (-Pitch * PITCH_RATE * dt, 0f, -Roll * ROLL_RATE * dt);
		// A right wing down (right.y < 0) turns the heading right.
		transform.rotation = Quaternion.AngleAxis (-transform.right.y * TURN_RATE * dt, Vector3.up) * transform.rotation;

		float wanted = Mathf.Max (Thrust, 0f) * TopSpeed;
		speed = Mathf.MoveTowards (speed, wanted, (speed < wanted ? ACCELERATION : AIR_SLOWDOWN) * dt);
		speed = Mathf.Clamp (speed - transform.forward.y * CLIMB_COST * dt, 0f, TopSpeed * 1.5f);

		float lift01 = Mathf.InverseLerp (STALL_SPEED, TakeOffSpeed, speed);
		// Without enough lift the nose drops towards the ground, until it points well down.
		if (transform.forward.y > -0.5f) transform.Rotate (Mathf.Sign (transform.up.y) * (1f - lift01) * STALL_PITCH * dt, 0f, 0f);
		sinkSpeed = Mathf.MoveTowards (sinkSpeed, (1f - lift01) * MAX_SINK, MAX_SINK * dt);

		rigidbody.velocity = transform.forward * speed + Vector3.down * sinkSpeed + pushVelocity;

		// Still touching the surface it left: sinking back below it is a new touch-down.
		if (contacts > 0 && transform.position.y < groundHeight && rigidbody.velocity.y < 0f) {
			TouchDown (true);
		}
	}

	/// <summary>
	/// On the ground or water (or stopped there): level, height held, thrust and brakes drive the
	/// speed, roll steers; lift-off needs TakeOffSpeed, stick up and DisableFly false.
	/// </summary>
	void SurfaceStep (float dt) {
		float wanted;
		// Stopped, the engine gives nothing forward; a negative thrust on the ground is reverse.
		if (Status == StatusEnum.Stop || Thrust < 0f) wanted = Mathf.Min (Thrust, 0f) * REVERSE_SPEED;
		else wanted = Mathf.Max (Thrust, 0f) * TopSpeed;
		if (breaks && !onWater) wanted = 0f;

		float slowDown = onWater ? WATER_SLOWDOWN : (breaks ? BRAKE_SLOWDOWN : GROUND_SLOWDOWN);
		speed = Mathf.MoveTowards (speed, wanted, (Mathf.Abs (speed) < Mathf.Abs (wanted) ? ACCELERATION : slowDown) * dt);

		float steer = Mathf.Clamp01 (Mathf.Abs (speed) / 5f);
		transform.rotation = Quaternion.Euler (0f, transform.eulerAngles.y + Roll * TAXI_TURN * steer * dt, 0f);
		transform.position = new Vector3 (transform.position.x, groundHeight, transform.position.z);

		pushVelocity = Vector3.zero;
		sinkSpeed = 0f;
		rigidbody.velocity = transform.forward * speed;

		if (Status != StatusEnum.Stop && !DisableFly && Pitch > 0f && speed >= TakeOffSpeed) {
			Status = StatusEnum.Fly;
		}
	}

	void OnCollisionEnter (Collision c) {
		// Only static colliders count: balloons, loose pieces and its own parts have a Rigidbody.
		if (isCrashed || c.rigidbody != null) return;
		contacts++;
		lastContactWater = c.gameObject.layer == WATER_LAYER;
		lastContactTop = c.collider.bounds.max.y;

		if (Status == StatusEnum.Fly) {
			// A contact normal pointing up: the surface was met from above.
			bool fromAbove = c.contacts[0].normal.y > 0.5f;
			// Brushing the top of a surface while climbing away from it is not a touch-down.
			if (fromAbove && rigidbody.velocity.y > 0f && !lastContactWater) return;
			TouchDown (fromAbove);
		} else if (lastContactWater && Status == StatusEnum.Ground) {
			Status = StatusEnum.Water;
			onWater = true;
		}
	}

	void OnCollisionExit (Collision c) {
		if (isCrashed || c.rigidbody != null) return;
		contacts--;
	}

	/// <summary>
	/// Water always floats it. On top of the ground, a gentle sink with the wings near level lands
	/// it; a hard contact, or a hit from the side, crashes it, unless the mission has already ended.
	/// </summary>
	void TouchDown (bool fromAbove) {
		float sink = -rigidbody.velocity.y;
		float bank = Utils.Angle180 (transform.eulerAngles.z);	// > 0: left wing down
		float nose = Utils.Angle180 (transform.eulerAngles.x);	// > 0: nose down
		bool inPlay = Config.Step != EnumStep.GameOver && Config.Step != EnumStep.GameOverAnim;
		bool gentle = fromAbove && sink <= LandingSink && Mathf.Abs (bank) <= LANDING_BANK && nose <= LANDING_NOSE_DOWN && nose >= -LANDING_NOSE_UP;

		if (lastContactWater || gentle || !inPlay) {
			Status = lastContactWater ? StatusEnum.Water : StatusEnum.Ground;
			onWater = lastContactWater;
			speed = Mathf.Max (Vector3.Dot (rigidbody.velocity, transform.forward), 0f);
			transform.rotation = Quaternion.Euler (0f, transform.eulerAngles.y, 0f);
			// Held with the bottom of its box just inside the top of the surface, so it keeps touching.
			groundHeight = transform.position.y + lastContactTop - myBox.bounds.min.y - 0.05f;
			rigidbody.velocity = transform.forward * speed;
			lastVelocity = rigidbody.velocity;
			return;
		}

		Config.PieceEnum piece = Config.PieceEnum.WheelFront;
		if (Mathf.Abs (bank) > LANDING_BANK) piece = bank > 0f ? Config.PieceEnum.AileLeft : Config.PieceEnum.AileRight;
		else if (nose > LANDING_NOSE_DOWN || !fromAbove) piece = Config.PieceEnum.FuselageMain;
		int force = Mathf.Clamp (Mathf.FloorToInt (rigidbody.velocity.magnitude / CRASH_FORCE_STEP), 0, 3);

		isCrashed = true;
		Status = StatusEnum.Stop;
		Thrust = 0f;
		speed = 0f;
		rigidbody.velocity = Vector3.zero;
		vitesseSpeed = 0f;
		vitesseSpeed01 = 0f;
		// Explode sets Config.Step to GameOverAnim itself.
		myExplode.Explode (piece, force);
		Invoke ("ShowLost", LOST_DELAY);
	}

	/// <summary>
	/// Toggles the gear where the mission has a retractable one; returns true for gear down.
	/// </summary>
	public bool GearOnOff () {
		if (Config.currentMISSION.HasGearRetract) gearDown = !gearDown;
		return gearDown;
	}

	public bool BreaksOnOff (bool status) {
		breaks = status;
		return breaks;
	}

	/// <summary>
	/// Stops the engine on the ground or water; in the air the aircraft flies on.
	/// </summary>
	public void StopAll () {
		if (Status == StatusEnum.Ground || Status == StatusEnum.Water) Status = StatusEnum.Stop;
	}

	/// <summary>
	/// A mission failed: the game-over animation runs, then the lost box opens.
	/// </summary>
	public void FailedInAir () {
		Config.Step = EnumStep.GameOverAnim;
		Invoke ("ShowLost", LOST_DELAY);
	}

	void ShowLost () {
		myWinLostGui.ShowResultBox (false, 0, Config.winScore);
	}
}

/*
 * Runs the flight game end to end through scripted steps. Each test loads a scene, sets input axes
 * or holds buttons, and advances frames. It then checks the aircraft, the global Config step, the
 * time scale and what the GUI drew that frame. The Craft and Cam helpers look their objects up by
 * name on every use, so a check after a scene command sees the new scene's objects. CameraScene
 * and the helicopter test register small scenes of their own, load them at once and step one frame
 * before asserting. Settings such as Random.seed, the screen resolution or a mission flag are
 * changed right before the run that reads them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The aircraft, its keyboard and mouse controls, the camera, the HUD, pause, crash and failure,
/// the side and slow-motion cameras, the AI helicopter.
/// </summary>
public class FlightTests : GameTest
{
	/// <summary>
	/// A static property, so it is looked up again on each use and never holds an aircraft from an
	/// earlier scene.
	/// </summary>
	static AircraftPhysics Craft => Find<AircraftPhysics>("Aircraft");
	static Transform Cam => GameObject.Find("Main Camera").transform;

	/// <summary>
	/// The camera's place around the aircraft, in degrees from straight behind its heading.
	/// </summary>
	static float CamYaw()
	{
		Vector3 d = Cam.position - Craft.transform.position;
		// Atan2(-d.x, -d.z) is the world heading of the line from the camera to the aircraft, and
		// DeltaAngle gives its signed difference from the aircraft's heading. Example: with
		// heading 0 and the camera at offset (0, 5, -10), -d is (0, -5, 10) and the result is 0.
		// With the camera at offset (10, 0, 0), the result is -90.
		return Mathf.DeltaAngle(Craft.transform.eulerAngles.y, Mathf.Atan2(-d.x, -d.z) * Mathf.Rad2Deg);
	}

	static string Label(string owner, string style = "GameLabelSpeed") =>
		GUI.drawn.FirstOrDefault(d => d.owner == owner && d.kind == "Label" && d.style == style)?.text;

	[Fact]
	public void TakeOffNeeds19KtsAndTheZone()
	{
		// 250 frames at full thrust with the stick held up, starting from the TakeOff scene.
		Run("scene TakeOff", "axis Pitch 1", "axis Thrust 1", "frames 250");
		// Fast enough, stick up, but TakeoffMain keeps DisableFly until the take-off zone.
		Assert.True(Craft.vitesseSpeed >= 19f && Craft.DisableFly);
		Assert.Equal(AircraftPhysics.StatusEnum.Ground, Craft.Status);

		// Thrust 0.6 lets the speed settle near 18 kts. Pulling up again with DisableFly already
		// off still leaves the aircraft on the ground below 19 kts.
		Run("axis Thrust 0.6", "axis Pitch 0", "frames 100", "axis Pitch 1", "frames 200");
		Assert.False(Craft.DisableFly);
		Assert.Equal(18f, Craft.vitesseSpeed, 0.1f);
		Assert.Equal(AircraftPhysics.StatusEnum.Ground, Craft.Status);

		Run("axis Thrust 1");
		float before = 0;
		// Steps one frame at a time, keeping the speed from just before each frame, until the
		// status leaves Ground or 100 frames pass. The status change can then be checked against
		// the exact frame where the speed crosses 19 kts.
		for (int i = 0; i < 100 && Craft.Status == AircraftPhysics.StatusEnum.Ground; i++) { before = Craft.vitesseSpeed; Host.Frame(); }
		Assert.Equal(AircraftPhysics.StatusEnum.Fly, Craft.Status);
		Assert.True(before < 19f && Craft.vitesseSpeed >= 19f, $"{before} -> {Craft.vitesseSpeed}");
		Run("frames 50");
		Assert.True(Craft.transform.position.y > 3f);
	}

	[Fact]
	public void GentleSinkLands()
	{
		// A 26-frame nudge nose-down, then neutral stick for 350 frames, for a gentle sink onto
		// the runway.
		Run("scene Landing", "axis Thrust 1", "axis Pitch -0.3", "frames 26", "axis Pitch 0", "frames 350");
		Assert.Equal(AircraftPhysics.StatusEnum.Ground, Craft.Status);
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		Assert.Equal(0f, Craft.transform.eulerAngles.x, 0.1f);
		Assert.Equal(0.95f, Craft.transform.position.y, 0.1f);

		// Rolling on, held on the ground; the brakes stop it.
		Run("axis Thrust 0", "hold Brake", "frames 250");
		// With thrust at 0 and the brake held for 250 frames, the speed reaches 0 while the height
		// stays at 0.95.
		Assert.Equal(0f, Craft.vitesseSpeed, 0.1f);
		Assert.Equal(0.95f, Craft.transform.position.y, 0.1f);
	}

	[Fact]
	public void HardContactCrashesIntoTheLostBox()
	{
		// Fixes the random seed so that any random choice made during the crash is the same on
		// every run.
		UnityEngine.Random.seed = 1;
		// Full nose-down for 100 frames drives the aircraft hard into the ground.
		Run("scene Landing", "axis Pitch -1", "frames 100");
		var explode = Find<ExplodeAll>("Aircraft");
		Assert.Equal(EnumStep.GameOverAnim, Config.Step);
		Assert.Equal(AircraftPhysics.StatusEnum.Stop, Craft.Status);
		Assert.Equal(0f, Craft.Thrust);
		Assert.True(Find<AudioSource>("Aircraft").isPlaying);
		// The nose hit first: the intact model goes, the rear fuselage and the propeller come off.
		Assert.False(explode.OriginFuselage.activeSelf);
		Assert.True(explode.AileLeft.activeSelf && explode.FuselageMain.activeSelf);
		Assert.Null(explode.FuselageRear.transform.parent);
		Assert.NotNull(explode.FuselageRear.rigidbody);
		Assert.Null(explode.DetachDetailObject[0].transform.parent);
		// Straight after the crash, neither the pause button nor the lost box is drawn.
		Assert.Empty(Drawn("PauseBT"));
		Assert.Empty(Drawn("Mission Failed"));

		// After 150 more frames the lost box appears, drawn once.
		Run("frames 150");
		Assert.Single(Drawn("Mission Failed"));
	}

	[Fact]
	public void FailedInAirShowsTheReasonThenTheLostBox()
	{
		Run("scene Landing", "axis Pitch 0.2", "frames 10");
		// Sets the failure reason on Write directly and shows the message before FailedInAir. The
		// single-space "Mission Failed" checked later is then the lost box, not this message.
		var write = Find<Write>("Main Camera");
		write.hasFailedExplication = true;
		write.failedExplication = "Too high";
		write.ecrireMission("Mission  Failed", 1);
		Craft.FailedInAir();
		Run("frames 1");
		Assert.Equal(EnumStep.GameOverAnim, Config.Step);
		// The controls are put back at rest; the aircraft flies on.
		Assert.Equal(0f, Craft.Pitch);
		Assert.Equal(0f, Craft.Thrust);
		Assert.Equal(AircraftPhysics.StatusEnum.Fly, Craft.Status);
		// Write draws exactly one text this frame: the message given to ecrireMission, a newline,
		// then the failure reason.
		Assert.Equal(new[] { "Mission  Failed\nToo high" }, GUI.drawn.Where(d => d.owner == "Write").Select(d => d.text));

		Run("frames 150");
		Assert.Single(Drawn("Mission Failed"));
		Assert.Single(Drawn("Too high"));
	}

	[Fact]
	public void WaterFloatsTheAircraft()
	{
		Run("scene Landing");
		var water = new GameObject("Water");
		// Layer 4 is Unity's built-in Water layer. The box spans x -200 to 200, z -200 to 800 and
		// y -0.3 to 0.7 around the runway start.
		water.layer = 4;
		water.transform.position = new Vector3(0, 0.2f, 300);
		water.AddComponent<BoxCollider>().size = new Vector3(400, 1, 1000);
		// A dive that crashes on the ground only floats on water.
		Run("axis Pitch -1", "frames 100");
		// The same dive that crashes in HardContactCrashesIntoTheLostBox ends here in the Water
		// status, with the intact model still shown and the step left at PlayStade.
		Assert.Equal(AircraftPhysics.StatusEnum.Water, Craft.Status);
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		Assert.True(Find<ExplodeAll>("Aircraft").OriginFuselage.activeSelf);

		// CanadairEZ puts the aircraft in the Water status within its first 5 frames, with no
		// water object added by the test.
		Run("scene CanadairEZ", "frames 5");
		Assert.Equal(AircraftPhysics.StatusEnum.Water, Craft.Status);
	}

	[Fact]
	public void MissionSettingsAndInitSpeed()
	{
		// Engine Failure: in flight at 0.8 of top speed, its engine loop at once, its camera override.
		Run("scene EngineBreak", "frames 5");
		Assert.Equal(AircraftPhysics.StatusEnum.Fly, Craft.Status);
		// With a 0.1 tolerance, the speed after 5 frames equals 0.8 of TopSpeed.
		Assert.Equal(0.8f * Craft.TopSpeed, Craft.vitesseSpeed, 0.1f);
		Assert.True(Craft.transform.position.y > 15f);
		Assert.True(Find<AudioProp>("Aircraft").AudioLoopProp.isPlaying);
		var cam = Find<CameraMove>("Main Camera");
		Assert.Equal(0.05f, cam.heightDamping);
		Assert.Equal(10f, cam.DistanceDefault);

		Run("scene Pub");
		cam = Find<CameraMove>("Main Camera");
		// Each mission scene sets its own camera values; Pub and FFB777 are compared as tuples.
		Assert.Equal((20f, 0.05f, 0.05f), (cam.DistanceDefault, cam.rotationDamping, cam.heightDamping));

		Run("scene FFB777");
		Assert.Equal((12f, 0.1f), (Find<CameraMove>("Main Camera").DistanceDefault, Find<CameraMove>("Main Camera").heightDamping));
		// FFB777 also scales its shadow to 12 on x.
		Assert.Equal(12f, GameObject.Find("Shadow").transform.localScale.x);

		// On the ground: no speed, the engine loop after a second.
		Run("scene Parking", "frames 40");
		// Parking starts on the ground at zero speed. Its engine loop is still silent after 40
		// frames and plays by frame 55.
		Assert.Equal(AircraftPhysics.StatusEnum.Ground, Craft.Status);
		Assert.Equal(0f, Craft.vitesseSpeed);
		var prop = Find<AudioProp>("Aircraft");
		Assert.False(prop.AudioLoopProp.isPlaying);
		Run("frames 15");
		Assert.True(prop.AudioLoopProp.isPlaying && prop.isLoopProp);
	}

	[Fact]
	public void KeyboardAxesThroughPlayerMove()
	{
		Run("scene FFCesna", "frames 2");
		var move = Find<PlayerMove>("Aircraft");
		// Swapped for a straight line from 0 to 0.5, so a thrust axis of 0.5 becomes a lever of
		// 0.25 (checked below).
		Craft.THRUST_PAD_CURVE = AnimationCurve.Linear(0, 0, 1, 0.5f);
		Assert.Equal(EnumStep.FreeCam, Config.Step);
		Assert.True(Config.showGUI);

		// The first stick input only switches to play.
		Run("axis Roll 0.5", "frames 1");
		// After the first roll input the step is PlayStade, yet the roll stays 0.
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		Assert.Equal(0f, Craft.Roll);

		Run("axis Roll -0.5", "axis Pitch 0.5", "axis Thrust 0.5", "frames 1");
		// Roll and pitch both go through PITCH_OFFSET_CURVE, roll with its sign flipped. The next
		// check shows the curve does not give 0.5 back for 0.5.
		Assert.Equal(-move.PITCH_OFFSET_CURVE.Evaluate(0.5f), Craft.Roll);
		Assert.Equal(move.PITCH_OFFSET_CURVE.Evaluate(0.5f), Craft.Pitch);
		Assert.NotEqual(0.5f, Craft.Pitch);
		Assert.Equal(0.25f, Craft.Thrust);

		// Reverse on the ground, up to 4 kts backwards; in flight the lever goes to 0.
		Run("axis Roll 0", "axis Pitch 0", "axis Thrust -1", "frames 1");
		// On the ground a thrust axis of -1 gives a lever of -1.
		Assert.Equal(-1f, Craft.Thrust);
		float z = Craft.transform.position.z;
		Run("frames 100");
		// After 100 frames the aircraft has moved more than 4 units towards -z, and vitesseSpeed
		// reads 4 to three decimals although the motion is backwards.
		Assert.True(Craft.transform.position.z < z - 4f);
		Assert.Equal(4f, Craft.vitesseSpeed, 3);
		// Razmotte starts in flight; a small roll is the first stick input, which switches the
		// step to play.
		Run("scene Razmotte", "axis Roll 0.1", "frames 3");
		Assert.Equal(AircraftPhysics.StatusEnum.Fly, Craft.Status);
		Assert.Equal(0f, Craft.Thrust);
	}

	[Fact]
	public void GearOnlyWhereRetractableAndBrakes()
	{
		Run("scene FFCesna");
		// Set after the scene command and before any frame of the new scene runs.
		Config.currentMISSION.HasGearRetract = true;
		var brake = Find<GUITexture>("BreakButton");
		Run("frames 1");
		// The brake button's texture tracks the gear: gear3 at start, gear1 after one Gears press,
		// gear2 after a second press with Brake held.
		Assert.Equal("gear3", brake.texture.name);
		Run("hold Gears", "frames 1", "release Gears");
		Assert.Equal("gear1", brake.texture.name);
		Run("frames 1", "hold Gears", "frames 1", "release Gears", "hold Brake", "frames 1");
		Assert.Equal("gear2", brake.texture.name);

		Run("scene FFCesna");
		Config.currentMISSION.HasGearRetract = false;
		brake = Find<GUITexture>("BreakButton");
		// Releases the Brake still held from the run above before pressing Gears.
		Run("release Brake", "frames 1", "hold Gears", "frames 1", "release Gears");
		Assert.Equal("gear6", brake.texture.name);
		// Without a retractable gear, a Gears press leaves the texture at gear6 and GearOnOff
		// still returns true.
		Assert.True(Craft.GearOnOff());

		// Brakes held stop the thrust and slow it; released, it speeds up again.
		Run("axis Thrust 1", "frames 150");
		float speed = Craft.vitesseSpeed;
		Run("hold Brake", "frames 50");
		Assert.Equal("gear5", brake.texture.name);
		// After 150 frames at full thrust, 50 frames of brake take about 8 kts off, within 0.5.
		Assert.Equal(speed - 8f, Craft.vitesseSpeed, 0.5f);
		Run("release Brake", "frames 25");
		Assert.Equal("gear6", brake.texture.name);
		// Released for 25 frames, the speed climbs back to more than 7 kts under the speed before
		// braking.
		Assert.True(Craft.vitesseSpeed > speed - 7f);
	}

	[Fact]
	public void LookDragFromTheCentrePadAndSideView()
	{
		Run("scene FFCesna", "axis Roll 0.01", "frames 80", "axis Roll 0");
		// A tiny roll starts play. Once it is back at 0 and 80 frames pass, the camera sits
		// straight behind at 10 units.
		Assert.Equal(0f, CamYaw(), 0.5f);
		Assert.Equal(10f, Vector3.Distance(Cam.position, Craft.transform.position), 0.5f);

		// Outside the centre pad a drag does nothing.
		Input.MouseDown(0, new Vector3(100, 100, 0));
		// A press at (100, 100) lies outside the centre pad; the 200 px drag that follows leaves
		// the view behind the aircraft.
		Run("frames 1");
		Input.mousePosition = new Vector3(300, 100, 0);
		Run("frames 30");
		Input.MouseUp(0, Input.mousePosition);
		Run("frames 1");
		Assert.Equal(0f, CamYaw(), 0.5f);

		// 200 px to the right turns the view 56.25 degrees while held; released, it comes back.
		Input.MouseDown(0, new Vector3(400, 240, 0));
		// A press at (400, 240) starts a drag on the centre pad.
		Run("frames 1");
		Input.mousePosition = new Vector3(600, 240, 0);
		Run("frames 60");
		// 56.25 degrees for 200 px is 0.28125 degrees a pixel.
		Assert.Equal(56.25f, CamYaw(), 0.5f);
		Input.MouseUp(0, Input.mousePosition);
		Run("frames 80");
		Assert.Equal(0f, CamYaw(), 0.5f);

		// A forced yaw of 90 moves the camera to 90 degrees around the aircraft; stopping it
		// returns the camera behind within 80 frames.
		Find<CameraMove>("Main Camera").ForceAngleCamLive(new Vector3(0, 90, 0));
		Run("frames 80");
		Assert.Equal(90f, CamYaw(), 0.5f);
		Find<CameraMove>("Main Camera").ForceAngleCamLiveStop();
		Run("frames 80");
		Assert.Equal(0f, CamYaw(), 0.5f);
	}

	[Fact]
	public void HudLayoutFromTheRatios()
	{
		Screen.SetResolution(1600, 960);
		// Loads Menu once at the new 1600 x 960 resolution before the mission scene is loaded and
		// checked.
		Application.LoadLevelNow("Menu");
		Run("scene FFCesna", "frames 2");
		Assert.Equal(new Rect(73.6f, 64, 520 / 2.2f, 520), Find<GUITexture>("LeftPad").pixelInset);
		// The right pad's x of 1120 plus its 416 width plus 64 reaches the 1600 edge, the same 64
		// px gap as at the bottom.
		Assert.Equal(new Rect(1120, 64, 416, 416), Find<GUITexture>("RightPad").pixelInset);
		// The centre pad is centred across the width: (1600 - 608) / 2 = 496.
		Assert.Equal(new Rect(496, 288, 608, 480), Find<GUITexture>("CenterPad").pixelInset);
		Assert.Equal(new Rect(0, 0, 120, 120), Drawn("PauseBT").Single().rect);
		// FFCesna has no action button; CanadairEZ places one at x 1400, which with its 160 width
		// leaves 40 px to the edge.
		Assert.Null(GameObject.Find("ActionButton"));

		Run("scene CanadairEZ", "frames 2");
		Assert.Equal(new Rect(1400, 520, 160, 160), Find<GUITexture>("ActionButton").pixelInset);
	}

	[Fact]
	public void GaugesFollowTheAircraft()
	{
		Run("scene Landing", "frames 60");
		Assert.Equal("30", Label("ToolSpeed"));
		// The needle turns 9 degrees per knot from -128: at 30 kts, -128 + 270 = 142.
		Assert.Equal(-128f + 30 * 9, GUI.drawn.Single(d => d.texture == "needle").angle, 0.5f);
		// Altitude is drawn as three digits with leading zeros: 19 becomes "019".
		Assert.Equal("019", Label("ToolAltitude"));
		float strip = Drawn("compassStrip").Single().rect.x;
		Assert.Equal(0f, Drawn("horizonStrip").Single().angle, 0.1f);
		// Nose up: the strip moves a 128th of the gauge a degree (one pixel on a 128 gauge).
		Run("axis Pitch 0.6", "frames 20");
		Rect gauge = Drawn("horizon").Single().rect;
		float nose = Mathf.DeltaAngle(0, Craft.transform.eulerAngles.x);
		Assert.True(gauge.width < 100 && nose < -5);
		// A negative nose value means the nose is up. Example: with a 64-pixel gauge and nose -10,
		// the strip y is gauge.y + (-1.46875 * 64) - (-8 * 64 / 128) = gauge.y - 94 + 4 = gauge.y
		// - 90.
		Assert.Equal(gauge.y + (0.171875f - 1.640625f) * gauge.width - (nose + 2) * gauge.width / 128, Drawn("horizonStrip").Single().rect.y, 0.1f);
		Run("axis Pitch 0");

		// Banked and turning: the horizon rolls, the compass strip slides.
		Run("axis Roll 0.5", "frames 30");
		// The horizon strip is drawn at the bank angle minus 360, so a bank of 20 is drawn at
		// -340.
		Assert.Equal(Craft.transform.eulerAngles.z, Drawn("horizonStrip").Single().angle + 360, 0.5f);
		Assert.NotEqual(strip, Drawn("compassStrip").Single().rect.x);
	}

	[Fact]
	public void WriteMessagesAndScoreLines()
	{
		// Follow Me's script is not in the game: Write's distance line fails on its empty score,
		// which is logged once, and the mission still flies.
		Run("scene FollowMe", "axis Thrust 1", "frames 100");
		Assert.Single(Debug.logged, line => line.StartsWith("Exception in Write.OnGUI: "));
		Assert.True(Craft.vitesseSpeed > 5);
		// Clears the logged lines so the later parts of the test start from an empty log.
		Debug.logged.Clear();
		Run("axis Thrust 0");

		// Hedgehopping: the top-left message with the arrow towards the beacon.
		Run("scene Razmotte", "frames 2");
		// Write draws exactly one top-left message in Razmotte.
		Assert.Single(GUI.drawn, d => d.owner == "Write" && d.style == "GameLabelTopLeft");
		Assert.Equal(0f, Drawn("fleche").Single().angle, 0.5f);
		// The beacon is moved 500 units along +x from the aircraft, and one frame later the arrow
		// points at 90 degrees.
		GameObject.Find("Beacon").transform.position = Craft.transform.position + new Vector3(500, 0, 0);
		Run("frames 1");
		Assert.Equal(90f, Drawn("fleche").Single().angle, 0.5f);
		Assert.Equal("Stars : 0 / 2", Label("Write", "GameLabelLeft"));

		Run("scene Parking", "frames 2");
		// Each mission draws its own left score line: collisions in Parking, landing distance in
		// Landing, and none in FFCesna.
		Assert.Equal("Collision : 0", Label("Write", "GameLabelLeft"));
		Run("scene Landing", "frames 2");
		Assert.Equal("Landing Distance : 0 m", Label("Write", "GameLabelLeft"));
		Run("scene FFCesna", "frames 2");
		Assert.Null(Label("Write", "GameLabelLeft"));
		Assert.Empty(Drawn("fleche"));
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Run("scene FFCesna", "axis Thrust 1", "frames 100");
		Click("PauseBT");
		Vector3 at = Craft.transform.position;
		// Paused: the step reads 3, time stops, and the controls object is gone, so the aircraft
		// does not move over the next 20 frames.
		Assert.Equal((3, 0f), (Config.Step, Time.timeScale));
		Assert.Null(GameObject.Find("AllControls"));
		Run("frames 20");
		Assert.Equal(at, Craft.transform.position);
		Assert.Single(Drawn("Pause : Mission " + Config.nbMISSION));
		Assert.Single(Drawn("RestartBT"));

		Click("PauseBT");
		// A second click resumes: PlayStade, a time scale of 1, the controls back, and the
		// aircraft moving forward again.
		Assert.Equal((EnumStep.PlayStade, 1f), (Config.Step, Time.timeScale));
		Assert.NotNull(GameObject.Find("AllControls"));
		Run("frames 1");
		Assert.Empty(Drawn("RestartBT"));
		Assert.True(Craft.transform.position.z > at.z);

		Run("axis Thrust 0", "frames 1");
		Click("PauseBT");
		Run("frames 1");
		// While paused, the audio listener is paused too.
		Assert.True(AudioListener.pause);
		Click("RestartBT");
		Run("frames 1");
		// Restart puts the aircraft back at z 0 in FreeCam, with time and audio running again.
		Assert.Equal((EnumStep.FreeCam, 1f, false), (Config.Step, Time.timeScale, AudioListener.pause));
		Assert.Equal(0f, Craft.transform.position.z);

		Click("PauseBT");
		Run("frames 1");
		Click("MenuBT");
		// The menu button loads Menu and puts the time scale back to 1.
		Assert.Equal(("Menu", 1f), (Application.loadedLevelName, Time.timeScale));
	}

	/// <summary>
	/// A small scene for the callers' cameras: the main camera, the controls, a second camera and
	/// a target for it.
	/// </summary>
	static (SlowMotion, SideCam, Transform slow, Transform target) CameraScene()
	{
		// Main camera at (0, 5, -10), a disabled SlowCam, and a target at (50, 10, 0) turned 90
		// degrees. SlowMotion and SideCam on one holder share the same slow camera and target.
		Host.RegisterScene("Cams", () =>
		{
			Scenes.Obj("Main Camera", null, new Vector3(0, 5, -10)).AddComponent<Camera>();
			Scenes.Obj("AllControls");
			Scenes.Obj("SlowCam").AddComponent<Camera>().enabled = false;
			var target = Scenes.Obj("Target", null, new Vector3(50, 10, 0));
			target.transform.eulerAngles = new Vector3(0, 90, 0);
			var holder = Scenes.Obj("Cams");
			var slow = holder.AddComponent<SlowMotion>();
			(slow.slowCam, slow.targetCam, slow.myAudio, slow.audioVolumeMax) = (GameObject.Find("SlowCam").transform, target.transform, Scenes.Sound(holder), 1);
			var side = holder.AddComponent<SideCam>();
			(side.slowCam, side.targetCam) = (slow.slowCam, slow.targetCam);
		});
		Application.LoadLevelNow("Cams");
		Run("frames 1");
		return (Find<SlowMotion>("Cams"), Find<SideCam>("Cams"), GameObject.Find("SlowCam").transform, GameObject.Find("Target").transform);
	}

	[Fact]
	public void SlowMotionBlendsHoldsAndHandsBack()
	{
		var (slowMotion, _, slow, target) = CameraScene();
		int called = 0;
		slowMotion.StartSlowMotion(() => called++);
		// Slow motion scales the fixed step with time: 0.02 * 0.2 = 0.004. It also removes the
		// controls and turns off the main camera.
		Assert.Equal((EnumStep.SlowMotion, 0.2f, 0.004f), (Config.Step, Time.timeScale, Time.fixedDeltaTime));
		Assert.Null(GameObject.Find("AllControls"));
		Assert.False(Cam.camera.enabled);
		Run("frames 60");
		// After 60 frames the slow camera is partway along, strictly between x 1 and 49, moving
		// towards the target at x 50.
		Assert.True(slow.position.x > 1f && slow.position.x < 49f);
		Run("frames 100");
		// By frame 160 the slow camera sits on the target, and the callback has not run yet.
		Assert.Equal(target.position, slow.position);
		Assert.Equal(0, called);

		Run("frames 300");
		// After 300 more frames the callback has run exactly once, the time settings and controls
		// are back, and the slow camera has handed over at the main camera's position.
		Assert.Equal(1, called);
		Assert.Equal((EnumStep.PlayStade, 1f, 0.02f), (Config.Step, Time.timeScale, Time.fixedDeltaTime));
		Assert.NotNull(GameObject.Find("AllControls"));
		Assert.True(Cam.camera.enabled && !slow.camera.enabled);
		Assert.Equal(Cam.position, slow.position);
	}

	[Fact]
	public void SideCamFollowsUntilEnded()
	{
		var (_, sideCam, slow, target) = CameraScene();
		int called = 0;
		sideCam.StartSideCam(() => called++);
		// Side cam switches cameras at once, with no blend on the way in.
		Assert.True(slow.camera.enabled && !Cam.camera.enabled);
		Run("frames 130");
		Assert.Equal(target.position, slow.position);
		// Moving the target mid-shot: two frames later the slow camera is on it again.
		target.position = new Vector3(60, 10, 20);
		Run("frames 2");
		Assert.Equal(target.position, slow.position);
		Assert.Equal(0, called);

		sideCam.EndSideCam();
		Run("frames 60");
		// Ending blends the slow camera back, and 130 frames later the callback has run once.
		Assert.True(slow.position.x > 1f && slow.position.x < 59f);
		Run("frames 70");
		Assert.Equal(1, called);
		Assert.True(Cam.camera.enabled && !slow.camera.enabled);
		Assert.Equal(Cam.position, slow.position);
	}

	[Fact]
	public void AiHelicopterMovesAndSpinsItsRotors()
	{
		Host.RegisterScene("Heli", () =>
		{
			// A helicopter at height 10 with no gravity, its AI scripts, and two rotor blades
			// under a model child.
			var heli = Scenes.Obj("AIHeli", null, new Vector3(0, 10, 0));
			heli.AddComponent<Rigidbody>().useGravity = false;
			Scenes.Sound(heli);
			heli.AddComponent<AiPhysique>();
			heli.AddComponent<AiMove>();
			var model = Scenes.Obj("AIModele", heli.transform, heli.transform.position);
			Scenes.Obj("ai_pale1", model.transform).AddComponent<HeliRotateY>();
			Scenes.Obj("ai_pale2", model.transform).AddComponent<HeliRotateZ>();
		});
		Application.LoadLevelNow("Heli");
		Run("frames 1");
		var ai = Find<AiMove>("AIHeli");
		Transform heli = ai.transform, pale1 = GameObject.Find("ai_pale1").transform, pale2 = GameObject.Find("ai_pale2").transform;

		ai.Altitude(1);
		Quaternion r1 = pale1.localRotation, r2 = pale2.localRotation;
		Run("frames 1");
		// 1000 deg/s idle plus 500 at full lift: 30 degrees a frame, each about its own axis.
		Assert.Equal(30f, Quaternion.Angle(r1, pale1.localRotation), 0.1f);
		// 30 degrees a frame at 1500 deg/s means a 0.02 s frame.
		Assert.Equal(30f, Quaternion.Angle(r2, pale2.localRotation), 0.1f);
		// Blade 1 turns about its own y and blade 2 about its own z, so pale1.up and pale2.forward
		// stay on the world axes.
		Assert.Equal(0f, Vector3.Angle(pale1.up, Vector3.up), 0.1f);
		Assert.Equal(0f, Vector3.Angle(pale2.forward, Vector3.forward), 0.1f);
		// Full lift raises the audio pitch to 1.5.
		Assert.Equal(1.5f, heli.audio.pitch);
		Run("frames 100");
		Assert.True(heli.position.y > 12f, heli.position.ToString());

		// Stops the helicopter and waits 100 frames until its velocity is exactly zero. It then
		// gives the order, runs 50 frames and returns how far the helicopter moved.
		Func<Action, Vector3> move = order =>
		{
			ai.AllStop();
			Run("frames 100");
			Assert.Equal(Vector3.zero, heli.rigidbody.velocity);
			Vector3 from = heli.position;
			order();
			Run("frames 50");
			return heli.position - from;
		};
		Vector3 d = move(() => ai.Avancer(1));
		Assert.True(d.z > 3f && Mathf.Abs(d.x) < 0.1f && Mathf.Abs(d.y) < 0.1f, d.ToString());
		// Moving forward tips the model nose-down by more than 5 degrees on x.
		Assert.True(GameObject.Find("AIModele").transform.eulerAngles.x > 5f);
		d = move(() => ai.Strafe(1));
		Assert.True(d.x > 3f && Mathf.Abs(d.z) < 0.1f, d.ToString());
		move(() => ai.Tourner(1));
		// 50 frames of Tourner(1) leave a heading between 20 and 90 degrees.
		Assert.True(heli.eulerAngles.y > 20f && heli.eulerAngles.y < 90f);
		ai.AllStop();
		Run("frames 100");
		float heading = heli.eulerAngles.y;
		ai.Uturn(1);
		// Mathf.Repeat wraps the heading change into 0 to 360, so a turn across north is still
		// measured as a positive angle.
		Run("frames 150");
		// About 177 degrees, then the spin it hands off fades out.
		Assert.Equal(190f, Mathf.Repeat(heli.eulerAngles.y - heading, 360), 5f);
	}
}

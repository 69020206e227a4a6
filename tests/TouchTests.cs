/*
 * Drives the touch controls as xUnit tests: each test switches the platform to Android, loads a
 * mission scene, then sends touch commands at points taken from the on-screen pad rectangles and
 * checks thrust, pitch, roll, camera yaw or button textures. Start has to run before Zone, since
 * the rectangles are read from GUI textures found in the loaded scene.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The touch controls on a touch platform, through InputTactil and PlayerMove.
/// </summary>
public class TouchTests : GameTest
{
	/// <summary>
	/// The platform is set before the scene load so the scene comes up as on a touch device; two
	/// frames run before the aircraft named Aircraft is looked up.
	/// </summary>
	static AircraftPhysics Start(string scene)
	{
		Application.platform = RuntimePlatform.Android;
		Run("scene " + scene, "frames 2");
		return Find<AircraftPhysics>("Aircraft");
	}

	static Rect Zone(string name) => Find<GUITexture>(name).pixelInset;

	/// <summary>
	/// Invariant formatting writes 12.5 as 12.5 even under a culture that uses a comma, so the
	/// command text is the same on every machine.
	/// </summary>
	static void Touch(int id, string phase, float x, float y) => Run(FormattableString.Invariant($"touch {id} {phase} {x} {y}"));

	[Fact]
	public void PlayerFliesWithTouchesAlone()
	{
		var craft = Start("TakeOff");
		Rect l = Zone("LeftPad"), r = Zone("RightPad");
		// Both fingers rest near the top of their pads, well past the centre, and after 400 frames
		// the aircraft must be flying above 5.
		Touch(0, "Began", l.center.x, l.yMax - 1);
		Touch(1, "Began", r.center.x, r.yMax - 10);
		Run("frames 400");
		Assert.Equal(AircraftPhysics.StatusEnum.Fly, craft.Status);
		Assert.True(craft.transform.position.y > 5, "climbs away");
	}

	[Fact]
	public void ThrottleTouchSetsThrustAndReleaseSendsZeroOnce()
	{
		var craft = Start("TakeOff");
		Rect l = Zone("LeftPad"), r = Zone("RightPad");
		var handle = Find<GuiPadThrotle>("LeftPad").transform.FindChild("MobilePad").GetComponent<GUITexture>();
		// A second finger rests on the centre of the stick, so InputTactil keeps running.
		Touch(1, "Began", r.center.x, r.center.y);
		Touch(0, "Began", l.center.x, l.center.y);
		Run("frames 2");
		// The pad centre gives the value 0.5, so thrust is the curve at 0.5; the handle rests
		// halfway up its travel, the pad height less half its width, so a 200x300 pad puts it at
		// l.y + 100.
		Assert.Equal(craft.THRUST_PAD_CURVE.Evaluate(0.5f), craft.Thrust, 3);
		Assert.Equal(l.y + 0.5f * (l.height - l.width / 2), handle.pixelInset.y, 1);

		Touch(0, "Ended", l.center.x, l.center.y);
		Assert.Equal(0f, craft.Thrust);
		Assert.Equal(l.y, handle.pixelInset.y, 1);
		// After the release zeroed thrust, 0.7 set by hand must survive three frames, showing the
		// zero is sent once rather than every frame.
		craft.Thrust = 0.7f;
		Run("frames 3");
		Assert.Equal(0.7f, craft.Thrust);
	}

	[Fact]
	public void StickSetsPitchAndRollButNoPitchOnParking()
	{
		foreach (string scene in new[] { "TakeOff", "Parking" })
		{
			var craft = Start(scene);
			float half = Find<PlayerMove>("Aircraft").PITCH_OFFSET_CURVE.Evaluate(0.5f);
			Rect r = Zone("RightPad");
			// A quarter width right and a quarter height up from the centre is half deflection on
			// both axes, so both read the curve at 0.5; on Parking pitch must stay 0.
			float x = r.center.x + r.width / 4, y = r.center.y + r.height / 4;
			Touch(1, "Began", x, y);
			Run("frames 1");
			Assert.Equal(scene == "Parking" ? 0f : half, craft.Pitch, 3);
			Assert.Equal(half, craft.Roll, 3);

			Touch(1, "Ended", x, y);
			Assert.Equal(0f, craft.Pitch);
			Assert.Equal(0f, craft.Roll);
			// Without a finger down nothing is sent on other missions than the tempest.
			craft.Roll = 0.7f;
			Run("frames 2");
			Assert.Equal(0.7f, craft.Roll);
		}
	}

	[Fact]
	public void TempestRollsWithTheGustsWhenNoFingerIsDown()
	{
		// A fixed seed makes the gust timing and strength repeat from run to run.
		UnityEngine.Random.seed = 1;
		var craft = Start("TempeteEZ");
		var move = Find<PlayerMove>("Aircraft");
		Rect r = Zone("RightPad");
		Touch(1, "Began", r.center.x + r.width / 4, r.center.y);
		Touch(1, "Ended", r.center.x + r.width / 4, r.center.y);
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		// The first gust comes after 3.5 s and turns ForceRoll up to 0.4.
		Run("frames 200");
		Assert.NotEqual(0f, move.ForceRoll);
		// With no finger down, roll follows the gust through the same curve with its sign, so
		// ForceRoll -0.4 gives minus the curve at 0.4.
		Assert.Equal(move.PITCH_OFFSET_CURVE.Evaluate(Mathf.Abs(move.ForceRoll)) * Mathf.Sign(move.ForceRoll), craft.Roll, 3);
	}

	[Fact]
	public void CentrePadDragTurnsTheViewAndReleaseReturnsIt()
	{
		var craft = Start("TakeOff");
		Transform cam = GameObject.Find("Main Camera").transform;
		Func<float> yaw = () => { Vector3 v = cam.position - craft.transform.position; return Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg; };
		Rect c = Zone("CenterPad");
		float before = yaw();
		Touch(2, "Began", c.center.x, c.center.y);
		Touch(2, "Moved", c.center.x + 96, c.center.y);
		Run("frames 80");
		// 960 px turn the view 180 degrees.
		Assert.Equal(18f, Mathf.DeltaAngle(before, yaw()), 1);

		Touch(2, "Ended", c.center.x + 96, c.center.y);
		Run("frames 80");
		// After the release the yaw comes back to 180 degrees within 80 frames.
		Assert.Equal(0f, Mathf.DeltaAngle(180f, yaw()), 1);
	}

	[Fact]
	public void BreakButtonBrakesOnUpperHalfAndTogglesGearOnLowerHalfWhereRetractable()
	{
		InitMissions.setAllMissions();
		foreach (bool retract in new[] { false, true })
		{
			// Retractable gear switches the button textures to gear0 and gear1 instead of gear5
			// and gear6.
			Config.AllMissions.Find(m => m.Scene == "TakeOff").HasGearRetract = retract;
			Start("TakeOff");
			var gui = Find<GUITexture>("BreakButton");
			Rect b = gui.pixelInset;
			Touch(3, "Began", b.center.x, b.y + 5);
			Touch(3, "Ended", b.center.x, b.y + 5);
			Assert.Equal(retract ? "gear1" : "gear6", gui.texture.name);
			// A press near yMax shows the pressed texture only while held; its release restores
			// the texture left by the tap.
			Touch(3, "Began", b.center.x, b.yMax - 5);
			Assert.Equal(retract ? "gear0" : "gear5", gui.texture.name);
			Touch(3, "Ended", b.center.x, b.yMax - 5);
			Assert.Equal(retract ? "gear1" : "gear6", gui.texture.name);
		}
	}

	[Fact]
	public void ActionButtonOnlyOnMissionsWithSB()
	{
		Start("CanadairEZ");
		var gui = Find<GUITexture>("ActionButton");
		Rect a = gui.pixelInset;
		Touch(4, "Began", a.center.x, a.center.y);
		Run("frames 3");
		Assert.Equal("canadair0", gui.texture.name);
		Touch(4, "Ended", a.center.x, a.center.y);
		Touch(4, "Began", a.center.x, a.center.y);
		Assert.Equal("canadair1", gui.texture.name);

		Start("TakeOff");
		// Missions without SB build no action button at all.
		Assert.Null(GameObject.Find("ActionButton"));
	}
}

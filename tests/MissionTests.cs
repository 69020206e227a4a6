using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The missions played from their start to their result through the game's own scripts, in the
/// example's scenes (the course runs ahead of the aircraft along +z); the result box and its stars
/// on the menu; the cut effect.
/// </summary>
public class MissionTests : GameTest
{
	static Transform Aircraft => GameObject.Find("Aircraft").transform;
	static AircraftPhysics Craft => Find<AircraftPhysics>("Aircraft");
	static bool Flying => Craft.Status == AircraftPhysics.StatusEnum.Fly;
	static float Nose => Utils.Angle180(Aircraft.eulerAngles.x);	// > 0: nose down
	static float Bank => Utils.Angle180(Aircraft.eulerAngles.z);
	static string TopLeft => Drawn("GameLabelTopLeft").Select(d => d.text).FirstOrDefault();
	static int Best => PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id, 0);
	static Color Colour(string name) => GameObject.Find(name).renderer.material.color;

	static void Until(Func<bool> done, int max = 1500)
	{
		for (int n = 0; !done(); n++)
		{
			Assert.True(n < max, "still waiting after " + max + " frames");
			Host.Frame();
		}
	}

	/// <summary>
	/// Stick back at that thrust until it lifts off, then a few frames more for a gentle climb.
	/// </summary>
	static void TakeOff(float thrust = 1)
	{
		Input.SetAxis("Thrust", thrust);
		Run("axis Pitch 1");
		Until(() => Flying);
		Run("frames 6", "axis Pitch 0");
	}

	/// <summary>
	/// Flies with the keyboard axes as a player would: wings level, the nose held at that angle
	/// (degrees down), until done.
	/// </summary>
	static void Hold(float nose, Func<bool> done, int max = 2000)
	{
		for (int n = 0; !done(); n++)
		{
			Assert.True(n < max, "still flying after " + max + " frames");
			Input.SetAxis("Pitch", Mathf.Clamp((Nose - nose) * 0.5f, -1, 1));
			Input.SetAxis("Roll", Mathf.Clamp(Bank * 0.1f, -1, 1));
			Host.Frame();
		}
		Run("axis Pitch 0", "axis Roll 0");
	}

	/// <summary>
	/// Flies level towards the point, banking up to 60 degrees to turn, until done.
	/// </summary>
	static void FlyTo(Vector3 point, Func<bool> done)
	{
		for (int n = 0; !done(); n++)
		{
			Assert.True(n < 8000, "still flying after 8000 frames");
			Vector3 d = point - Aircraft.position;
			float turn = Mathf.DeltaAngle(Aircraft.eulerAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
			Input.SetAxis("Pitch", Mathf.Clamp(Nose * 0.5f, -1, 1));
			Input.SetAxis("Roll", Mathf.Clamp((Bank + Mathf.Clamp(turn * 2, -60, 60)) * 0.1f, -1, 1));
			Host.Frame();
		}
		Run("axis Pitch 0", "axis Roll 0");
	}

	/// <summary>
	/// Half thrust, a dive to 6 m, the nose just below the horizon to a gentle touch-down, then
	/// engine off and brakes.
	/// </summary>
	static void Land(float dive = 8)
	{
		Input.SetAxis("Thrust", 0.5f);
		Hold(dive, () => Aircraft.position.y < 6);
		Hold(1, () => !Flying);
		Run("axis Thrust 0", "hold Brake");
	}

	/// <summary>
	/// Puts the aircraft just before the object, on the course's heading, as the player's flight
	/// would bring it there, and flies on through it.
	/// </summary>
	static void Through(string name)
	{
		Vector3 at = GameObject.Find(name).transform.position, angles = Aircraft.eulerAngles;
		Aircraft.position = at - new Vector3(0, 0, 8);
		Aircraft.eulerAngles = new Vector3(angles.x, 0, angles.z);
		Run("frames 25");
	}

	/// <summary>
	/// The result box as drawn: its title, the stars lit out of three and the score line.
	/// </summary>
	static void AssertResult(string title, int stars, string scoreLine)
	{
		Run("frames 1");
		var box = GUI.drawn.Where(d => d.owner == "WinLostGui").ToList();
		Assert.Contains(box, d => d.text == title);
		Assert.Equal(stars, box.Count(d => d.texture == "staron"));
		Assert.Equal(3 - stars, box.Count(d => d.texture == "staroff"));
		Assert.Contains(box, d => d.text == scoreLine);
	}

	[Fact]
	public void TakeOffScoresTheSpeedOnTheGround()
	{
		Run("scene TakeOff", "frames 2");
		Until(() => Colour("Check1/torus") == Color.red, 100);
		Input.SetAxis("Thrust", 0.64f);
		Run("axis Pitch 1");
		// 19 kts before the zone at the runway's end: no lift-off yet.
		Until(() => Craft.vitesseSpeed >= 19);
		Assert.False(Flying);
		Until(() => Flying);
		Assert.True(Aircraft.position.z > 50);
		// Faster once in the air: the score stays at the lift-off speed.
		Run("frames 6", "axis Pitch 0", "axis Thrust 1");
		// A ring passed while red turns back to green and stops blinking; the next one blinks.
		var green = new Color(0f, 167f / 255f, 8f / 255f);
		Until(() => Colour("Check1/torus") == Color.red, 70);
		Through("Check1");
		Assert.Equal(green, Colour("Check1/torus"));
		Until(() => Colour("Check2/torus") == Color.red, 30);
		Until(() => Config.Step == EnumStep.GameOver, 600);
		Assert.True(Craft.vitesseSpeed > 22);
		AssertResult("Mission Complete", 3, "Takeoff Speed : 19 kts");
		Assert.Equal(3, Best);
		Run("frames 100");
		Assert.Equal(green, Colour("Check1/torus"));
		Assert.Equal(green, Colour("Check2/torus"));
	}

	[Fact]
	public void ResultBoxKeepsTheBestStarsForTheMenu()
	{
		// Stick back from the start: it lifts off at the zone, a little over 19 kts.
		Run("scene TakeOff", "frames 2");
		TakeOff(0.7f);
		Through("Check1");
		Through("Check2");
		Assert.InRange(Config.currentScore, 20, 22);
		AssertResult("Mission Complete", 2, "Takeoff Speed : " + Config.winScore + " kts");
		Assert.Equal(2, Best);

		Click("RestartBT");
		Run("axis Thrust 1", "frames 2");
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		Until(() => Craft.vitesseSpeed >= 25);
		TakeOff();
		Through("Check1");
		Through("Check2");
		Assert.True(Config.currentScore > 22);
		AssertResult("Mission Complete", 1, "Takeoff Speed : " + Config.winScore + " kts");
		Assert.Equal(2, Best);

		Click("MenuBT");
		Run("frames 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		var grid = GUI.drawn.Where(d => d.owner == "Menu" && d.kind == "Texture").Select(d => d.texture).ToList();
		int takeOff = grid.IndexOf("m" + Config.currentMISSION.Id);
		Assert.Equal(new[] { "staron", "staron", "staroff" }, grid.GetRange(takeOff + 1, 3));
	}

	[Fact]
	public void PubCountsStarsTurnsToTheSideViewAndEndsAtThePad()
	{
		Run("scene Pub", "frames 2");
		TakeOff();
		var camera = GameObject.Find("Main Camera").transform;
		Through("Star1");
		Through("Check1");
		Assert.InRange(camera.position.x - Aircraft.position.x, -1, 1);
		Through("Star2");
		Through("Check2");
		Assert.Equal(2f, Config.currentScore);

		// The side view, from below, for timeSidecCam (20 s), then back behind.
		Run("frames 150");
		Assert.True(camera.position.x - Aircraft.position.x < -10);
		Assert.True(camera.position.y < Aircraft.position.y);
		Assert.StartsWith("Time before normal cam : ", TopLeft);
		Until(() => TopLeft == "Great, she saw you ! Go Landing now", 900);
		Assert.NotEmpty(Drawn("fleche"));
		Run("frames 200");
		Assert.InRange(camera.position.x - Aircraft.position.x, -1, 1);

		Assert.Equal(Color.white, Colour("Pad"));
		Through("Check3");
		Until(() => Colour("Pad") == Color.red, 30);
		Until(() => Colour("Pad") == Color.white, 60);
		Assert.Equal(EnumStep.PlayStade, Config.Step);

		// Stopped short of the pad: nothing ends; stopped beside it: won, with the stars caught.
		Land();
		Run("frames 150");
		Assert.True(Aircraft.position.z < 820 && Craft.vitesseSpeed01 < 0.1f);
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		Run("release Brake", "axis Thrust 0.3");
		Until(() => Aircraft.position.z > 860);
		Run("axis Thrust 0", "hold Brake");
		Until(() => Config.Step == EnumStep.GameOver, 300);
		AssertResult("Mission Complete", 3, "Stars : 2 ");
		Assert.Equal(3, Best);
	}

	[Fact]
	public void HedgehoppingFailsOnTheGroundOrTooHighAndWinsAtTheBeacon()
	{
		Run("scene Razmotte", "frames 2");
		Land();
		Assert.True(Aircraft.position.z < 290);
		Run("frames 160");
		AssertResult("Mission Failed", 0, "Stars : 0 ");
		// The reason's two lines stand above the stars.
		Rect reason = GUI.drawn.Single(d => d.text == "Don't touch the ground\nbefore the runway").rect;
		Assert.True(reason.height >= 2 * 17 * Config.WidthRatio);
		Assert.All(Drawn("staroff"), d => Assert.True(d.rect.y >= reason.yMax));
		Assert.Equal(0, Best);

		Run("scene Razmotte", "frames 2", "release Brake", "axis Thrust 0.8", "axis Pitch 1", "frames 20", "axis Pitch 0");
		Until(() => Config.Step == EnumStep.GameOverAnim, 100);
		Assert.True(Aircraft.position.y > 13.5f);
		Run("frames 160");
		Assert.Contains(GUI.drawn, d => d.text == "Aircraft Altitude > 12 !");

		// Low through both stars and the runway, then landed and stopped at the beacon.
		Run("scene Razmotte", "frames 2", "axis Thrust 0.8");
		Until(() => Aircraft.position.z > 310, 800);
		Assert.Equal(2f, Config.currentScore);
		Land();
		Until(() => Config.Step == EnumStep.GameOver, 300);
		AssertResult("Mission Complete", 3, "Stars : 2 ");
		Assert.Equal(3, Best);
	}

	[Fact]
	public void TempestGustsPushTheAircraftAndAnEarlyTouchFails()
	{
		UnityEngine.Random.seed = 1;
		Run("scene TempeteEZ", "frames 2", "axis Thrust 0.8", "frames 150");
		var move = Find<PlayerMove>("Aircraft");
		Assert.Equal(0f, Aircraft.position.x);
		Assert.Equal(0f, move.ForceRoll);
		// The first gust after 3.5 s, with no hand on the stick.
		Run("frames 100");
		Assert.NotEqual(0f, move.ForceRoll);
		Assert.True(Mathf.Abs(Aircraft.position.x) > 1);

		Land();
		Assert.True(Aircraft.position.z < 440);
		Run("frames 160");
		AssertResult("Mission Failed", 0, "Stars : 0 ");
		Assert.Contains(GUI.drawn, d => d.text == "Don't touch the ground before the runway");
	}

	[Fact]
	public void BalloonsPoppedInTheTimeThenALandingAtTheBeacon()
	{
		UnityEngine.Random.seed = 1;
		Run("scene Balloon");
		var beacon = GameObject.Find("Beacon").transform;
		Run("frames 2", "axis Thrust 0.9");
		Assert.False(beacon.gameObject.activeSelf);
		// Straight through the eight balloons: the mission's 120 s still run after 15.
		Run("frames 750");
		Assert.Equal(8f, Config.currentScore);
		Assert.InRange(float.Parse(Config.winScore), 104.8f, 105.2f);
		Assert.Contains(GUI.drawn, d => d.text == "Exploded Balloons : 8");
		Assert.Null(GameObject.Find("Balloon1"));

		// Circling the beacon until the time runs out, then from 400 short of it to a landing.
		FlyTo(beacon.position, () => beacon.gameObject.activeSelf);
		Assert.Equal("Good Work ! Land next to the goal", TopLeft);
		Assert.Equal(EnumStep.PlayStade, Config.Step);
		Vector3 approach = beacon.position - new Vector3(0, 0, 400);
		FlyTo(approach, () => Vector3.Distance(approach, Aircraft.position) < 40);
		FlyTo(beacon.position, () => Aircraft.position.z > beacon.position.z - 170);
		Land();
		Until(() => Config.Step == EnumStep.GameOver, 300);
		AssertResult("Mission Complete", 3, "Balloons : 8 ");
	}

	[Fact]
	public void SpinCountsTheSpinsInARow()
	{
		Run("scene Spin", "frames 2");
		TakeOff();
		Hold(-20, () => TopLeft == "Now do a Spin");
		Hold(40, () => Nose > 35);
		Run("axis Roll 1");
		Until(() => TopLeft == "!! Good !!", 400);
		// The practice spin scores nothing.
		Assert.Equal(0f, Config.currentScore);
		Hold(-5, () => TopLeft == "Now do Spins as mush as possible, in a row !");
		Hold(40, () => Nose > 35);
		Run("axis Roll 1");
		Until(() => Config.currentScore == 2, 600);
		// Pulling out ends the series.
		Hold(-5, () => TopLeft == "Nice, you know how to make a Spin !", 300);
		Until(() => Config.Step == EnumStep.GameOver, 200);
		AssertResult("Mission Complete", 3, "Spin : 2 ");
	}

	[Fact]
	public void UturnIsAHalfLoopAndARollTwice()
	{
		Run("scene Uturn", "frames 2");
		TakeOff();
		Hold(-20, () => TopLeft == "1/ Do a half-Loop" && Aircraft.position.y > 60);
		for (int i = 1; i <= 2; i++)
		{
			Run("axis Pitch 1");
			Until(() => TopLeft == "2/ And now do a Roll", 400);
			Assert.True(Mathf.Abs(Bank) > 90);
			Run("axis Pitch 0", "axis Roll 1");
			Until(() => TopLeft == "!! Good !!", 400);
			Run("axis Roll 0");
			Assert.Equal(i, Config.currentScore);
			if (i == 1) Hold(-20, () => TopLeft == "Do it again. Try with a half-Loop from Top");
		}
		Until(() => Config.Step == EnumStep.GameOver, 400);
		AssertResult("Mission Complete", 3, "Aerobatics : 2 ");
	}

	[Fact]
	public void AerobaticsLandCatchesTheStarsAndStopsAtTheBeacon()
	{
		Run("scene TutoPa46", "frames 2");
		TakeOff();
		Through("Star1");
		Through("Star2");
		Assert.Equal(2f, Config.currentScore);
		// Flying over the beacon is not the end.
		Until(() => Aircraft.position.z > 350);
		Land();
		Until(() => Config.Step == EnumStep.GameOver, 300);
		AssertResult("Mission Complete", 3, "Stars : 2 ");
	}

	[Fact]
	public void UpsideDownRefusesARingPassedTheWrongWayUpAndWinsBothStars()
	{
		Run("scene UpsideDownEZ");
		var beacon = GameObject.Find("Beacon");
		Run("frames 2", "axis Thrust 1");
		var sound = Find<AudioSource>("Mission");
		var ring2 = Find<UpsideCheckWarn>("Ring2");
		Through("Star1");
		Through("Ring1");
		Assert.Equal("ok", sound.clip.name);
		Assert.True(Find<UpsideCheckWarn>("Ring1").isFinnish);
		Assert.False(ring2.isFinnish);
		Until(() => Colour("Ring3Star2") == Color.red, 70);

		Through("Ring2");
		Assert.Equal("nok", sound.clip.name);
		Assert.False(ring2.isFinnish);

		Run("axis Roll 1");
		Until(() => Mathf.Abs(Bank) > 170, 200);
		Run("axis Roll 0");
		Through("Ring2");
		Assert.Equal("ok", sound.clip.name);
		Assert.True(ring2.isFinnish);
		Assert.True(Find<AirCheckWarn3Star>("Ring3Star2").isFinnish);
		Assert.False(Find<AirCheckWarn3Star>("Ring3Star3").isFinnish);

		Run("axis Roll 1");
		Until(() => Mathf.Abs(Bank) < 5, 200);
		Run("axis Roll 0");
		Assert.False(beacon.activeSelf);
		Through("Star2");
		Through("Ring3");
		Assert.True(beacon.activeSelf);
		Land(20);
		Until(() => Config.Step == EnumStep.GameOver, 300);
		AssertResult("Mission Complete", 3, "Stars : 2 ");
	}

	[Fact]
	public void WaterLandingLosesTheWheelsInSlowMotionAndStopsOnWater()
	{
		Run("scene WaterLand", "frames 2", "axis Thrust 0.8");
		var wheel = GameObject.Find("WheelF");
		Through("Star1");
		Through("Star2");
		Assert.Equal(2f, Config.currentScore);

		Until(() => Config.Step == EnumStep.SlowMotion, 600);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Null(GameObject.Find("AllControls"));
		Until(() => wheel.transform.parent == null, 200);
		Assert.NotNull(wheel.rigidbody);
		Until(() => Config.Step == EnumStep.PlayStade, 1000);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.NotNull(GameObject.Find("AllControls"));
		Assert.Equal("Problem with landing gear\nFind a way to emergency landing", TopLeft);
		Assert.True(wheel.transform.position.y < Aircraft.position.y - 2);

		Land();
		Assert.Equal(AircraftPhysics.StatusEnum.Water, Craft.Status);
		Until(() => Config.Step == EnumStep.GameOver, 300);
		AssertResult("Mission Complete", 3, "Stars : 2 ");
	}

	[Fact]
	public void FireMissionActionButtonTogglesTheWaterDrop()
	{
		Run("scene CanadairEZ", "frames 2");
		var drop = Find<ParticleEmitter>("WaterDrop");
		var button = Find<GUITexture>("ActionButton");
		Assert.False(drop.emit);
		Run("hold Action", "frames 5");
		Assert.True(drop.emit);
		Assert.Equal("canadair0", button.texture.name);
		Run("release Action", "frames 1", "hold Action", "frames 1");
		Assert.False(drop.emit);
		Assert.Equal("canadair1", button.texture.name);
	}

	[Fact]
	public void CutSplitsTheTargetInThreeAndThrowsTheOuterSlices()
	{
		// Away from the origin and turned: the cuts still lie 3 units either side of the target.
		Run("scene Cut");
		GameObject.Find("Target").transform.position = new Vector3(20, 2, 10);
		GameObject.Find("Target").transform.rotation = Quaternion.Euler(0, 90, 0);
		Run("frames 1");
		Click("GO");
		Assert.Null(GameObject.Find("Target"));
		// The slices from left to right along the target's 12 units, cut at -3 and 3.
		var slices = Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<MeshFilter>() != null)
			.OrderBy(g => g.GetComponent<MeshFilter>().mesh.vertices.Min(v => v.x)).ToList();
		Assert.Equal(3, slices.Count);
		float[][] spans = { new[] { -6f, -3f }, new[] { -3f, 3f }, new[] { 3f, 6f } };
		for (int i = 0; i < 3; i++)
		{
			Mesh mesh = slices[i].GetComponent<MeshFilter>().mesh;
			Assert.Equal(spans[i][0], mesh.vertices.Min(v => v.x), 3);
			Assert.Equal(spans[i][1], mesh.vertices.Max(v => v.x), 3);
			Assert.Equal(mesh.vertices.Length, mesh.normals.Length);
			Assert.Equal(mesh.vertices.Length, mesh.uv.Length);
			Assert.True(mesh.triangles.Length >= 36 && mesh.triangles.Length % 3 == 0);
			Assert.All(mesh.triangles, t => Assert.InRange(t, 0, mesh.vertices.Length - 1));
		}
		Assert.NotNull(slices[0].rigidbody);
		Assert.Null(slices[1].rigidbody);
		Assert.NotNull(slices[2].rigidbody);
		Run("frames 20");
		Assert.True(slices[0].transform.position.y > 3 && slices[2].transform.position.y > 3);
		Assert.Equal(new Vector3(20, 2, 10), slices[1].transform.position);
	}
}

/*
 * Builds the mission-specific objects of a flight scene. Scenes.BuildFlight creates the "Mission"
 * object in f.Mission and then calls the matching public method here. Each method adds the
 * mission's main script to that object, hands it the aircraft's transform or AircraftPhysics, and
 * places stars, rings, zones and beacons further along +z. The private helpers wrap Scenes.Obj,
 * Trigger and Sound so that every star and ring becomes a child of f.Mission.
 */
using System.Collections.Generic;
using UnityEngine;
using static Scenes;

/// <summary>
/// The "Mission" object of each mission whose script is in the game, with its stars, rings,
/// zones, runway, balloons, pad, wheels, slow-motion camera and "Beacon", laid out ahead of the
/// aircraft (which starts at the origin heading +z) so that flying on reaches them.
/// </summary>
public static class Missions
{
	/// <summary>
	/// Obj sets the parent first and the position after it, so position is a world position, not an
	/// offset from the Mission object.
	/// </summary>
	static GameObject Child(Flight f, string name, Vector3 position) => Obj(name, f.Mission.transform, position);

	/// <summary>
	/// A mission that starts in flight starts at that height.
	/// </summary>
	static void StartHeight(Flight f, float y)
	{
		// Only in-flight missions are moved, which overrides the height of 20 that BuildFlight
		// gave them; ground starts keep y = 1. x and z are set back to 0 as well.
		if (Config.currentMISSION.initSpeed > 0) f.Aircraft.transform.position = new Vector3(0, y, 0);
	}

	/// <summary>
	/// Has no parent, so the beacon is a scene root rather than a child of the Mission object.
	/// </summary>
	static Transform Beacon(Vector3 position) => Obj("Beacon", null, position).transform;

	/// <summary>
	/// A star of the given script: a trigger the aircraft passes through.
	/// </summary>
	static void Stars<T>(Flight f, params Vector3[] positions) where T : Component
	{
		for (int i = 0; i < positions.Length; i++)
		{
			// Numbering starts at 1, so two positions give "Star1" and "Star2".
			var star = Child(f, "Star" + (i + 1), positions[i]);
			Trigger(star, new Vector3(8, 8, 8));
			star.AddComponent<T>();
		}
	}

	/// <summary>
	/// A ring: a trigger with a "torus" child that blinks.
	/// </summary>
	static GameObject Ring(Flight f, string name, Vector3 position)
	{
		var ring = Child(f, name, position);
		// The box is 20 by 20 across the path and 4 deep along z, the way the aircraft flies
		// through it.
		Trigger(ring, new Vector3(20, 20, 4));
		Obj("torus", ring.transform, position).AddComponent<MeshRenderer>();
		return ring;
	}

	static List<CheckWarn> Checks(Flight f, params Vector3[] positions)
	{
		var checks = new List<CheckWarn>();
		for (int i = 0; i < positions.Length; i++)
		{
			checks.Add(Ring(f, "Check" + (i + 1), positions[i]).AddComponent<CheckWarn>());
			// Links each ring to the one before it, so three positions give Check1 → Check2 →
			// Check3, with the last nextCheck left unset. Callers keep only element 0, the head of
			// the chain.
			if (i > 0) checks[i - 1].nextCheck = checks[i];
		}
		return checks;
	}

	static GameObject Water(Vector3 position, Vector3 size)
	{
		var water = Obj("Water", null, position);
		// AircraftPhysics treats layer 4 as water, so touching this box floats the aircraft
		// instead of crashing it.
		water.layer = 4;
		water.AddComponent<BoxCollider>().size = size;
		return water;
	}

	public static void TakeOff(Flight f)
	{
		var main = f.Mission.AddComponent<TakeoffMain>();
		main.myAircraft = f.Physics;
		main.TxtSpeed = Child(f, "TxtSpeed", new Vector3(10, 2, 20)).AddComponent<TextMesh>();
		main.TxtPitch = Child(f, "TxtPitch", new Vector3(10, 4, 20)).AddComponent<TextMesh>();
		// The zone sits under a "Zones" child of Mission, at world (0, 5, 60), as a box 60 wide
		// and 10 high.
		var zone = Obj("TakeoffZone", Child(f, "Zones", Vector3.zero).transform, new Vector3(0, 5, 60));
		Trigger(zone, new Vector3(60, 10, 10));
		zone.AddComponent<TakeoffZone>();
		main.firstCheck = Checks(f, new Vector3(0, 10, 120), new Vector3(0, 20, 200))[0];
	}

	public static void Pub(Flight f)
	{
		var main = f.Mission.AddComponent<PubMain>();
		Sound(f.Mission);
		main.myCraft = f.Aircraft.transform;
		main.myAirCraft = f.Physics;
		// The flag is a child of the aircraft, but the position given is a world position.
		var flag = Obj("Flag", f.Aircraft.transform, new Vector3(0, 1, -8));
		main.myFlag = flag.AddComponent<InteractiveCloth>();
		flag.AddComponent<PubCloth>();
		main.firstCheck = Checks(f, new Vector3(0, 10, 150), new Vector3(0, 15, 300), new Vector3(0, 10, 450))[0];
		Stars<PubStar>(f, new Vector3(0, 10, 100), new Vector3(0, 12, 220));
		var pad = Obj("Pad", null, new Vector3(0, 0, 900));
		Beacon(pad.transform.position);
		pad.AddComponent<MeshRenderer>();
		pad.AddComponent<Clignote>();
	}

	public static void Razmotte(Flight f)
	{
		// Starts at 8 when in flight, so the stars at y 8 lie on the initial flight line.
		StartHeight(f, 8);
		var main = f.Mission.AddComponent<RazmotteMain>();
		Sound(f.Mission);
		main.myCraft = f.Physics;
		main.myAircraft = f.Aircraft.transform;
		main.Beacon = Beacon(new Vector3(0, 0, 450));
		Stars<RazmotteStar>(f, new Vector3(0, 8, 80), new Vector3(0, 8, 160));
		var runway = Child(f, "Runway", new Vector3(0, 10, 300));
		Trigger(runway, new Vector3(60, 20, 20));
		runway.AddComponent<RazmotteRunway>();
	}

	public static void Tempete(Flight f)
	{
		StartHeight(f, 30);
		var main = f.Mission.AddComponent<TempeteMain>();
		Sound(f.Mission);
		main.myCraft = f.Physics;
		main.myAircraft = f.Aircraft.transform;
		main.Beacon = Beacon(new Vector3(0, 0, 600));
		Stars<TempeteStar>(f, new Vector3(0, 30, 100), new Vector3(0, 25, 250));
		var runway = Child(f, "Runway", new Vector3(0, 15, 450));
		Trigger(runway, new Vector3(200, 30, 20));
		runway.AddComponent<TempeteRunway>();
	}

	public static void Balloon(Flight f)
	{
		StartHeight(f, 20);
		var main = f.Mission.AddComponent<BalloonMain>();
		Sound(f.Mission);
		main.balloonExplode = Child(f, "BalloonExplosion", new Vector3(0, -50, 0)).transform;
		// The water lies 300 units to the side of the track and is 100 by 100.
		main.Watter = Water(new Vector3(300, 0, 0), new Vector3(100, 1, 100)).GetComponent<BoxCollider>();
		main.Beacon = Beacon(new Vector3(0, 0, 500));
		main.myCraft = f.Physics;
		main.myAircraft = f.Aircraft.transform;
		for (int i = 0; i < 8; i++)
		{
			// There are eight balloons, 40 apart at the start height of 20: Balloon1 at z 40 up to
			// Balloon8 at z 320.
			var balloon = Obj("Balloon" + (i + 1), null, new Vector3(0, 20, 40 + 40 * i));
			var body = balloon.AddComponent<Rigidbody>();
			// These balloons have a Rigidbody, so AircraftPhysics leaves their collisions out of
			// its ground-contact count. Drag 1 slows them after they are pushed.
			body.useGravity = false;
			body.drag = 1;
			balloon.AddComponent<BoxCollider>().size = new Vector3(6, 6, 6);
			balloon.AddComponent<BalloonOne>();
		}
	}

	public static void Spin(Flight f)
	{
		var main = f.Mission.AddComponent<SpinMain>();
		Sound(f.Mission);
		main.myCraft = f.Aircraft.transform;
		main.Beacon = Beacon(new Vector3(0, 0, 800)).gameObject;
		main.SpinTxt = Tex("spin");
	}

	public static void Uturn(Flight f)
	{
		var main = f.Mission.AddComponent<Uturn>();
		Sound(f.Mission);
		main.myAircraft = f.Physics;
		main.myAircraft2 = f.Aircraft.transform;
		main.Beacon = Beacon(new Vector3(0, 0, 800));
		main.Turn = Tex("uturn");
	}

	public static void TutoPa46(Flight f)
	{
		var main = f.Mission.AddComponent<TutoPa47>();
		Sound(f.Mission);
		main.MsgHint = new[] { "Take off and catch the stars", "Then land next to the beacon" };
		main.myCraft = f.Physics;
		main.myAircraft = f.Aircraft.transform;
		main.Beacon = Beacon(new Vector3(0, 0, 600));
		Stars<TutoPa47Star>(f, new Vector3(0, 10, 150), new Vector3(0, 15, 300));
	}

	/// <summary>
	/// Three rings, the middle one to pass upside down, each with its three-star ring beside it.
	/// </summary>
	public static void UpsideDown(Flight f)
	{
		StartHeight(f, 40);
		// The rings sit 9 above the start: 49 for an in-flight start, or 10 when the aircraft
		// starts on the ground at y 1.
		float y = f.Aircraft.transform.position.y + 9;
		var main = f.Mission.AddComponent<UpsideCheck>();
		Sound(f.Mission);
		main.myAircraft = f.Aircraft.transform;
		main.myAircraft2 = f.Physics;
		main.MsgHint = new[] { "Go through the rings", "The red one upside down" };
		main.ok = new AudioClip { name = "ok" };
		main.nok = new AudioClip { name = "nok" };
		main.star = new AudioClip { name = "star" };
		Beacon(new Vector3(0, 0, 700));
		UpsideCheckWarn previous = null;
		for (int i = 0; i < 3; i++)
		{
			var ring = Ring(f, "Ring" + (i + 1), new Vector3(0, y, 150 * (i + 1))).AddComponent<UpsideCheckWarn>();
			// Only the second ring has to be passed upside down, as the hint says.
			ring.UpsideDown = i == 1;
			// The three-star ring is 30 units to the right of its ring, at z 150, 300 or 450.
			var star3 = Child(f, "Ring3Star" + (i + 1), new Vector3(30, y, 150 * (i + 1)));
			star3.AddComponent<MeshRenderer>();
			ring.have3StarEquivalent = star3.AddComponent<AirCheckWarn3Star>();
			// The first ring becomes the head of the chain, and each later ring hangs off the one
			// before it.
			if (previous == null) main.myFristCheck = ring; else previous.myNextCheck = ring;
			previous = ring;
		}
		// The stars are placed before the first ring (z 80) and between the last two (z 380).
		Stars<UpsideCheckStar>(f, new Vector3(0, y, 80), new Vector3(0, y, 380));
	}

	public static void WaterLand(Flight f)
	{
		StartHeight(f, 30);
		var main = f.Mission.AddComponent<WaterlandMain>();
		main.myCraft = f.Aircraft.transform;
		// Obj takes world positions, so each offset is added to the aircraft's current position.
		WheelCollider Wheel(string name, Vector3 at)
		{
			var wheel = Obj(name, f.Aircraft.transform, f.Aircraft.transform.position + at);
			return wheel.AddComponent<WheelCollider>();
		}
		// The front wheel is 2 ahead of the aircraft; the side wheels are 2 out to each side and 1
		// behind, all 1 below.
		main.FrontWheel = Wheel("WheelF", new Vector3(0, -1, 2));
		main.RWheel = Wheel("WheelR", new Vector3(2, -1, -1));
		main.LWheel = Wheel("WheelL", new Vector3(-2, -1, -1));
		// The main script gets both the colliders and their GameObjects.
		main.WheelF = main.FrontWheel.gameObject;
		main.WheelR = main.RWheel.gameObject;
		main.WheelL = main.LWheel.gameObject;
		var smoke = Obj("Smoke");
		smoke.AddComponent<ParticleEmitter>();
		main.SmokeEffect = smoke.transform;
		// The water spans x −200..200 and z 400..1400, with its top at 0.7 (centre 0.2 plus half
		// of 1). The beacon marks its centre.
		main.Watter = Water(new Vector3(0, 0.2f, 900), new Vector3(400, 1, 1000)).GetComponent<BoxCollider>();
		main.Beacon = Beacon(new Vector3(0, 0, 900));
		main.audioAlarm = Sound(Child(f, "Alarm", Vector3.zero));
		main.audioDetach = Sound(Child(f, "Detach", Vector3.zero));
		main.audioStar = Sound(Child(f, "StarSound", Vector3.zero));
		var slow = Obj("SlowMotion").AddComponent<SlowMotion>();
		var slowCam = Obj("SlowCam");
		// The slow-motion camera starts disabled.
		slowCam.AddComponent<Camera>().enabled = false;
		slow.slowCam = slowCam.transform;
		slow.targetCam = Obj("SlowTarget").transform;
		slow.myAudio = Sound(slow.gameObject);
		slow.audioVolumeFrom = 0.2f;
		slow.audioVolumeMax = 1f;
		main.mySlowMotion = slow;
		Stars<WaterLandStar>(f, new Vector3(0, 28, 120), new Vector3(0, 25, 250));
	}

	public static void Canadair(Flight f)
	{
		var main = f.Mission.AddComponent<CanadairMain>();
		main.waterEmitter = Child(f, "WaterDrop", Vector3.zero).AddComponent<ParticleEmitter>();
		// For a mission that starts on water, a box is placed under the origin so the aircraft
		// rests on it. AircraftPhysics already sets such missions to floating in its Start. The
		// collider is not kept.
		if (Config.currentMISSION.BeginWater) Water(new Vector3(0, 0.2f, 0), new Vector3(400, 1, 1000));
	}
}

/*
 * Fills the shared Config.AllMissions list with hard-coded mission definitions, one OneMission per
 * block, in four regions that each use a single idAircraft value (1, 2, 4, then 3). setAllMissions
 * first resets the list in place and then appends forty entries whose Ids run from 1 to 41, with
 * 24 absent and none repeated. Any field a block does not assign keeps the value a new OneMission
 * starts with, so missions differ in which fields they set as well as in the values. Some intro
 * texts are built from fields set earlier in the same block, so the order of assignments inside a
 * block matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// Static builder for the shared mission list. Every mission is a fresh OneMission filled field by
/// field and appended to Config.AllMissions, so list order follows the order of the blocks below,
/// not the Id values: Id 3 comes first and Id 1 is the twelfth entry. Code that needs a particular
/// mission should look it up by Id rather than by index.
/// </summary>
public static class InitMissions
{
	/// <summary>
	/// Rebuilds the list from scratch on every call, so a second call gives the same forty entries
	/// rather than a doubled list. It returns nothing and works only through the static
	/// Config.AllMissions field, which callers read afterwards.
	/// </summary>
	public static void setAllMissions ()
	{
		// An existing list is emptied and reused rather than replaced, so other code holding that
		// same list object sees the rebuilt contents. Only a null field gets a new list.
		if (Config.AllMissions != null){
			// The Count check only skips Clear on a list that is already empty. On both paths the
			// list is empty before the first Add.
			if (Config.AllMissions.Count > 0)
				Config.AllMissions.Clear();
		}else
			Config.AllMissions = new List<OneMission>();
		
		#region Generic missions
		/***************  PARKING **************/
		OneMission m = new OneMission();
		// Each block starts from its own new OneMission in m, so nothing set in the previous block
		// carries into this one. Ids must stay unique: a block reusing an Id would give two
		// entries for one Id when missions are looked up by Id.
		m.Id = 3;
		// idAircraft is 1 for every mission in this region. The seaplane region uses 2, the jet
		// region 4 and the acrobatic region 3.
		m.idAircraft = 1;
		m.Type = (int)Config.TypeMission.Parking;
		m.HasSB = false;
		// HasSB and TypeSB are set as a pair. Blocks that set HasSB false pair it with TypeSB
		// None, and only the three fire missions set HasSB true with TypeSB Canadair.
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-130f, 0);
		m.HasGearRetract = false;
		m.Scene = "Parking";
		// star3 and star2 are each paired with a comparison string in starsigne3 and starsigne2
		// and labelled by starmsg and starunite. Every mission except the four free-flight ones
		// sets star3 and star2.
		m.star3 = 0f; m.star2 = 1f;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starmsg = "Collision";
		// string.Empty leaves no unit label here, unlike "kts" on TakeOff and "m" on Landing and
		// FollowMe.
		m.starunite = string.Empty;
		m.line1 = "Parking";
		m.line2 = "Park your aircraft";
		m.introCam1 = "Control your aircraft on the ground";
		m.introCam2 = "Pitch is disable. You cannot takeoff";
		m.introCam3 = "High speed = Slow turn";
		// After this Add, the next block gives m a new OneMission instead of editing this one
		// further.
		Config.AllMissions.Add(m);
		
		/***************  TAKEOFF **************/
		m = new OneMission();
		m.Id = 4;
		m.idAircraft = 1;
		m.Type = (int)Config.TypeMission.TakeOff;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-130f, 0);
		m.HasGearRetract = false;
		m.Scene = "TakeOff";
		// EndEngineContinue is set true on TakeOff and on eight acrobatic missions. Any block that
		// does not assign it keeps the OneMission default.
		m.EndEngineContinue = true;
		// The 19 in introCam1 is typed into the text, not built from star3, so changing star3
		// leaves the intro still saying 19 kts.
		m.star3 = 19f; m.star2 = 22f;
		// The two thresholds use different comparisons here: "=" for star3 and "<=" for star2.
		m.starsigne3 = "="; m.starsigne2 = "<=";
		m.starmsg = "Takeoff Speed";
		m.starunite = "kts";
		m.line1 = "Takeoff";
		m.line2 = "It's time to take off !";
		m.introCam1 = "Minimum speed to take off is 19 kts";
		m.introCam2 = "Push the Pitch control";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);
		
		/***************  LANDING **************/
		m = new OneMission();
		m.Id = 5;
		m.idAircraft = 1;
		m.Type = (int)Config.TypeMission.Landing;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.HasGearRetract = false;
		m.initCam = new Vector3(-20f,-100f, 0);
		m.Scene = "Landing";
		m.initSpeed = 1f; //%
		// Both comparisons are "<=" and star3 (5) is below star2 (10). Balloons is the reverse: it
		// uses ">=" with star3 (8) above star2 (5).
		m.star3 = 5f; m.star2 = 10f;
		m.starsigne3 = "<="; m.starsigne2 = "<=";
		m.starmsg = "Landing distance";
		m.starunite = "m";
		m.line1 = "Landing";
		m.line2 = "It's time to land";
		m.introCam1 = "Don't go too fast";
		m.introCam2 = "Push the brake button";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);
		
		/***************  ENGINE FAILURE **************/
		m = new OneMission();
		m.Id = 8;
		m.idAircraft = 1;
		// Type ShutdownEngine is used here and by the jet engine failure, Id 25, which sets the
		// same initSpeed 0.8 and height damping 0.05.
		m.Type = (int)Config.TypeMission.ShutdownEngine;
		m.HasGearRetract = false;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,100f, 0);
		m.Scene = "EngineBreak";
		m.initSpeed = 0.8f; //%
		// forceHeightDamping, forceRotationDamping, forceDistanceCam and forceMinAngle are set
		// only on some missions, and the rest keep the OneMission defaults. Height damping is 0.05
		// wherever it is set, except UpsidedownB777 with 0.15.
		m.forceHeightDamping = 0.05f;
		// From here on most missions use star3 2 and star2 1, with "=" for both and starmsg
		// "Stars". Only the texts, Scene and handling fields change between them.
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Engine Failure";
		m.line2 = "Houston we have a problem";
		m.introCam1 = "The engine is dead";
		m.introCam2 = "Land the aircraft without domage";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);

		/***************  CHECKPOINT **************/
		m = new OneMission();
		m.Id = 6;
		m.idAircraft = 1;
		m.Type = (int)Config.TypeMission.Checkpoint;
		m.HasSB = false;
		m.HasGearRetract = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-140, 0);
		m.Scene = "CheckpointEZ";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "First Flight";
		m.line2 = "Land next to the control tower";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "And land on the parking pad";
		m.introCam3 = "Enjoy !";
		Config.AllMissions.Add(m);

		/***************  TEMPETE **************/
		m = new OneMission();
		m.Id = 33;
		m.idAircraft = 1;
		// Type other is used only here and by the jet tempest, Id 32. The two differ in opt1: 0
		// here and 1 there.
		m.Type = (int)Config.TypeMission.other;
		m.HasSB = false;
		m.initSpeed = 0.8f; //%
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,60f, 0);
		m.Scene = "TempeteEZ";
		m.HasGearRetract = false;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Tempest Flight";
		m.line2 = "Fly into a tempest";
		m.introCam1 = "Becareful, the weather is very bad";
		m.introCam2 = "Go landing through the tempest";
		m.introCam3 = "Good luck !";
		m.opt1 = 0f;
		Config.AllMissions.Add(m);
		
		/***************  PUB **************/
		m = new OneMission();
		m.Id = 9;
		m.idAircraft = 1;
		// Advertisement is used by this mission alone.
		m.Type = (int)Config.TypeMission.Advertisement;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.HasGearRetract = false;
		m.initCam = new Vector3(0f,150, 0);
		// Only this mission sets forceRotationDamping and forceDistanceCam.
		m.forceRotationDamping = 0.05f;
		m.forceDistanceCam = 20f;
		m.Scene = "Pub";
		m.forceHeightDamping = 0.05f;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Advertisement";
		m.line2 = "Show your message";
		m.introCam1 = "It is Valentine's day";
		m.introCam2 = "Tell your love to Marie";
		m.introCam3 = "<3";
		Config.AllMissions.Add(m);
		
		/***************  FOLLOW ME **************/
		m = new OneMission();
		m.Id = 10;
		m.idAircraft = 1;
		m.Type = (int)Config.TypeMission.FollowMe;
		// HasSB, HasGearRetract and the starsigne fields are not assigned in this block, so they
		// keep the OneMission defaults. The jet FollowMe, Id 41, is built the same way.
		m.TypeSB = (int)Config.TypeSB.None;
		m.HasGearRetract = false;
		m.initCam = new Vector3(0f,110, 0);
		m.Scene = "FollowMe";
		m.star3 = 4f; m.star2 = 6f;
		m.starmsg = "Max Distance";
		m.starunite = "m";
		m.line1 = "Follow Me";
		m.line2 = "Follow the Copter";
		m.introCam1 = "Try to follow the Copter !";
		m.introCam2 = "Don't get distanced";
		m.introCam3 = "Go !";
		// opt1 4.5 and opt2 8 are identical in both FollowMe missions, and these two are the only
		// blocks that set opt2.
		m.opt1 = 4.5f;
		m.opt2 = 8f;
		Config.AllMissions.Add(m);
		
		/***************  LANDING **************/
		m = new OneMission();
		m.Id = 7;
		m.idAircraft = 1;
		// Despite the LANDING banner, Id 7 has Type Checkpoint, the same as the ring missions Id
		// 6, 23, 31 and 34.
		m.Type = (int)Config.TypeMission.Checkpoint;
		m.HasSB = false;
		m.HasGearRetract = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-100, 0);
		m.Scene = "LandingHard";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Landing Hard";
		m.line2 = "Land on a short runway";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "And land on the runway";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);
		
		/***************  FREE FLIGHT Cecna **************/
		m = new OneMission();
		// The four free-flight missions (Id 36, 37, 39, 38) set none of the star, starsigne,
		// starmsg or starunite fields, so those keep their defaults.
		m.Id = 36;
		m.idAircraft = 1;
		m.HasGearRetract = false;
		m.Type = (int)Config.TypeMission.freeflight;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-100, 0);
		m.Scene = "FFCesna";
		m.line1 = "Free Flight";
		m.line2 = "Free Flight - Cesna 182";
		m.introCam1 = "Do everything you want";
		m.introCam2 = "You have carte blanche";
		m.introCam3 = "Enjoy !";
		Config.AllMissions.Add(m);
		#endregion
		
		#region Seaplane missions
		/***************  CARRIER **************/
		m = new OneMission();
		m.Id = 19;
		m.idAircraft = 2;
		// idAircraft 2 applies to every mission in this region.
		m.Type = (int)Config.TypeMission.LandingCarrier;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,100, 0);
		m.Scene = "Carrier";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starunite = string.Empty;
		m.line1 = "Aircraft Carrier";
		m.line2 = "Land on a aircraft carrier";
		m.introCam1 = "Land on the aircraft carrier";
		m.introCam2 = "Becareful, the runway is very small";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/***************  SEAPLANE **************/
		m = new OneMission();
		// Id 1 and the jet mission Id 2 share Type SeaPlane and all four texts. Beyond aircraft,
		// Scene and camera, they differ in that only Id 1 sets forceHeightDamping.
		m.Id = 1;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.SeaPlane;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,140, 0);
		m.Scene = "WaterLand";
		m.initSpeed = 0.8f; //%
		m.HasGearRetract = false;
		m.forceHeightDamping = 0.05f;
		m.forceMinAngle = -16f;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starunite = string.Empty;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.line1 = "Emergency Landing";
		m.line2 = "Houston we have a problem";
		m.introCam1 = "End of the long-haul flight";
		m.introCam2 = "Go to the airport";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);
		
		/********  FIRE EXTINGUISHED *************/
		m = new OneMission();
		m.Id = 20;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.FireExtinguished;
		// Missions Id 20, 21 and 22 all use FireExtinguished with the Canadair TypeSB. They differ
		// in Scene, opt1 and BeginWater.
		m.HasSB = true;
		m.TypeSB = (int)Config.TypeSB.Canadair;
		m.initCam = new Vector3 (-16f, 100, 0);
		m.Scene = "CanadairEZ";
		m.forceHeightDamping = 0.05f;
		m.forceMinAngle = -16f;
		// BeginWater is set true only here and on the Canadair free flight, Id 37. The other two
		// fire missions leave it at its default.
		m.BeginWater = true;
		m.HasGearRetract = false;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starunite = string.Empty;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.line1 = "Forest Fire";
		m.line2 = "Extinguish the fire";
		m.introCam1 = "Get some water";
		m.introCam2 = "And extinguish the forest fire";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/***************  CHECKPOINT **************/
		m = new OneMission();
		m.Id = 23;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.Checkpoint;
		m.HasSB = false;
		m.HasGearRetract = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-100, 0);
		m.Scene = "CheckpointTunnel";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Tunnel";
		m.line2 = "Fly in the tunnel";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "And land on the water";
		m.introCam3 = "Have a good flight !";
		Config.AllMissions.Add(m);

		/********  MILITARY FIRE EXTINGUISHED *************/
		m = new OneMission();
		m.Id = 21;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.FireExtinguished;
		m.HasSB = true;
		m.TypeSB = (int)Config.TypeSB.Canadair;
		m.initCam = new Vector3 (-16f, 100, 0);
		m.Scene = "CanadairMD";
		m.forceHeightDamping = 0.05f;
		m.forceMinAngle = -16f;
		m.HasGearRetract = false;
		m.star3 = 2f; m.star2 = 1f;
		// opt1 is 1 on fire missions 21 and 22, while Id 20 does not assign it.
		m.opt1 = 1f;
		m.starmsg = "Stars";
		m.starunite = string.Empty;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.line1 = "Forest Fire 2";
		m.line2 = "Extinguish the fire";
		m.introCam1 = "Get some water";
		m.introCam2 = "And extinguish the forest fire";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);

		/***************  HEDGEHOPPING **************/
		m = new OneMission();
		m.Id = 29;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.Hedgehopping;
		m.HasSB = false;
		m.initSpeed = .8f; //%
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-110, 0);
		m.Scene = "Razmotte";
		m.star3 = 2f; m.star2 = 1f;
		// opt1 must be assigned before introCam2 below, which concatenates it to give "Altitude
		// max : 12". Moving this line after that one would build the text from whatever opt1 held
		// before.
		m.opt1 = 12f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Hedgehopping";
		m.line2 = "Fly near to the ground";
		m.introCam1 = "Stay near to the ground";
		// The text is built once, here. Later changes to opt1 do not update introCam2.
		m.introCam2 = "Altitude max : " + m.opt1;
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/********  CANADAIR *************/
		m = new OneMission();
		m.Id = 22;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.FireExtinguished;
		m.HasSB = true;
		m.TypeSB = (int)Config.TypeSB.Canadair;
		m.initCam = new Vector3 (-16f, -100, 0);
		m.Scene = "CanadairHD";
		m.forceHeightDamping = 0.05f;
		m.forceMinAngle = -16f;
		m.HasGearRetract = false;
		m.star3 = 2f; m.star2 = 1f;
		m.opt1 = 1f;
		m.starmsg = "Stars";
		m.starunite = string.Empty;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.line1 = "Forest Fire 3";
		m.line2 = "Extinguish the fire";
		m.introCam1 = "Get some water";
		m.introCam2 = "And extinguish the forest fire";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/***************  BIRDS **************/
		m = new OneMission();
		m.Id = 28;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.Airplane;
		m.HasSB = false;
		m.HasGearRetract = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3 (0f, -80f, 0);
		m.Scene = "BirdsEZ";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Birds Strike";
		m.line2 = "Lot of birds in the sky";
		m.introCam1 = "Dodge the birds";
		m.introCam2 = "And protect your aircraft";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/********  BALLOONS *************/
		m = new OneMission();
		m.Id = 26;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.Exploding_balloon;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,100, 0);
		m.forceMinAngle = -16f;
		m.initSpeed = .9f; //%
		m.Scene = "Balloon";
		m.HasGearRetract = false;
		// Both comparisons are ">=" here, so star3 (8) is the higher of the two values and star2
		// (5) the lower.
		m.starsigne3 = ">="; m.starsigne2 = ">=";
		m.star3 = 8f; m.star2 = 5f;
		m.starmsg = "Balloons";
		m.starunite = string.Empty;
		// introCam2 below reads opt1, so with 120f it becomes "in  120  sec", keeping the double
		// spaces from the literals. This assignment has to come before that line.
		m.opt1 = 120f;
		m.line1 = "Exploding  Balloons";
		m.line2 = "Explode all the balloons";
		m.introCam1 = "Explode  all  the  balloons";
		m.introCam2 = "in  " + m.opt1.ToString() + "  sec";
		m.introCam3 = "Go !";
		Config.AllMissions.Add(m);
		
		/********  CANADAIR *************/
		m= new OneMission();
		// Despite the CANADAIR banner, this entry has Type freeflight. It sets BeginWater like Id
		// 20 but keeps HasSB false.
		m.Id = 37;
		m.idAircraft = 2;
		m.Type = (int)Config.TypeMission.freeflight;
		m.forceMinAngle = -16f;
		m.HasSB = false;
		m.BeginWater = true;
		m.HasGearRetract = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-10f,-100, 0);
		m.Scene = "FFCanadair";
		m.line1 = "Free Flight";
		m.line2 = "Free Flight - Canadair CL415";
		m.introCam1 = "Do everything you want";
		m.introCam2 = "You have carte blanche";
		m.introCam3 = "Enjoy !";
		Config.AllMissions.Add(m);
		#endregion
		
		#region Jet missions
		/***************  LANDING **************/
		m = new OneMission();
		m.Id = 2;
		// idAircraft 4 applies to every mission in this region, which is appended before the
		// idAircraft 3 region.
		m.idAircraft = 4;
		m.HasGearRetract = false;
		m.Type = (int)Config.TypeMission.SeaPlane;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-40f,110, 0);
		m.Scene = "WaterLandB777";
		m.initSpeed = 0.8f; //%
		m.forceMinAngle = -16f;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Emergency Landing";
		m.line2 = "Houston we have a problem";
		m.introCam1 = "End of the long-haul flight";
		m.introCam2 = "Go to the airport";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);
		
		/***************  FOLLOW ME **************/
		m = new OneMission();
		m.Id = 41;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.FollowMe;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,80, 0);
		m.Scene = "FollowMeB777";
		m.star3 = 4f; m.star2 = 6f;
		m.starmsg = "Max Distance";
		m.starunite = "m";
		m.line1 = "Follow Me";
		m.line2 = "Follow the Copter";
		m.introCam1 = "Try to follow the Copter !";
		m.introCam2 = "Don't get distanced";
		m.introCam3 = "Go !";
		m.opt1 = 4.5f;
		m.opt2 = 8f;
		Config.AllMissions.Add(m);
		
		/***************  TEMPETE **************/
		m = new OneMission();
		m.Id = 32;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.other;
		m.HasSB = false;
		m.initSpeed = 0.8f; //%
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-60, 0f);
		m.Scene = "Tempete";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Tempest Flight";
		m.line2 = "Fly into a tempest";
		m.introCam1 = "Becareful, the weather is very bad";
		m.introCam2 = "Go landing through the tempest";
		m.introCam3 = "Good luck !";
		m.opt1 = 1f;
		Config.AllMissions.Add(m);
		
		/***************  CHECKPOINT **************/
		m = new OneMission();
		m.Id = 31;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.Checkpoint;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-100, 0);
		m.Scene = "CheckpointB777";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Forest Flight";
		m.line2 = "Fly in the forest";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "And land next to the goal";
		m.introCam3 = "Have a good flight !";
		Config.AllMissions.Add(m);
		
		/***************  HEDGEHOPPING **************/
		m = new OneMission();
		m.Id = 30;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.Hedgehopping;
		m.HasSB = false;
		m.initSpeed = .8f; //%
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-80, 0);
		m.Scene = "RazmotteHD";
		m.star3 = 2f; m.star2 = 1f;
		// As in Id 29, opt1 is read by introCam2 a few lines later, so it must be set first.
		m.opt1 = 12f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Hedgehopping Hard";
		m.line2 = "Fly near to the ground";
		m.introCam1 = "Stay near to the ground";
		m.introCam2 = "Altitude max : " + m.opt1;
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/***************  ENGINE FAILURE **************/
		m = new OneMission();
		m.Id = 25;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.ShutdownEngine;
		m.HasGearRetract = false;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-100, 0);
		m.Scene = "EngineBreakB777";
		m.initSpeed = 0.8f; //%
		m.forceHeightDamping = 0.05f;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Engine Failure";
		m.line2 = "Houston we have a problem";
		m.introCam1 = "The engine is dead";
		m.introCam2 = "Land the aircraft without domage";
		m.introCam3 = "Good luck";
		Config.AllMissions.Add(m);
		
		/***************  BIRDS **************/
		m = new OneMission();
		m.Id = 27;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.Airplane;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f, -80, 0);
		m.Scene = "Birds";
		m.initSpeed = 0.8f; //%
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Birds Strike";
		m.line2 = "Lot of birds in the sky";
		m.introCam1 = "Dodge the birds";
		m.introCam2 = "And protect your aircraft";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/********  CHECKPOINT *************/
		m = new OneMission();
		m.Id = 34;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.Checkpoint;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-16f,-80, 0);
		m.Scene = "TempeteCheck";
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		// Among the Checkpoint missions, only this one assigns opt1.
		m.opt1 = 2f;
		m.line1 = "Tempest Checkpoint";
		m.line2 = "Fly into a tempest";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "And land next to the goal";
		m.introCam3 = "There are a lot of wind !";
		Config.AllMissions.Add(m);
		
		/***************  UPSIDE DOWN **************/
		m = new OneMission();
		m.Id = 35;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.Upsidedown;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-110, 0);
		m.Scene = "UpsidedownB777";
		// Every acrobatic mission also sets ezPitch false, and this is the only block outside that
		// region that does so.
		m.ezPitch = false;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Upside down";
		m.line2 = "Flying upside down";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "Green rings = right side up";
		m.introCam3 = "Yellow rings = upside down";
		// 0.15f is three times the 0.05f height damping used by every other mission that sets it.
		m.forceHeightDamping = 0.15f;
		Config.AllMissions.Add(m);

		/***************  FREE FLIGHT B777 **************/
		m = new OneMission();
		m.Id = 39;
		m.idAircraft = 4;
		m.Type = (int)Config.TypeMission.freeflight;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-100, 0);
		m.Scene = "FFB777";
		m.line1 = "Free Flight";
		m.line2 = "Free Flight - Boeing 777";
		m.introCam1 = "Do everything you want";
		m.introCam2 = "You have carte blanche";
		m.introCam3 = "Enjoy !";
		Config.AllMissions.Add(m);
		#endregion

		#region Acrobatic missions
		/***************  LOOP **************/
		m = new OneMission();
		m.Id = 11;
		// idAircraft 3 applies to every mission in this last region.
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.Loop;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-130, 0);
		m.ezPitch = false;
		// Loop, Roll, Uturn, Spin, SkyWriting and the three idAircraft 3 Upsidedown missions set
		// EndEngineContinue true. AeroLanding (Id 14) and the PA46 free flight do not.
		m.EndEngineContinue = true;
		m.Scene = "Loop";
		m.star3 = 2f; m.star2 = 1f;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starmsg = "Aerobatics";
		m.starunite = string.Empty;
		m.line1 = "Aerobatic Loop";
		m.line2 = "Do 2 loops";
		m.introCam1 = "Do one loop from bottom";
		m.introCam2 = "and one from top !";
		m.introCam3 = "Good luck, pilot !";
		Config.AllMissions.Add(m);
		
		/***************  ROLL **************/
		m = new OneMission();
		m.Id = 12;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.Roll;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-130, 0);
		m.ezPitch = false;
		m.Scene = "Roll";
		m.EndEngineContinue = true;
		m.star3 = 2f; m.star2 = 1f;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starmsg = "Aerobatics";
		m.starunite = string.Empty;
		m.line1 = "Aerobatic Roll";
		m.line2 = "Do 2 rolls";
		m.introCam1 = "Do one roll from left";
		m.introCam2 = "and one from right";
		m.introCam3 = "Good luck, pilot !";
		Config.AllMissions.Add(m);
		
		/***************  U TURN **************/
		m = new OneMission();
		m.Id = 13;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.Uturn;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,110, 0);
		m.ezPitch = false;
		m.Scene = "Uturn";
		m.EndEngineContinue = true;
		m.star3 = 2f; m.star2 = 1f;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starmsg = "Aerobatics";
		m.starunite = string.Empty;
		m.line1 = "Immelmann Turn";
		m.line2 = "Do a fast U-Turn";
		m.introCam1 = "Learn to do a fast U-Turn";
		m.introCam2 = "with a loop and a roll";
		m.introCam3 = "Good luck, pilot !";
		Config.AllMissions.Add(m);
		
		/***************  4CHANNEL LANDING **************/
		m = new OneMission();
		m.Id = 14;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.AeroLanding;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-110, 0);
		m.ezPitch = false;
		m.Scene = "TutoPa46";
		m.star3 = 2f; m.star2 = 1f;
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starmsg = "Stars";
		m.starunite = string.Empty;
		m.line1 = "Aerobatics Land";
		m.line2 = "Land your 4 Channel Airplane";
		m.introCam1 = "Learn to Land a 4 channel airplane";
		m.introCam2 = "Take off and land";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		/***************  SPIN **************/
		m = new OneMission();
		m.Id = 15;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.Spin;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-20f,-130, 0);
		m.ezPitch = false;
		m.Scene = "Spin";
		m.EndEngineContinue = true;
		m.star3 = 2f; m.star2 = 1f;
		// Spin mixes ">=" for star3 with "=" for star2, the only mission that does.
		m.starsigne3 = ">="; m.starsigne2 = "=";
		m.starmsg = "Spin";
		m.starunite = string.Empty;
		m.line1 = "Aerobatic Spin";
		m.line2 = "Do one Spin";
		m.introCam1 = "Do spins as much as possible";
		m.introCam2 = "Becareful, the ground is not far";
		m.introCam3 = "Good luck, pilot !";
		Config.AllMissions.Add(m);
		
		/***************  UPSIDE DOWN 1 **************/
		m = new OneMission();
		// Upside down 1, 2 and 3 (Id 40, 16, 17) share Type, initSpeed and intro texts and differ
		// mainly in Scene and initCam. Id 40 is added first even though its Id is the highest of
		// the three.
		m.Id = 40;
		m.idAircraft = 3;
		m.EndEngineContinue = true;
		m.Type = (int)Config.TypeMission.Upsidedown;
		m.HasSB = false;
		m.initSpeed = 1f; //%
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-80, 0);
		m.Scene = "UpsideDownEZ";
		m.ezPitch = false;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Upside down 1";
		m.line2 = "Flying upside down";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "Green rings = right side up";
		m.introCam3 = "Yellow rings = upside down";
		Config.AllMissions.Add(m);

		/***************  SKYWRITING **************/
		m = new OneMission();
		m.Id = 18;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.SkyWriting;
		m.HasSB = false;
		m.initSpeed = 1f; //%
		m.EndEngineContinue = true;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-40f,80, 0);
		m.Scene = "SkyWriting";
		m.ezPitch = false;
		// SkyWriting uses star3 3 and star2 2 instead of the 2 and 1 used by most missions.
		m.star3 = 3f; m.star2 = 2f;
		m.starmsg = "Rating";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Skywriting";
		m.line2 = "Write a '8' in the sky";
		m.introCam1 = "Use smoke to write a '8'";
		m.introCam2 = "You have to do 2 loops";
		m.introCam3 = "One from bottom, and then from top";
		Config.AllMissions.Add(m);
		
		/***************  UPSIDE DOWN 2 **************/
		m = new OneMission();
		m.Id = 16;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.Upsidedown;
		m.HasSB = false;
		m.initSpeed = 1f; //%
		m.EndEngineContinue = true;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-40f,-80, 0);
		m.Scene = "UpsideDown";
		m.ezPitch = false;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Upside down 2";
		m.line2 = "Flying upside down";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "Green rings = right side up";
		m.introCam3 = "Yellow rings = upside down";
		Config.AllMissions.Add(m);
		
		/***************  UPSIDE DOWN 3 **************/
		m = new OneMission();
		m.Id = 17;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.Upsidedown;
		m.HasSB = false;
		m.initSpeed = 1f; //%
		m.EndEngineContinue = true;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(-40f,80, 0);
		m.Scene = "UpsideDownMD";
		m.ezPitch = false;
		m.star3 = 2f; m.star2 = 1f;
		m.starmsg = "Stars";
		m.starsigne3 = "="; m.starsigne2 = "=";
		m.starunite = string.Empty;
		m.line1 = "Upside down 3";
		m.line2 = "Flying upside down";
		m.introCam1 = "Go through all the Rings";
		m.introCam2 = "Green rings = right side up";
		m.introCam3 = "Yellow rings = upside down";
		Config.AllMissions.Add(m);

		/***************  FREE FLIGHT PA46 **************/
		m = new OneMission();
		// This is the last block; after its Add the list holds forty entries.
		m.Id = 38;
		m.idAircraft = 3;
		m.Type = (int)Config.TypeMission.freeflight;
		m.ezPitch = false;
		m.HasSB = false;
		m.TypeSB = (int)Config.TypeSB.None;
		m.initCam = new Vector3(0f,-100, 0);
		m.Scene = "FFPA46";
		m.line1 = "Free Flight";
		m.line2 = "Free Flight - Piper PA46";
		m.introCam1 = "Do everything you want";
		m.introCam2 = "You have carte blanche";
		m.introCam3 = "Enjoy !";
		Config.AllMissions.Add(m);
		#endregion
	}
}

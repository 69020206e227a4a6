using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds in code the objects each scene of the game would hold (scenes are engine assets), with
/// the game's own classes, and registers the scenes and prefabs with the engine stand-in.
/// Textures, sounds and models are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Mission scenes whose "Mission" object has a script in the game; the others load with the
	/// common flight set-up only.
	/// </summary>
	static readonly Dictionary<string, System.Action<Flight>> missionContent = new Dictionary<string, System.Action<Flight>>
	{
		{ "TakeOff", Missions.TakeOff },
		{ "Pub", Missions.Pub },
		{ "Razmotte", Missions.Razmotte }, { "RazmotteHD", Missions.Razmotte },
		{ "TempeteEZ", Missions.Tempete }, { "Tempete", Missions.Tempete },
		{ "Balloon", Missions.Balloon },
		{ "Spin", Missions.Spin },
		{ "Uturn", Missions.Uturn },
		{ "TutoPa46", Missions.TutoPa46 },
		{ "UpsideDownEZ", Missions.UpsideDown }, { "UpsideDown", Missions.UpsideDown },
		{ "UpsideDownMD", Missions.UpsideDown }, { "UpsidedownB777", Missions.UpsideDown },
		{ "WaterLand", Missions.WaterLand }, { "WaterLandB777", Missions.WaterLand },
		{ "CanadairEZ", Missions.Canadair }, { "CanadairMD", Missions.Canadair }, { "CanadairHD", Missions.Canadair },
	};

	/// <summary>
	/// Registers "Menu" first, then every mission scene and "Cut"; the prefabs "IASAdvert" and
	/// "Admob". The mission list is built here only to know the scene names.
	/// </summary>
	public static void RegisterAll()
	{
		Host.RegisterScene("Menu", BuildMenu);
		var names = new List<string>();
		var saved = Config.AllMissions;
		Config.AllMissions = null;
		InitMissions.setAllMissions();
		names.AddRange(Config.AllMissions.Select(m => m.Scene));
		Config.AllMissions = saved;
		foreach (string name in names.Distinct())
			Host.RegisterScene(name, () => BuildFlight(name));
		Host.RegisterScene("Cut", BuildCut);

		var ad = new GameObject("IASAdvert");
		ad.AddComponent<GUITexture>().texture = Tex("IASAdvert");
		Host.RegisterPrefab("IASAdvert", ad);
		var admob = new GameObject("Admob");
		admob.AddComponent<AdmobController>();
		Host.RegisterPrefab("Admob", admob);
	}

	// --- helpers -------------------------------------------------------------------------------

	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	public static Texture2D Tex(string name) => new Texture2D(8, 8) { name = name };

	static GUITexture GuiTex(string name, Transform parent)
	{
		var t = Obj(name, parent).AddComponent<GUITexture>();
		t.texture = Tex(name);
		return t;
	}

	/// <summary>
	/// A trigger box of the given size, for stars, rings and zones.
	/// </summary>
	public static BoxCollider Trigger(GameObject g, Vector3 size)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	public static AudioSource Sound(GameObject g)
	{
		var a = g.AddComponent<AudioSource>();
		a.clip = new AudioClip { name = g.name };
		return a;
	}

	// --- menu --------------------------------------------------------------------------------

	static void BuildMenu()
	{
		Obj("Background0").AddComponent<GUITexture>().texture = Tex("Background0");
		Obj("Background1").AddComponent<GUITexture>().texture = Tex("Background1");
		Obj("Retourbt").AddComponent<RetourButton>();
		Obj("SimpleDiag").AddComponent<SimpleDiag>();
		Obj("Menu1");
		Obj("Option");
		Obj("Loading");
		Obj("Credit");
		Sound(Obj("ClicButton"));
		var decors = Obj("Decors");
		var pages = new AircraftChange[4];
		string[] models = { "Cesna", "Canadair", "B777", "PA47" };
		for (int i = 0; i < 4; i++)
			pages[i] = Obj("Aircraft" + models[i], decors.transform).AddComponent<AircraftChange>();

		var menuObject = Obj("Menu");
		Sound(menuObject);
		var menu = menuObject.AddComponent<Menu>();
		menu.myAircrafts = pages;
		menu.Decors = decors;
		menu.AudioSelectTrans = Sound(Obj("SelectTrans", menuObject.transform));
		menu.PancarteHeli = Tex("PancarteHeli");
		menu.selectTxt = Tex("select");
		menu.point1Txt = Tex("point1");
		menu.point2Txt = Tex("point2");
		menu.attentionTxt = Tex("attention");
		menu.barreTxt = Tex("barre");
		menu.fondTxt = Tex("fond");
		menu.traitGrisTxt = Tex("traitGris");
	}

	// --- flight ------------------------------------------------------------------------------

	/// <summary>
	/// What the common flight set-up made, for the mission content to use.
	/// </summary>
	public class Flight
	{
		public GameObject Aircraft;
		public AircraftPhysics Physics;
		public GameObject Mission;
	}

	/// <summary>
	/// The aircraft model of each group of missions (OneMission.idAircraft).
	/// </summary>
	static AircraftSetting.AircraftEnum Model(int idAircraft) =>
		idAircraft == 2 ? AircraftSetting.AircraftEnum.Canadair : idAircraft == 3 ? AircraftSetting.AircraftEnum.PA47
		: idAircraft == 4 ? AircraftSetting.AircraftEnum.B777 : AircraftSetting.AircraftEnum.Cesna;

	/// <summary>
	/// The objects every mission scene holds: camera, aircraft, HUD, touch controls, pause and
	/// result boxes, the ground; then the mission's own objects.
	/// </summary>
	public static void BuildFlight(string scene)
	{
		OneMission mission = Config.currentMISSION;
		var camera = Obj("Main Camera", null, new Vector3(0, 5, -12));
		camera.AddComponent<Camera>();
		camera.AddComponent<Write>();
		var cameraMove = camera.AddComponent<CameraMove>();

		// A mission with initSpeed starts in flight, above the ground (the mission content may
		// place it at its own height).
		var aircraft = Obj("Aircraft", null, new Vector3(0, mission.initSpeed > 0 ? 20 : 1, 0));
		aircraft.layer = 8;
		var body = aircraft.AddComponent<Rigidbody>();
		body.mass = 1000;
		aircraft.AddComponent<BoxCollider>().size = new Vector3(8, 2, 7);
		Sound(aircraft);
		var physics = aircraft.AddComponent<AircraftPhysics>();
		var move = aircraft.AddComponent<PlayerMove>();
		// Stick curve as set in the inspector: soft around the centre, full at the end.
		move.PITCH_OFFSET_CURVE = new AnimationCurve(new Keyframe(0, 0, 0, 0.5f), new Keyframe(1, 1, 1.5f, 0));

		var setting = aircraft.AddComponent<AircraftSetting>();
		setting.AirplaneType = Model(mission.idAircraft);
		setting.OmbrePlane = Obj("Shadow", aircraft.transform, new Vector3(0, -0.9f, 0)).transform;
		setting.OmbrePlane.gameObject.AddComponent<MeshRenderer>();
		setting.txtOmbrePA47 = Tex("ombrePA47");
		setting.txtOmbreB777 = Tex("ombreB777");
		setting.txtOmbreCesna = Tex("ombreCesna");
		setting.txtOmbreCanadair = Tex("ombreCanadair");
		setting.myCam = cameraMove;
		setting.TrailerL = Obj("TrailerL", aircraft.transform).transform;
		setting.TrailerR = Obj("TrailerR", aircraft.transform).transform;

		var audioProp = aircraft.AddComponent<AudioProp>();
		audioProp.AudioStartProp = Sound(Obj("PropStart", aircraft.transform));
		audioProp.AudioLoopProp = Sound(Obj("PropLoop", aircraft.transform));

		var explode = aircraft.AddComponent<ExplodeAll>();
		explode.OriginFuselage = Obj("Fuselage", aircraft.transform);
		explode.AileLeft = Obj("AileLeft", aircraft.transform, new Vector3(-3, 1, 0));
		explode.AileRight = Obj("AileRight", aircraft.transform, new Vector3(3, 1, 0));
		explode.FuselageMain = Obj("FuselageMain", aircraft.transform, new Vector3(0, 1, 1));
		explode.FuselageRear = Obj("FuselageRear", aircraft.transform, new Vector3(0, 1, -2));
		explode.DetachDetailObject = new List<GameObject> { Obj("Propeller", aircraft.transform, new Vector3(0, 1, 3.5f)) };
		aircraft.AddComponent<InputTactil>();
		aircraft.AddComponent<InputClavier>();

		var gui = Obj("GuiControl");
		gui.AddComponent<ManageGUI>();
		gui.AddComponent<ToolSpeed>().tacho_texture = Tex("tacho");
		gui.GetComponent<ToolSpeed>().needleTexture = Tex("needle");
		gui.AddComponent<ToolAltitude>().altimeter = Tex("altimeter");
		gui.GetComponent<ToolAltitude>().smallneedletexture = Tex("smallneedle");
		gui.AddComponent<ToolCompass>().bgImage = Tex("compass");
		gui.GetComponent<ToolCompass>().fgImage = Tex("compassStrip");
		gui.AddComponent<ToolHorizontal>().bgImage = Tex("horizon");
		gui.GetComponent<ToolHorizontal>().fgImage = Tex("horizonStrip");
		gui.AddComponent<ToolBoard>().board = Tex("board");

		var controls = Obj("AllControls");
		var left = GuiTex("LeftPad", controls.transform);
		left.gameObject.AddComponent<GuiPadThrotle>();
		GuiTex("MobilePad", left.transform);
		var right = GuiTex("RightPad", controls.transform);
		right.gameObject.AddComponent<GuiPadXY>();
		GuiTex("MobilePad", right.transform);
		GuiTex("CenterPad", controls.transform).gameObject.AddComponent<GuiPad>();
		GuiTex("BreakButton", controls.transform).gameObject.AddComponent<GuiButton>();
		GuiTex("ActionButton", controls.transform).gameObject.AddComponent<GuiButton>();

		Obj("PauseBox").AddComponent<PauseGui>().boxBg = Tex("pauseBox");
		Obj("WinLostBox").AddComponent<WinLostGui>();

		var ground = Obj("Ground", null, new Vector3(0, -1, 0));
		ground.AddComponent<BoxCollider>().size = new Vector3(4000, 2, 4000);

		var flight = new Flight { Aircraft = aircraft, Physics = physics };
		if (missionContent.TryGetValue(scene, out var content))
		{
			flight.Mission = Obj("Mission");
			content(flight);
		}
	}

	// --- cut effect --------------------------------------------------------------------------

	/// <summary>
	/// A camera, a box mesh "Target" 12 units long across its right axis, and ExplodeCUT's GO
	/// button.
	/// </summary>
	static void BuildCut()
	{
		Obj("Main Camera", null, new Vector3(0, 2, -15)).AddComponent<Camera>();
		var target = Obj("Target", null, new Vector3(0, 2, 0));
		target.AddComponent<MeshFilter>().mesh = Box(new Vector3(12, 2, 2));
		target.AddComponent<MeshRenderer>();
		var cut = Obj("Cutter").AddComponent<ExplodeCUT>();
		cut.Target = target;
		cut.DetachObject = new List<GameObject>();
	}

	/// <summary>
	/// A box mesh of the given size, four vertices a face.
	/// </summary>
	public static Mesh Box(Vector3 size)
	{
		var v = new List<Vector3>();
		var n = new List<Vector3>();
		var uv = new List<Vector2>();
		var tri = new List<int>();
		Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
		foreach (var normal in axes.Concat(axes.Select(a => -a)))
		{
			Vector3 u = Vector3.Cross(normal, Mathf.Abs(normal.y) > 0.5f ? Vector3.forward : Vector3.up), w = Vector3.Cross(normal, u);
			int first = v.Count;
			for (int i = 0; i < 4; i++)
			{
				float a = i == 0 || i == 3 ? -0.5f : 0.5f, b = i < 2 ? -0.5f : 0.5f;
				v.Add(Vector3.Scale(normal * 0.5f + u * a + w * b, size));
				n.Add(normal);
				uv.Add(new Vector2(a + 0.5f, b + 0.5f));
			}
			tri.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
		}
		return new Mesh { vertices = v.ToArray(), normals = n.ToArray(), uv = uv.ToArray(), triangles = tri.ToArray() };
	}
}

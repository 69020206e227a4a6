/*
 * Holds global program state as static members any script can read or write. It has integer codes
 * for touch phases, game steps, mission types and aircraft pieces, with enums naming some of them.
 * It also has mutable settings such as screen ratios, frame-rate flags, audio mutes, scores, ad
 * text and the mission list. Nothing here checks values or keeps fields consistent with one
 * another.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Config {

	public const int NBFREELEVEL = 16;

	/// <summary>
	/// Touch phase codes run 0 to 5, with touchUpIn and touchUpOut kept apart from plain touchUp.
	/// </summary>
	public const int touchNone		= 0,
			 						 touchDown	= 1,
			 						 touchMove	= 2,
			 						 touchUpIn  = 3,
			 						 touchUpOut	= 4,
			 						 touchUp	= 5;

	/// <summary>
	/// Step values are not in declaration order: stepFinFailed is 6.
	/// </summary>
	public const int				 stepRotation = 0,
									 stepInGame = 1,	
									 stepFin = 2,
									 stepFinFailed = 6,
									 stepPause = 3,
									 stepSlowMotion = 4,
									stepInGameButNotReady = 5,
									stepIntroCam = 7;

	/// <summary>
	/// Mission type codes run 0 to 20 here, with typeTempest = 21 declared after PieceEnum;
	/// TypeMission gives each of the 22 codes a name.
	/// </summary>
	public const 	int		 				 typeFreeFlight = 0,
											 typeWaterLand = 1,
											 typeParking = 2,
											 typeTakeOff = 3,
											 typeLanding = 4,
											 typeCheckpoint = 5,
											 typeEngineBreak = 6,
											 typePub = 7,
											 typeFollowMe = 8,
											typeLoop = 9,
											typeRoll = 10,
											typeUturn = 11,
											typeTutoPa47 = 12,
											typeSpin = 13,
											typeUpsideDown = 14,
											typeSkyWriting = 15,
											typeCarrier = 16,
											typeCanadair = 17,
											typeBalloon = 18,
											typeBirds = 19,
											typeRazmotte = 20;
	/// <summary>
	/// ExplodeAll.Explode takes these to choose the first part to break off; WheelFront and
	/// WheelRear match none of its branches, so only the detail objects fly off.
	/// </summary>
	public enum PieceEnum {WheelFront,WheelRear,AileLeft,AileRight,FuselageMain,FuselageRear};
	/// <summary>
	/// Kept apart from the list above but mapped to TypeMission.other.
	/// </summary>
	public const int	typeTempest = 21;
	public const int    typeSBNone = 0;
	public const int    typeSBCanadair = 1;

	/// <summary>
	/// Mission types under the names InitMissions uses, with the values of the type constants
	/// above.
	/// </summary>
	public enum TypeMission {freeflight = typeFreeFlight, SeaPlane = typeWaterLand, Parking = typeParking,
		TakeOff = typeTakeOff, Landing = typeLanding, Checkpoint = typeCheckpoint, ShutdownEngine = typeEngineBreak,
		Advertisement = typePub, FollowMe = typeFollowMe, Loop = typeLoop, Roll = typeRoll, Uturn = typeUturn,
		AeroLanding = typeTutoPa47, Spin = typeSpin, Upsidedown = typeUpsideDown, SkyWriting = typeSkyWriting,
		LandingCarrier = typeCarrier, FireExtinguished = typeCanadair, Exploding_balloon = typeBalloon,
		Airplane = typeBirds, Hedgehopping = typeRazmotte, other = typeTempest};
	public enum TypeSB {None = typeSBNone, Canadair = typeSBCanadair};

	public static int	constLowFps1 = 30;	
	public static int	constLowFps2 = 20;	

	/// <summary>
	/// When true, ExplodeAll logs each crash force.
	/// </summary>
	public static bool 		DEBUG = false;
	public static bool 		AMAZON = false;
	public static bool 		NOADS = false;
	public static bool 		UNLOCKLASTLEVEL = false;
	
	public static bool 		showIntro = true;
	public static bool 		isInitailzed = false;
	public static bool 		comeFromOpengl = false;
	public static int  		nbMissionJouer = 0;
	public static int  		nbMissionFail = 0;

	public static int   	SelectPage = 0;
	public static bool 		Tablette = false;
	public static bool		MiniTablette = false;
	public static bool		Mini = false;
	
	public static float 	FictifWidth = 800;
	public static float 	FictifHeight = 480;
	
	public static float 	HeightRealRatio = 480;
	public static float 	WidthRealRatio = 1;
	public static int 		Pad = 1;
	
	public static float 	WidthRatio = 1;
	public static float 	HeightRatio = 1;
	public static GUISkin 	guiskin = null;
	public static bool 		showGUI = false;
	public static int 		winNbStar = 0;
	public static float 	currentScore = 0;
	public static float 	currentScore2 = 0;
	public static float 	currentScore3 = 0;
	
	public static bool		LOW_FPS = false;
	public static bool		LOWMENU_FPS = false;
	public static bool		VERY_LOW_FPS = false;
	public static bool		forceLOWFPS = false;

	public static string			winScore = "";
	
	public static bool				leftHand = false;
	public static int				PadMode = 1;
	public static bool				CloseWhenAwake = false;
	
	public  static int				isCockpit = 0;
	/// <summary>
	/// AudioProp.Start reads initSpeed from this, so it must be set before any such object starts.
	/// </summary>
	public static OneMission 		currentMISSION = null;
	public static int 			 	nbMISSION = 0;
	public static List<OneMission> 	AllMissions = null;
	
	public static float 	AudioTime = -1f;
	public static float 	slowMotionSpeed = 0.2f;
	
	/// <summary>
	/// Starts as stepInGame; ExplodeAll.Explode sets it to stepFinFailed on every crash, whatever
	/// the force.
	/// </summary>
	public static int   	Step = stepInGame;
	
	public static int   	LastStep = stepInGame;
	public static bool		StatOnce = false;
	public static bool		hasBonus1 = false;
	public static bool		hasBonus2 = false;
	public static bool		hasBonus3 = false;
	public static bool		hasBonusAile = false;
	public static float    	screenDPI = 1;
	
	public static int    	setTexture = 0;
	public static bool		muteAll = false;
	public static bool		muteMusic = false;
	public static bool		skipIntro = false;
	public static int 		PubProvider = 0;
	public static string 	pub_line1 = "";
	public static string 	pub_line2 = "";
	public static string 	pub_line3 = "";
	public static string 	pub_url = "";
	public static Texture2D  pub_image = null;
}

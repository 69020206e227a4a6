using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static Menu Menu => Find<Menu>("Menu");
	static SimpleDiag Diag => Find<SimpleDiag>("SimpleDiag");
	static AdmobController Admob => Find<AdmobController>("Admob");
	/// <summary>
	/// Counts exact matches only, so the Admob tests can check that an ad call happened once rather
	/// than merely at least once.
	/// </summary>
	static int Logged(string line) => Debug.logged.Count(l => l == line);
	static bool Shows(string text) => Drawn(text).Length > 0;

	/// <summary>
	/// Needed where several squares share the SelectBox style, because Click always takes the first
	/// matching draw.
	/// </summary>
	static void ClickAt(GUIDraw d) => Run($"click {d.rect.x + d.rect.width / 2} {d.rect.y + d.rect.height / 2}");

	/// <summary>
	/// Loads the Menu level at once and runs at least one frame, so that GUI.drawn holds the menu's
	/// first draws before any lookup.
	/// </summary>
	static void StartMenu(int frames = 1)
	{
		Application.LoadLevelNow("Menu");
		Host.Frames(frames);
	}

	/// <summary>
	/// Stars saved for the mission at that place in the list, as WinLostGui keeps them.
	/// </summary>
	static void SaveStars(int index, int stars)
	{
		// The mission list can be empty before the menu starts, so it is built here to let the
		// stars be saved first.
		if (Config.AllMissions == null) InitMissions.setAllMissions();
		PlayerPrefs.SetInt("mission_" + Config.AllMissions[index].Id, stars);
	}

	/// <summary>
	/// The grid squares drawn: the picture ("lock" or "m<Id>") and the stars on, as "m4:2".
	/// </summary>
	static string[] Grid()
	{
		// Relies on draw order: each SelectBox draw is followed by its picture at i + 1 and then
		// three star draws, of which the lit ones are counted.
		var d = GUI.drawn;
		return Enumerable.Range(0, d.Count).Where(i => d[i].style == "SelectBox")
			.Select(i => d[i + 1].texture + ":" + d.Skip(i + 2).Take(3).Count(s => s.texture == "staron")).ToArray();
	}

	/// <summary>
	/// For example, Expected(0, "OOOOOOLLLO", "0300000032") gives square 1 as "m" +
	/// AllMissions[1].Id + ":3" and square 6 as "lock:0".
	/// </summary>
	static string[] Expected(int page, string open, string stars) =>
		Enumerable.Range(0, 10).Select(i => (open[i] == 'L' ? "lock" : "m" + Config.AllMissions[page * 10 + i].Id) + ":" + stars[i]).ToArray();

	[Fact]
	public void MissionListInBlockOrderWithoutDuplicates()
	{
		InitMissions.setAllMissions();
		var list = Config.AllMissions;
		int[] ids = list.Select(m => m.Id).ToArray();
		InitMissions.setAllMissions();

		// The same list instance after a second call shows that the list is not rebuilt.
		Assert.Same(list, Config.AllMissions);
		Assert.Equal(ids, Config.AllMissions.Select(m => m.Id));
		Assert.Equal(40, ids.Distinct().Count());
		Assert.Equal(3, ids[0]);
		Assert.Equal(1, ids[11]); // the first seaplane block is Id 19, then Id 1

		var takeOff = Config.AllMissions.Single(m => m.Scene == "TakeOff");
		Assert.Equal(3, takeOff.Type);
		Run("scene TakeOff", "frames 2");
		Assert.Contains(GUI.drawn, d => d.owner == "Write" && d.text == "Takeoff Speed : 0");
	}

	[Fact]
	public void OptionsSavedInOneRunAreInForceOnTheNextStart()
	{
		StartMenu();
		int[] ids = Config.AllMissions.Select(m => m.Id).ToArray();
		Assert.True(Menu.audio.isPlaying);
		Click("OptionBT");
		Run("frames 1");
		Click("Mute All Sounds");
		Click("Mute Music");
		Assert.True(Config.muteAll && Config.muteMusic && AudioListener.pause);
		Assert.False(Menu.audio.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("muteall"));
		Assert.Equal(1, PlayerPrefs.GetInt("mutemusic"));

		// A new engine start: a second instance's base constructor resets the engine and Config;
		// then the same data folder, at 1600x960.
		new MenuTests();
		// The new instance's constructor pointed the data path at its own fresh folder, so the
		// first run's folder is set back to read the prefs it saved.
		Application.persistentDataPath = dataPath;
		Screen.SetResolution(1600, 960);
		StartMenu();
		Assert.True(Config.muteAll && Config.muteMusic && AudioListener.pause);
		Assert.False(Menu.audio.isPlaying);
		Assert.Equal(ids, Config.AllMissions.Select(m => m.Id));
		// 1600x960 is twice 800x480 on both axes, so every ratio is 2.
		Assert.Equal(new[] { 2f, 2f, 2f, 2f }, new[] { Config.WidthRatio, Config.HeightRatio, Config.WidthRealRatio, Config.HeightRealRatio });
		Click("OptionBT");
		Run("frames 1");
		Assert.True(Drawn("Mute All Sounds").Single().value);
		Assert.True(Drawn("Mute Music").Single().value);
	}

	[Fact]
	public void GridShowsStarsAndLocksAndOpensTheDialog()
	{
		// Page 0 holds 8 stars, page 1 holds 7.
		SaveStars(1, 3); SaveStars(8, 3); SaveStars(9, 2);
		SaveStars(10, 3); SaveStars(11, 3); SaveStars(12, 1);
		StartMenu();

		// Squares 4 and 5 follow the star of 1, 9 that of 8; 6 to 8 have none in the 4 before.
		Assert.Equal(Expected(0, "OOOOOOLLLO", "0300000032"), Grid());
		// Square 6 is locked, so dialog 1 opens; square 9 is open, so dialog 2 opens with the
		// mission's first line.
		ClickAt(Drawn("SelectBox")[6]);
		Run("frames 1");
		Assert.Equal(1, Diag.getShowDialog());
		Assert.True(Shows("Mission locked"));
		ClickAt(Drawn("SelectBox")[9]);
		Run("frames 1");
		Assert.Equal(2, Diag.getShowDialog());
		Assert.True(Shows("Mission 10 : " + Config.AllMissions[9].line1));
		Click("CLOSE");
		Assert.Equal(0, Diag.getShowDialog());

		// More than 7 stars on page 0 opens page 1's first 4; 7 on page 1 leaves page 2 locked.
		Click("Selectright");
		Run("frames 25");
		// Page 0 holds 3 + 3 + 2 = 8 stars, more than 7, so page 1 opens; its squares show the 3,
		// 3 and 1 saved at indexes 10 to 12.
		Assert.Equal(Expected(1, "OOOOOOOLLL", "3310000000"), Grid());
		Click("Selectright");
		Run("frames 25");
		// Page 1 holds 3 + 3 + 1 = 7 stars, not more than 7, so every square on page 2 stays
		// locked.
		Assert.Equal(Expected(2, "LLLLLLLLLL", "0000000000"), Grid());
	}

	[Fact]
	public void PlayShowsTheLoadingBoxAndGoStartsTheMission()
	{
		SaveStars(1, 2);
		StartMenu();
		ClickAt(Drawn("SelectBox")[1]);
		Run("frames 1");
		Click("PLAY");
		Run("frames 30");

		Assert.Same(Config.AllMissions[1], Config.currentMISSION);
		Assert.True(Shows("Takeoff") && Shows(": Takeoff Speed = 19 kts") && Shows(": Takeoff Speed <= 22 kts"));
		Assert.True(Shows("Minimum speed to take off is 19 kts") && Shows("Push the Pitch control") && Shows("Good luck"));
		// Two of the mission's three stars won, then the rows of 3, 2 and 1 stars.
		Assert.Equal(8, Drawn("staron").Length);
		// The mission has 3 − 2 = 1 star off; the rows of 3, 2 and 1 stars have none off.
		Assert.Single(Drawn("staroff"));
		Assert.True(Admob.BannerShown);
		Assert.Empty(Drawn("GoBT"));
		Assert.Equal("Menu", Application.loadedLevelName);

		// GO is drawn only after these further frames, and pressing it hides the banner as the
		// mission loads.
		Run("frames 190");
		Click("GoBT");
		Run("frames 2");
		Assert.Equal("TakeOff", Application.loadedLevelName);
		Assert.False(Admob.BannerShown);
		Assert.NotNull(GameObject.Find("Aircraft"));

		// Without ads there is no GO: the mission starts once loaded.
		Config.NOADS = true;
		StartMenu();
		ClickAt(Drawn("SelectBox")[1]);
		Run("frames 1");
		Click("PLAY");
		Run("frames 30");
		Assert.Equal("TakeOff", Application.loadedLevelName);
	}

	[Fact]
	public void BackToTheMenuFromLoadingPauseAndResultWithAnInterstitialEverySecondTime()
	{
		StartMenu();
		// Kept so that the end of the test can check that the same Admob instance outlives three
		// returns to the menu.
		var admob = Admob;

		// Escape while loading.
		ClickAt(Drawn("SelectBox")[0]);
		Run("frames 1");
		Click("PLAY");
		Run("frames 30", "key Escape", "frames 60");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(admob.BannerShown);
		Assert.Equal(1, Logged("Admob: showInterstitial"));

		// The pause box's menu button.
		Run("scene TakeOff", "frames 1");
		Click("PauseBT");
		Run("frames 1");
		Click("MenuBT");
		Run("frames 60");
		Assert.Equal("Menu", Application.loadedLevelName);
		// The second return shows no interstitial, and the third brings the count to 2: one on the
		// first and one on the third.
		Assert.Equal(1, Logged("Admob: showInterstitial"));

		// The result box's menu button.
		Run("scene TakeOff", "frames 1");
		Find<WinLostGui>("WinLostBox").ShowResultBox(true, 3, "19");
		Run("frames 1");
		Click("MenuBT");
		Run("frames 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(2, Logged("Admob: showInterstitial"));
		Assert.Equal(3, Config.nbMissionJouer);
		Assert.Same(admob, Admob);
		Assert.Equal(40, Config.AllMissions.Count);
		Assert.Equal(10, Drawn("SelectBox").Length);

		// Each pause and resume is passed to Admob exactly once.
		Run("pause");
		Assert.True(admob.Paused);
		Run("resume");
		Assert.False(admob.Paused);
		Assert.Equal(1, Logged("Admob: pauseAd"));
		Assert.Equal(1, Logged("Admob: resumeAd"));
	}

	[Fact]
	public void AircraftPagesByButtonsAndSwipes()
	{
		StartMenu(60);
		bool[] Shown() => Menu.myAircrafts.Select(a => a.gameObject.activeSelf).ToArray();
		Assert.Equal(new[] { true, false, false, false }, Shown());

		// Paging is clamped: left at page 0 stays at 0, and right at page 3 stays at 3.
		Click("Selectleft");
		Assert.Equal(0, Config.SelectPage);
		Click("Selectright");
		Assert.Equal(1, Config.SelectPage);
		Assert.Equal(new[] { false, true, false, false }, Shown());
		// A drag from x 700 to x 300 moves one page forward. A touch swipe on Android does the
		// same, and a swipe the other way goes back and is saved under "selectpage".
		Run("drag 700 100 300 100");
		Assert.Equal(2, Config.SelectPage);

		Run("platform Android", "touch 1 Began 700 400", "touch 1 Moved 500 400", "touch 1 Ended 300 400");
		Assert.Equal(3, Config.SelectPage);
		Assert.Equal(new[] { false, false, false, true }, Shown());
		Assert.False(Shows("VERY HARD !"));
		// The aircraft's texts appear only after these frames, and they leave again after a page
		// change.
		Run("frames 40");
		Assert.True(Shows("4 CHANNEL AIRPLANE") && Shows("VERY HARD !"));
		Click("Selectright");
		Assert.Equal(3, Config.SelectPage);

		Run("touch 2 Began 300 400", "touch 2 Ended 700 400");
		Assert.Equal(2, Config.SelectPage);
		Assert.Equal(2, PlayerPrefs.GetInt("selectpage"));
		Run("frames 40");
		Assert.False(Shows("VERY HARD !"));
	}

	[Fact]
	public void EscapeAndTheQuitDialog()
	{
		// 6 stars: no RATE.
		SaveStars(0, 3); SaveStars(1, 3);
		StartMenu();
		Click("OptionBT");
		Run("key Escape");
		Assert.True(Shows("OptionBT"));
		Click("CreditBT");
		Run("key Escape");
		Assert.True(Shows("OptionBT"));

		// Escape on the main screen opens the quit box. With 6 stars saved RATE is hidden; once a
		// third mission brings the total to 7, RATE is shown.
		Run("key Escape");
		Assert.True(Shows("Do you want to QUIT ?"));
		Assert.False(Shows("RATE"));
		Click("NO");
		Run("frames 1");
		Assert.True(Shows("OptionBT"));
		Assert.False(Application.quitRequested);

		SaveStars(2, 1);
		StartMenu();
		Run("key Escape");
		// RATE stores already_rate and opens the store page, and YES then asks the application to
		// quit.
		Click("RATE");
		Assert.Equal(1, PlayerPrefs.GetInt("already_rate"));
		Assert.Contains("market://details?id=com.example.rcairplane", Application.openedURLs);
		Click("YES");
		Assert.True(Application.quitRequested);
	}
}

/*
 * Runs the title screen as a state machine on stepDraw. Update handles the back key, timers and
 * swipes, OnGUI draws and reacts to the screen that state names, and selectActiveMenu switches the
 * matching scene objects and background. The mission carousel has up to four pages of ten; saved
 * stars are read once into tabStar and tabStarPage, and ShowSelectScreen uses them to decide which
 * tiles are unlocked. launchMission and then launchMission2 start an asynchronous scene load with
 * activation held back, the loading screen waits for it, and the GO button releases it. Settings,
 * stars, the chosen page and promo data live in PlayerPrefs and the static Config; InitGame fills
 * Config once per process, and a stats request on the first menu of a session returns the promo
 * text and image that LoadPubIcon stores.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Start finds scene objects by name: Background0, Background1, Retourbt, SimpleDiag, Menu1,
/// Option, Loading, Credit and ClicButton. The menu music is played from an AudioSource on this
/// same object.
/// </summary>
public class Menu : MonoBehaviour
{
    private GameObject Menu1;
    private GameObject Option;
    private GameObject Loading;
    private GameObject Credit;
    /// <summary>
    /// One entry per carousel page. ChooseAircraft shows the entry whose index equals
    /// Config.SelectPage and hides all the others.
    /// </summary>
    public AircraftChange[] myAircrafts;
    public GameObject Decors;
    private AdmobController admobController;
    /// <summary>
    /// Screen state read by Update and OnGUI: 0 main menu, -1 quit dialog, 2 loading, 3 ready to
    /// start, 4 options, 5 credits, 6 wait after an interstitial, 10 promo panel, 999 scene
    /// released. OnGUI has no branch for other values such as 1, so it draws nothing then.
    /// </summary>
    private int stepDraw;
    private GUITexture guiBackgroundMenu;
    private GUITexture guiBackgroundSelect;
    /// <summary>
    /// Seconds spent in state 2 or state 6. It is set back to 0 whenever either state ends or the
    /// menu resets.
    /// </summary>
    private float wait2Sec;
    /// <summary>
    /// Pending mission scene load, shared as a static. launchMission2 sets it with activation held;
    /// the GO button, the back button or Escape release activation and then clear it.
    /// </summary>
    public static AsyncOperation loadingLevel;
    private AudioSource audioClic;
    /// <summary>
    /// Screen margins scaled once in Start; they place the back buttons in the options, credits and
    /// loading screens.
    /// </summary>
    private float padY_14;
    private float padX_10;
    /// <summary>
    /// True when the quit dialog should offer the RATE button; computed only in setRateAndTabStar.
    /// </summary>
    private bool showRate;
    private RetourButton myRetourBT;
    private SimpleDiag mySimpleDiag;
    /// <summary>
    /// Set on entering loading. OnGUI consumes it on its first pass in state 2 or 3, so showAdmob
    /// is called once even though OnGUI runs several times per frame.
    /// </summary>
    private bool showAdmobNow;
    private Texture2D starOn;
    private Texture2D starOff;
    public Texture2D PancarteHeli;
    public Texture2D selectTxt;
    public Texture2D point1Txt;
    public Texture2D point2Txt;
    public Texture2D attentionTxt;
    public AudioSource AudioSelectTrans;
    public Texture2D barreTxt;
    public Texture2D fondTxt;
    public Texture2D traitGrisTxt;
    /// <summary>
    /// Copied from the ad controller in DrawAdmob. On the loading screen it chooses between a
    /// mission title only and the full drawLoadingBox.
    /// </summary>
    private bool isAdMini = false;
    /// <summary>
    /// Saved star count (0 to 3 as drawn) for each mission, in the order of Config.AllMissions.
    /// </summary>
    private int[] tabStar;
    /// <summary>
    /// Star totals for each page of ten missions. ShowSelectScreen uses them to unlock the first
    /// tiles of the next page.
    /// </summary>
    private int[] tabStarPage;
    /// <summary>
    /// Seconds left before swipes are read again. It is set to 1 each time the main menu is shown.
    /// </summary>
    private float countTransWait = 1f;
    /// <summary>
    /// Index of the selected carousel tile, or -1 for none. It stops the dialog from reopening on
    /// every GUI pass.
    /// </summary>
    private int toggleSelectNb = -1;
    public GameObject IASi6;
    /// <summary>
    /// Carousel rectangle, fixed in Start from the screen size and the ad panel width.
    /// </summary>
    private float selectPageWidth;
    private float selectPageHeight;
    private float selectPageInitX;
    private float selectPageInitY;
    /// <summary>
    /// Width in pixels of the ad panel on the left. The carousel starts right after it.
    /// </summary>
    private float AdSizeI6;
    /// <summary>
    /// Seconds left in the page slide started by ChooseAircraft. While it is above 0, the tiles are
    /// not drawn.
    /// </summary>
    private float isTrans = 0f;
    /// <summary>
    /// Finger that started the current swipe on Android. Set to -1 once that swipe has been judged.
    /// </summary>
    private int lastFingerId;
    /// <summary>
    /// X position where the current swipe or mouse press began.
    /// </summary>
    private float firstInputX;
    /// <summary>
    /// Page change requested by a swipe: -1, 0 or 1. OnGUI applies it in state 0 through
    /// ChooseAircraft, like the arrow buttons, and then resets it.
    /// </summary>
    private int havetochangeaircraft = 0;
    /// <summary>
    /// True while the page 3 warning should be drawn. OnGUI clears it when page 3 is not showing.
    /// </summary>
    private bool showAttTxt = false;



    /// <summary>
    /// Config keeps its static values across scene loads, so InitGame runs only the first time the
    /// menu loads in a process. Returning from a mission skips it.
    /// </summary>
    void Awake()
    {
        if (!Config.isInitailzed)
        {
            InitGame();
        }
    }

    /// <summary>
    /// The game's start-up, once: the mission list, the screen ratios and what the menu saved in
    /// an earlier run.
    /// </summary>
    private void InitGame()
    {
        Config.isInitailzed = true;
        // The mission list must exist before Start, because setRateAndTabStar and the carousel
        // index Config.AllMissions.
        InitMissions.setAllMissions();

        // These ratios scale every design-size value in OnGUI, from the FictifWidth by
        // FictifHeight layout to the real screen.
        Config.WidthRatio = Screen.width / Config.FictifWidth;
        Config.HeightRatio = Screen.height / Config.FictifHeight;
        Config.WidthRealRatio = Config.WidthRatio;
        Config.HeightRealRatio = Config.HeightRatio;

        // Saved switches use 1 for on. A missing key reads as 0, so sound and music start unmuted.
        Config.muteAll = PlayerPrefs.GetInt("muteall", 0) == 1;
        Config.muteMusic = PlayerPrefs.GetInt("mutemusic", 0) == 1;
        if (Config.muteAll)
        {
            AudioListener.pause = true;
        }
        // Restores the carousel page that ChooseAircraft saved.
        Config.SelectPage = PlayerPrefs.GetInt("selectpage", 0);
        // Promo provider and text are filled from the values LoadPubIcon saved in an earlier run;
        // they stay empty until a stats response arrives.
        Config.PubProvider = PlayerPrefs.GetInt("pubprovider", 0);
        Config.pub_line1 = PlayerPrefs.GetString("pub_line1", string.Empty);
        Config.pub_line2 = PlayerPrefs.GetString("pub_line2", string.Empty);
        Config.pub_line3 = PlayerPrefs.GetString("pub_line3", string.Empty);
        Config.pub_url = PlayerPrefs.GetString("pub_url", string.Empty);

        // A nonzero promo version whose image is cached on disk loads that PNG. Any other case
        // uses the bundled icon, so both branches leave pub_image set.
        int pubVersion = PlayerPrefs.GetInt("pub_version", 0);
        if (pubVersion != 0 && Utils.CheckFileOnDisk(pubVersion))
        {
            Config.pub_image = new Texture2D(1, 1);
            Config.pub_image.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/airdroid_" + pubVersion.ToString() + ".png"));
        }
        else
        {
            Config.pub_image = (Texture2D)Resources.Load("img/pubicon");
        }
    }

    void Start()
    {
        guiBackgroundMenu = (GUITexture)GameObject.Find("Background0").GetComponent(typeof(GUITexture));
        // The menu background covers the whole screen in GUI pixels.
        guiBackgroundMenu.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
        guiBackgroundSelect = (GUITexture)GameObject.Find("Background1").GetComponent(typeof(GUITexture));
        // The second background starts at the right edge with a negative width, covering the full
        // screen measured back towards the left.
        guiBackgroundSelect.pixelInset = new Rect(Screen.width, 0f, -Screen.width, Screen.height);
        myRetourBT = (RetourButton)GameObject.Find("Retourbt").GetComponent(typeof(RetourButton));
        mySimpleDiag = (SimpleDiag)GameObject.Find("SimpleDiag").GetComponent(typeof(SimpleDiag));
        // Stays null unless DrawAdmob runs. hideAdmob, showAdmob, LoadAndDisplayInt,
        // ReloadIntAdmob and OnApplicationPause all check for null, so with NOADS their ad calls
        // do nothing.
        admobController = null;
        Menu1 = GameObject.Find("Menu1");
        Option = GameObject.Find("Option");
        Loading = GameObject.Find("Loading");
        Credit = GameObject.Find("Credit");

        starOn = (Texture2D)Resources.Load("img/staron");
        starOff = (Texture2D)Resources.Load("img/staroff");

        // The ad panel is created each time the menu starts. Its width also fixes the carousel's
        // left edge below.
        IASi6 = GameObject.Instantiate(Resources.Load("IASAdvert")) as GameObject;
        IASi6.name = "IASAdvert";

        GUITexture guiAdImg = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
        // 175 design units wide and 1.6 times as tall. With a WidthRatio of 2 this gives 350 by
        // 560 pixels.
        AdSizeI6 = 175f * Config.WidthRatio;
        float AdSizeHeight = AdSizeI6 * 1.6f;
        guiAdImg.pixelInset = new Rect(0f, 0f, AdSizeI6, AdSizeHeight);

        // Must run before the first OnGUI, which indexes tabStar and tabStarPage.
        this.setRateAndTabStar();

        // Reset relies on mySimpleDiag, the menu panels and IASi6, which are all obtained above.
        this.Reset();
        if (!Config.muteAll)
        {
            AudioListener.pause = false;
        }
        audioClic = GameObject.Find("ClicButton").audio;

        // Shows the saved page without sound or slide. A sens of 0 leaves the page number
        // unchanged.
        this.ChooseAircraft(0, true);

        padY_14 = 14f * Config.HeightRealRatio;
        padX_10 = 10f * Config.WidthRatio;

        if (!Config.NOADS)
        {
            DrawAdmob();
        }

        ////// CAROUSEL

        selectPageWidth = Mathf.RoundToInt(Screen.width - AdSizeI6 - 0);
        // The carousel fills a bottom strip to the right of the ad panel. On a 1280 by 720 screen
        // with ratios of 1, x is 175, width 1105, height 162.5 and top 557.5.
        selectPageHeight = 162.5f * Config.HeightRealRatio;
        selectPageInitX = AdSizeI6 + 0;
        selectPageInitY = Screen.height - selectPageHeight - 0;


        // Config.StatOnce limits the stats call and the forced interstitial to once per process,
        // not once per return to the menu.
        if (!Config.StatOnce)
        {
            Config.StatOnce = true;
            SendStat();
            // Asks for a forced interstitial 5 s later. It only shows if the controller reports
            // one loaded by then.
            Invoke("ShowFirstInt", 5f);
        }

    }

    void ShowFirstInt()
    {
        LoadAndDisplayInt(true);
    }

    void Update()
    {
        // Both platform branches handle Escape the same way. From the main menu it opens the quit
        // dialog, during loading it abandons the mission and reloads the menu scene, and from any
        // other screen it returns to the main menu.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (stepDraw == 0)
                {
                    audioClic.Play();
                    stepDraw = -1;
                    selectActiveMenu("Quit");
                }
                else
                {
                    if (stepDraw == 2 || stepDraw == 3)
                    {
                        // The held scene activation is released before the menu scene is loaded
                        // again. loadingLevel is then cleared.
                        loadingLevel.allowSceneActivation = true;
                        loadingLevel = null;
                        hideAdmob();
                        Application.LoadLevel("Menu");
                    }
                    else
                    {
                        this.Reset();
                        audioClic.Play();
                    }
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (stepDraw == 0)
                {
                    audioClic.Play();
                    stepDraw = -1;
                    selectActiveMenu("Quit");
                }
                else
                {
                    if (stepDraw == 2 || stepDraw == 3)
                    {
                        loadingLevel.allowSceneActivation = true;
                        loadingLevel = null;
                        hideAdmob();
                        Application.LoadLevel("Menu");
                    }
                    else
                    {
                        this.Reset();
                        audioClic.Play();
                    }
                }
            }
        }

        // Loading ends only when two things hold: 3.8 s have passed (this wait is skipped with
        // NOADS), and progress is past 0.8. While activation is held, Unity stops progress at 0.9,
        // so this means the scene is loaded and waiting.
        if (stepDraw == 2)
        {
            wait2Sec += Time.deltaTime;
            if (wait2Sec > 3.8f || Config.NOADS)
            {
                if (loadingLevel != null && loadingLevel.progress > 0.8f)
                {
                    stepDraw = 3;
                    wait2Sec = 0;
                }
            }
        }
        else if (stepDraw == 6) //temps d'attente interstitial
        {
            // After one second the state moves on to 1.
            wait2Sec += Time.deltaTime;
            if (wait2Sec > 1f)
            {
                stepDraw = 1;
                wait2Sec = 0;
            }
        }
        else if (stepDraw == 0)
        {
            // Counts the carousel slide down to 0, clamping so it never goes negative.
            if (isTrans > 0f)
            {
                isTrans -= Time.deltaTime;
                if (isTrans < 0f)
                {
                    isTrans = 0f;
                }
            }

            // Swipes are read only once countTransWait is 0. The frame that reaches 0 still skips
            // input, and reading starts on the next frame.
            if (countTransWait > 0)
            {
                countTransWait -= Time.deltaTime;
                if (countTransWait <= 0)
                {
                    countTransWait = 0;
                }
            }
            else
            {
                TestTouch();
            }
        }
    }

    /// <summary>
    /// Turns a horizontal drag into a page request. A release more than a tenth of the screen width
    /// to the right of the press gives -1 (previous page); to the left gives 1. On a 1280-wide
    /// screen the threshold is 128 px, so a press at 500 and release at 650 gives -1, while a
    /// release at 600 changes nothing.
    /// </summary>
    private void TestTouch()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);

                // Input positions count y from the bottom, so only presses in the upper half of
                // the screen start a swipe. The finger is remembered, and the loop moves on to the
                // next touch.
                if (t.phase == TouchPhase.Began && t.position.y > (Screen.height * 0.5f))
                {
                    lastFingerId = t.fingerId;
                    firstInputX = t.position.x;
                    continue;
                }

                // Only the remembered finger, still in the upper half, is judged. Stationary and
                // Moved phases keep waiting, so the decision comes at Ended or Canceled.
                if (lastFingerId == t.fingerId && t.position.y > (Screen.height * 0.5f))
                {
                    if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
                    {
                        continue;
                    }

                    if (Mathf.Abs(t.position.x - firstInputX) > (Screen.width * 0.1f))
                    {
                        if (t.position.x > firstInputX)
                        {
                            this.havetochangeaircraft = -1;
                        }
                        else
                        {
                            this.havetochangeaircraft = 1;
                        }
                    }
                    // Forgets the finger after one decision, so the same swipe is not read again.
                    this.lastFingerId = -1;
                }
            }
        }
        else
        {
            // The mouse path keeps no finger id. Any press and release in the upper half are
            // paired through firstInputX.
            if (Input.GetMouseButtonDown(0) && Input.mousePosition.y > (Screen.height * 0.5f))
            {
                firstInputX = Input.mousePosition.x;
            }
            else if (Input.GetMouseButtonUp(0) && Input.mousePosition.y > (Screen.height * 0.5f))
            {
                if (Mathf.Abs(Input.mousePosition.x - firstInputX) > (Screen.width * 0.1f))
                {
                    if (Input.mousePosition.x > firstInputX)
                    {
                        this.havetochangeaircraft = -1;
                    }
                    else
                    {
                        this.havetochangeaircraft = 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads each mission's saved stars (key mission_ plus its Id) into tabStar by list position,
    /// and sums them per group of ten into tabStarPage. A page total is written only when index i
    /// closes a group of ten. With 25 missions, pages 0 and 1 get totals and page 2 keeps 0.
    /// </summary>
    private void setRateAndTabStar()
    {
        tabStar = new int[Config.AllMissions.Count];
        // Four slots, matching the page range 0 to 3 that ChooseAircraft enforces.
        tabStarPage = new int[4];  // for each page

        int starTotal = 0;
        int starAllTotalPage = 0;
        int nbpage = 0;
        for (int i = 0; i < Config.AllMissions.Count; i++)
        {
            int star = PlayerPrefs.GetInt("mission_" + Config.AllMissions[i].Id.ToString(), 0);
            tabStar[i] = star;
            starTotal += star;
            starAllTotalPage += star;
            if (i % 10 == 9)
            {
                tabStarPage[nbpage] = starAllTotalPage;
                nbpage++;
                starAllTotalPage = 0;
            }
        }

        showRate = false;
        int alreadyRate = PlayerPrefs.GetInt("already_rate", 0);
        // The RATE button appears once the player holds more than 6 stars in total and
        // already_rate is unset. For example, 7 stars with no already_rate key turns it on.
        if (alreadyRate == 0 && starTotal > 6)
        {
            showRate = true;
        }
    }

    /// <summary>
    /// Resumes the menu music at the position the loading screen saved in Config.AudioTime, unless
    /// music is muted.
    /// </summary>
    void OnEnable()
    {
        audio.time = Config.AudioTime;
        if (!audio.isPlaying && !Config.muteMusic)
        {
            audio.Play();
        }
    }

    void OnApplicationFocus()
    {
        // Coming back to the app during the interstitial wait ends it at once, the same way the
        // one-second timer in Update does.
        if (stepDraw == 6)
        {
            stepDraw = 1;
            wait2Sec = 0;
        }
    }

    /// <summary>
    /// Starts mission idMission, a zero-based index into Config.AllMissions. An index at or past
    /// the end only plays the click and returns. The screen change itself waits 0.4 s for
    /// launchMission2.
    /// </summary>
    public void launchMission(int idMission)
    {
        audioClic.Play();
        if (idMission >= Config.AllMissions.Count)
        {
            if (Config.DEBUG)
            {
                Utils.Log("Erreur, mission non trouvée");
            }
            return;
        }
        Config.currentMISSION = Config.AllMissions[idMission];
        // nbMISSION is the 1-based number shown to the player, so index 0 becomes Mission 1.
        Config.nbMISSION = idMission + 1;
        Config.showIntro = true;

        GoogleAnalytics.Instance.LogScreen("Mission " + Config.nbMISSION);

        Invoke("launchMission2", 0.4f);
    }

    /// <summary>
    /// Hides the menu, starts the scene load with activation held so it cannot switch scenes on its
    /// own, and enters state 2, where Update waits and OnGUI draws the briefing.
    /// </summary>
    public void launchMission2()
    {
        IASi6.SetActive(false);
        mySimpleDiag.showDialog(0);
        myRetourBT.showButton = false;
        selectActiveMenu("Loading");
        loadingLevel = Application.LoadLevelAsync(Config.currentMISSION.Scene);
        // Must follow LoadLevelAsync directly. Until activation is allowed, the mission scene
        // stays loaded but inactive.
        loadingLevel.allowSceneActivation = false;
        showAdmobNow = true;
        stepDraw = 2;
    }

    private void showAdmobLaunch()
    {
        showAdmobNow = true;
    }

    /// <summary>
    /// Returns to the main menu state and clears loading flags, the timer and any open dialog.
    /// </summary>
    private void Reset()
    {
        stepDraw = 0;
        selectActiveMenu("Menu");
        Config.comeFromOpengl = false;
        showAdmobNow = false;
        wait2Sec = 0;
        mySimpleDiag.showDialog(0);
    }

    /// <summary>
    /// Activates the panel matching strMenu and deactivates the others. Menu1, the ad panel and
    /// Decors show only for Menu. The background is 0 for Menu, Quit, PubHeli and Option, 1 for
    /// Loading, and none for Credit. A name not listed hides every panel and leaves the background
    /// as it was.
    /// </summary>
    private void selectActiveMenu(string strMenu)
    {
        if (strMenu.Equals("Menu"))
        {
            // Every return to the menu restarts the one-second swipe delay.
            countTransWait = 1f;
            Menu1.SetActive(true);
            selectActiveBg(0);
            IASi6.SetActive(true);
            ShowDecors(true);
        }
        else
        {
            Menu1.SetActive(false);
            IASi6.SetActive(false);
            ShowDecors(false);
        }
        if (strMenu.Equals("Quit"))
        {
            selectActiveBg(0);
        }
        if (strMenu.Equals("PubHeli"))
        {
            selectActiveBg(0);
        }
        if (strMenu.Equals("Option"))
        {
            Option.SetActive(true);
            selectActiveBg(0);
        }
        else
        {
            Option.SetActive(false);
        }
        if (strMenu.Equals("Credit"))
        {
            Credit.SetActive(true);
            selectActiveBg(2);
        }
        else
        {
            Credit.SetActive(false);
        }
        if (strMenu.Equals("Loading"))
        {
            Loading.SetActive(true);
            selectActiveBg(1);
        }
        else
        {
            Loading.SetActive(false);
        }
    }

    /// <summary>
    /// 0 shows the menu background, 1 shows the second background, and any other value hides both.
    /// </summary>
    private void selectActiveBg(int num)
    {
        if (num == 0)
        {
            guiBackgroundMenu.enabled = true;
            guiBackgroundSelect.enabled = false;
        }
        else if (num == 1)
        {
            guiBackgroundMenu.enabled = false;
            guiBackgroundSelect.enabled = true;
        }
        else
        {
            guiBackgroundMenu.enabled = false;
            guiBackgroundSelect.enabled = false;
        }
    }

    private void showAttTxtfct()
    {
        showAttTxt = true;
    }

    /// <summary>
    /// sens is -1 for the previous page, 1 for the next and 0 to redraw the current one. first is
    /// true only when called from Start, and it suppresses the sound and the 0.4 s slide.
    /// </summary>
    private void ChooseAircraft(int sens, bool first)
    {
        if (sens == -1)
        {
            // At either end the page is clamped and the method returns before any sound, save or
            // display change. From page 0, sens -1 gives -1, which resets to 0 and stops.
            Config.SelectPage -= 1;
            if (Config.SelectPage < 0)
            {
                Config.SelectPage = 0;
                return;
            }
        }
        else if (sens == 1)
        {
            Config.SelectPage += 1;
            if (Config.SelectPage > 3)
            {
                Config.SelectPage = 3;
                return;
            }
        }

        // Any selected tile and open dialog are cleared, because the grid will now show another
        // page.
        toggleSelectNb = -1;
        if (mySimpleDiag.getShowDialog() != 0)
        {
            retourSimpleDiag();
        }

        // Page 3 gets the warning text. When reached by sliding, the text appears 0.7 s later
        // through showAttTxtfct.
        if (Config.SelectPage == 3)
        {
            if (first)
            {
                showAttTxt = true;
            }
            else
            {
                Invoke("showAttTxtfct", 0.7f);
            }
        }
        else
        {
            showAttTxt = false;
        }

        // Saves the page, so InitGame restores it on the next run.
        PlayerPrefs.SetInt("selectpage", Config.SelectPage);

        if (!first)
        {
            // Starts the slide during which ShowSelectScreen draws only the backdrop.
            isTrans = 0.4f;
            AudioSelectTrans.Play();
        }

        // Each entry is given the opposite of sens as its direction. Moving to the next page
        // passes 1, so the entries receive -1.
        for (int i = 0; i < myAircrafts.Length; i++)
        {
            if (i == Config.SelectPage)
            {
                myAircrafts[i].ShowIt(-sens);
            }
            else
            {
                myAircrafts[i].HideIt(-sens);
            }
        }
    }

    /// <summary>
    /// Showing or hiding the decor also drops the tile selection and closes any open dialog.
    /// </summary>
    private void ShowDecors(bool show)
    {
        toggleSelectNb = -1;
        Decors.SetActive(show);
        if (mySimpleDiag.getShowDialog() != 0)
        {
            retourSimpleDiag();
        }
    }

    /// <summary>
    /// Public return to the main menu, with the click sound.
    /// </summary>
    public void retourBT()
    {
        stepDraw = 0;
        selectActiveMenu("Menu");
        audioClic.Play();
    }

    public void retourSimpleDiag()
    {
        mySimpleDiag.showDialog(0);
    }

    private void hideAdmob()
    {

        if (admobController != null)
        {
            admobController.hideAd();
        }
    }

    private void showAdmob()
    {
        if (admobController != null)
        {
            admobController.showAd();
        }
    }

    /// <summary>
    /// An existing object named Admob is reused, and may show an interstitial at once through
    /// LoadAndDisplayInt. Otherwise a new one is created, initialised and asked to load, without
    /// showing anything. In both cases isAdMini is then read from the controller.
    /// </summary>
    private void DrawAdmob()
    {
        if (GameObject.Find("Admob"))
        {
            admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));
            LoadAndDisplayInt(false);
        }
        else
        {
            GameObject admob = GameObject.Instantiate(Resources.Load("Admob")) as GameObject;
            admob.name = "Admob";
            admobController = (AdmobController)admob.GetComponent(typeof(AdmobController));
            admobController.initInterstitial();
            admobController.loadInterstitial();
        }
        isAdMini = admobController.isAdMini();
    }

    /// <summary>
    /// Shows an interstitial on every other non-forced call, counted in Config.nbMissionJouer.
    /// Starting at 0 with an ad loaded: the first call shows it and moves to 1, the next only moves
    /// to 2, and the next shows again. If nothing is loaded on an even count, it only requests a
    /// load and the count stays even, so the next call tries again. force skips the parity test and
    /// never counts a non-shown call.
    /// </summary>
    private void LoadAndDisplayInt(bool force)
    {
        if (admobController != null)
        {
            if (force || (Config.nbMissionJouer % 2) == 0)
            {
                if (admobController.isInterstitielLoaded())
                {
                    Config.nbMissionJouer++;
                    admobController.showInterstitial();
                    // Requests the next interstitial one second after showing this one.
                    Invoke("ReloadIntAdmob", 1f);
                }
                else
                {
                    admobController.loadInterstitial();
                }
            }
            else
            {
                if (!admobController.isInterstitielLoaded())
                {
                    admobController.loadInterstitial();
                }
                if (!force)
                {
                    Config.nbMissionJouer++;
                }
            }
        }
    }

    private void ReloadIntAdmob()
    {
        if (admobController != null)
        {
            admobController.loadInterstitial();
        }
    }

    /// <summary>
    /// The first call ever, marked by the firstlaunch key, reports a new install; later sessions
    /// report a visit. Both responses go through WaitForGetRequest to LoadPubIcon.
    /// </summary>
    private void SendStat()
    {
        int FirstLaunch = PlayerPrefs.GetInt("firstlaunch", 0);

        if (FirstLaunch == 0)
        {
            PlayerPrefs.SetInt("firstlaunch", 1);

            string newVersionUrl = "http://www.stats.example/heli/version.php?do=new&type=airdroidi6";
            WWW www = new WWW(newVersionUrl);
            StartCoroutine(WaitForGetRequest(www, 0));
        }
        else
        {
            string newVersionUrl = "http://www.stats.example/heli/version.php?do=visit&type=airdroidi6";
            WWW www = new WWW(newVersionUrl);
            StartCoroutine(WaitForGetRequest(www, 1));
        }
    }

    private IEnumerator WaitForGetRequest(WWW www, int type)
    {
        // Waits for the request to finish. Only a response without an error reaches LoadPubIcon;
        // type only picks the debug message.
        yield return www;
        if (www.error == null)
        {
            if (Config.DEBUG)
            {
                if (type == 0)
                {
                    Debug.Log("Stat Ok : FirstLaunch");
                }
                if (type == 1)
                {
                    Debug.Log("Stat Ok : ReLaunch");
                }
            }
            this.LoadPubIcon(www.text);
        }
        else
        {
            if (Config.DEBUG)
            {
                Debug.Log("Stat Error : " + www.error);
            }
        }
    }

    /// <summary>
    /// Expects exactly seven lines separated by newlines: provider, promo version, three text
    /// lines, target link and image link. An empty body or any other line count changes nothing.
    /// </summary>
    private void LoadPubIcon(string response)
    {
        if (response.Length > 0)
        {
            string[] tabResponse = response.Split('\n');
            if (tabResponse.Length == 7)
            {
                int newPubVersion = int.Parse(tabResponse[1]);
                int newPubProvider = int.Parse(tabResponse[0]);
                // A changed provider is stored at once, whether or not the version also changed.
                if (newPubProvider != Config.PubProvider)
                {
                    Config.PubProvider = newPubProvider;
                    PlayerPrefs.SetInt("pubprovider", newPubProvider);
                    PlayerPrefs.Save();
                }

                // A new version stores all the text fields in PlayerPrefs and Config and starts
                // the image download. The same nonzero version downloads again only when its
                // cached file is missing.
                if (PlayerPrefs.GetInt("pub_version", 0) != newPubVersion)
                {
                    if (Config.DEBUG)
                    {
                        Debug.Log("Pub New Version");
                    }
                    // new version
                    PlayerPrefs.SetInt("pub_version", newPubVersion);
                    PlayerPrefs.SetString("pub_line1", tabResponse[2]);
                    Config.pub_line1 = tabResponse[2];
                    PlayerPrefs.SetString("pub_line2", tabResponse[3]);
                    Config.pub_line2 = tabResponse[3];
                    PlayerPrefs.SetString("pub_line3", tabResponse[4]);
                    Config.pub_line3 = tabResponse[4];
                    PlayerPrefs.SetString("pub_url", tabResponse[5]);
                    Config.pub_url = tabResponse[5];
                    this.DownloadImage(tabResponse[6], newPubVersion);
                    PlayerPrefs.Save();
                }
                else
                {
                    if (newPubVersion != 0)
                    {
                        bool fileExist = Utils.CheckFileOnDisk(newPubVersion);
                        if (!fileExist)
                        {
                            this.DownloadImage(tabResponse[6], newPubVersion);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The download runs as a coroutine on this object, so it continues only while the menu exists.
    /// </summary>
    private void DownloadImage(string url, int versionname)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForGetRequestImage(www, versionname));
    }

    private IEnumerator WaitForGetRequestImage(WWW www, int versionname)
    {
        yield return www;
        // A successful download is saved as airdroid_ plus the version plus .png in
        // persistentDataPath, the file InitGame and LoadPubIcon look for. A failure falls back to
        // the bundled icon.
        if (www.error == null)
        {
            Texture2D image = www.texture;
            File.WriteAllBytes(Application.persistentDataPath + "/airdroid_" + versionname.ToString() + ".png", image.EncodeToPNG());
            Config.pub_image = image;
        }
        else
        {
            Config.pub_image = (Texture2D)Resources.Load("img/pubicon");
        }
    }

    /// <summary>
    /// Resuming reapplies the saved mute-all setting to the listener. Pause and resume are passed
    /// on to the ad controller when one exists.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause && Config.muteAll)
        {
            AudioListener.pause = true;
        }


        if (isPause && admobController != null) admobController.pauseAd();
        if (!isPause && admobController != null) admobController.resumeAd();
    }

    private void launchFacebook()
    {
        // The button press is logged before the external page opens.
        GoogleAnalytics.Instance.LogEvent("Facebook", "Facebook button", string.Empty, 0); 
        Application.OpenURL("https://www.facebook.com/ExampleStudio");
    }

    /// <summary>
    /// Called for each GUI event, so every branch redraws from the current state and buttons act
    /// during the pass that reports the click. The promo button style is refreshed on every pass
    /// because a download can replace Config.pub_image at any time.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = Config.guiskin;
        GUI.depth = 2;

        GUI.skin.GetStyle("helipubBT").normal.background = Config.pub_image;
        GUI.skin.GetStyle("helipubBT").active.background = Config.pub_image;

        if (stepDraw == 0)
        {
            /// ***BOUTONS GAUCHES
            float optionWidth = Config.WidthRatio * 75f * 0.8f;
            // Three buttons, 60 design units wide, along the top left, separated by gaps of 0.6
            // times padX_10. The nth button starts after n gaps and n−1 widths.
            float optionHeight = 65.625f * Config.WidthRatio * 0.8f;
            float optionTop = 5f * Config.HeightRealRatio;
            if (GUI.Button(new Rect(padX_10 * 0.6f, optionTop, optionWidth, optionHeight), "", "OptionBT"))
            {
                stepDraw = 4;
                selectActiveMenu("Option");
                audioClic.Play();
            }
            if (GUI.Button(new Rect(padX_10 * 0.6f * 2f + (optionWidth), optionTop, optionWidth, optionHeight), "", "CreditBT"))
            {
                stepDraw = 5;
                selectActiveMenu("Credit");
                audioClic.Play();
            }
            if (GUI.Button(new Rect(padX_10 * 0.6f * 3f + (optionWidth * 2), optionTop, optionWidth, optionHeight), "", "FacebookBT"))
            {
                launchFacebook();
            }
            // The promo board is 1.4 by 1.16 times a 75-unit icon, and the helipubBT button is
            // centred on it.
            float iconPubX = Config.WidthRatio * 75f;
            float pancarteWidth = iconPubX * 1.4f;
            float pancarteHeight = iconPubX * 1.16f;
            GUI.DrawTexture(new Rect(padX_10 * 0.6f, optionTop + optionHeight + 10f * Config.HeightRealRatio, pancarteWidth, pancarteHeight), PancarteHeli);

            if (GUI.Button(new Rect(padX_10 * 0.6f + pancarteWidth / 2f
                - iconPubX / 2f, optionTop + optionHeight + 10f * Config.HeightRealRatio + (pancarteHeight / 2) - (iconPubX / 2), iconPubX, iconPubX), "", "helipubBT"))
            {
                stepDraw = 10;
                selectActiveMenu("PubHeli");
                audioClic.Play();
            }

            ShowSelectScreen(Config.SelectPage);

            //Bullet

            float bulletWidth = Config.WidthRatio * 60f;
            // The row is: arrow, gap, four dots each followed by a gap, arrow. At ratio 1 the
            // total is 2·60 + 5·7 + 4·30 = 275; dot k starts at 60 + 7·(k+1) + 30·k, so the last
            // dot ends at 208 and the right arrow starts at 215 = 275 − 60.
            float bulletHeight = Config.WidthRatio * 30f;
            float bulletPad = Config.WidthRatio * 7;
            float TotalBulletWidth = (bulletWidth * 2f) + (bulletPad * 5f) + (bulletHeight * 4);
            float BulletLarg = Config.HeightRatio * 60f;
            float BulletLeft = Screen.width / 2f - TotalBulletWidth / 2f;
            // The row sits just above the carousel. BulletLarg is its height and is used to centre
            // the dots vertically.
            float BulletTop = selectPageInitY - BulletLarg - 10f * Config.HeightRealRatio;
            if (Config.SelectPage == 0)
            {
                // The dot of the current page is drawn with point2Txt; the others use point1Txt.
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + bulletPad, BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point2Txt);
            }
            else
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + bulletPad, BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point1Txt);
            }

            if (Config.SelectPage == 1)
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + (bulletPad * 2f) + (bulletHeight * 1f), BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point2Txt);
            }
            else
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + (bulletPad * 2f) + (bulletHeight * 1f), BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point1Txt);
            }

            if (Config.SelectPage == 2)
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + (bulletPad * 3f) + (bulletHeight * 2f), BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point2Txt);
            }
            else
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + (bulletPad * 3f) + (bulletHeight * 2f), BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point1Txt);
            }

            if (Config.SelectPage == 3)
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + (bulletPad * 4f) + (bulletHeight * 3f), BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point2Txt);
            }
            else
            {
                GUI.DrawTexture(new Rect(BulletLeft + bulletWidth + (bulletPad * 4f) + (bulletHeight * 3f), BulletTop + BulletLarg / 2 - bulletHeight / 2, bulletHeight, bulletHeight), point1Txt);
            }

            if (GUI.Button(new Rect(BulletLeft, BulletTop, bulletWidth, bulletWidth), string.Empty, "Selectleft"))
            {
                this.ChooseAircraft(-1, false);
            }

            if (GUI.Button(new Rect(BulletLeft + TotalBulletWidth - bulletWidth, BulletTop, bulletWidth, bulletWidth), string.Empty, "Selectright"))
            {
                this.ChooseAircraft(1, false);
            }


            // A swipe from TestTouch is applied here, inside state 0, and the request is then
            // cleared.
            if (havetochangeaircraft != 0)
            {
                this.ChooseAircraft(havetochangeaircraft, false);
                havetochangeaircraft = 0;
            }

            // Drawn only while showAttTxt is set and page 3 is showing. Otherwise the flag is
            // cleared, so leaving page 3 also cancels a warning set later by Invoke.
            if (showAttTxt && Config.SelectPage == 3)
            {
                float imgSize = 80f * Config.WidthRatio;
                float attLeft = Screen.width / 2f - imgSize - (10f * Config.WidthRatio);
                GUI.DrawTexture(new Rect(attLeft, 0f, imgSize, imgSize), attentionTxt);
                int fs = Mathf.RoundToInt(14f * Config.WidthRatio);
                GUI.skin.GetStyle("SelectLabel").fontSize = fs;
                // The shared style colour is saved and restored, so other SelectLabel text keeps
                // its own colour.
                Color baseColor = GUI.skin.GetStyle("SelectLabel").normal.textColor;
                GUI.skin.GetStyle("SelectLabel").normal.textColor = Color.black;
                GUI.Label(new Rect(attLeft + imgSize - (10f * Config.WidthRatio), 20 * Config.HeightRatio, Screen.width, fs), "4 CHANNEL AIRPLANE", "SelectLabel");
                GUI.Label(new Rect(attLeft + imgSize - (10f * Config.WidthRatio), 34 * Config.HeightRatio, Screen.width, fs), "VERY HARD !", "SelectLabel");
                GUI.skin.GetStyle("SelectLabel").normal.textColor = baseColor;
            }
            else
            {
                showAttTxt = false;
            }

        }
        else if (stepDraw == 10)
        {
            // Promo panel: a box with a title from pub_line1, the promo icon, three text lines and
            // YES/NO buttons.
            float creditAreaWidth = 380f * Config.WidthRatio;
            float creditAreaHeight = 260f * Config.HeightRealRatio;
            float creditAreaLeft = (Screen.width / 2f) - (creditAreaWidth / 2f);
            float creditAreaTop = 10f * Config.HeightRealRatio;

            float creditButtonWidth = 115 * Config.WidthRatio;
            float creditButtonHeight = 56.25f * Config.HeightRealRatio;

            //AREA
            GUI.Box(new Rect(creditAreaLeft, creditAreaTop, creditAreaWidth, creditAreaHeight), string.Empty);
            int fs = Mathf.RoundToInt(35f * Config.WidthRatio);
            GUI.skin.GetStyle("CreditTitre").fontSize = fs;
            GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(20f * Config.WidthRatio);
            GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(-2f * Config.HeightRatio); 

            GUI.Label(new Rect(0, creditAreaTop + (20f * Config.HeightRealRatio), Screen.width, fs), Config.pub_line1 + " for FREE !" , "CreditTitre");

            float creditImgSize = 90f * Config.WidthRatio;
            float creditImgLeft = creditAreaLeft + (44f * Config.WidthRatio);
            float creditImgTop = creditAreaTop + (74f * Config.HeightRealRatio);
            // The icon opens the promo link but leaves the panel open; YES opens it and also
            // returns to the menu.
            if (GUI.Button(new Rect(creditImgLeft, creditImgTop, creditImgSize, creditImgSize), "", "helipubBT"))
            {
                Application.OpenURL(Config.pub_url);
            }


            fs = Mathf.RoundToInt(17f * Config.WidthRatio);
            GUI.skin.GetStyle("CreditTitre").fontSize = fs;

            Color baseColor = GUI.skin.GetStyle("CreditTitre").normal.textColor;
            GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.black;
            GUI.Label(new Rect(creditImgLeft + creditImgSize + (34f * Config.WidthRatio), creditImgTop + 19f * Config.HeightRealRatio, (160f * Config.WidthRatio), fs), Config.pub_line1, "CreditTitre");
            GUI.Label(new Rect(creditImgLeft + creditImgSize + (34f * Config.WidthRatio), creditImgTop + 38f * Config.HeightRealRatio, (160f * Config.WidthRatio), (fs)), Config.pub_line2, "CreditTitre");
            GUI.Label(new Rect(creditImgLeft + creditImgSize + (34f * Config.WidthRatio), creditImgTop + 57f * Config.HeightRealRatio, (160f * Config.WidthRatio), (fs)), Config.pub_line3, "CreditTitre");
            GUI.skin.GetStyle("CreditTitre").normal.textColor = baseColor;

            //BTS
            float ButtonPad = 40f * Config.WidthRatio;
            // Two buttons centred with ButtonPad between them: the first ends half a gap left of
            // the centre.
            float creditBtLeft = (Screen.width / 2f) - creditButtonWidth - (ButtonPad / 2);

            if (GUI.Button(new Rect(creditBtLeft, creditImgTop + creditImgSize + (18f * Config.HeightRealRatio), creditButtonWidth, creditButtonHeight), "YES", "LongBT"))
            {
                Application.OpenURL(Config.pub_url);
                selectActiveMenu("Menu");
                stepDraw = 0;
            }
            creditBtLeft += creditButtonWidth + ButtonPad;
            if (GUI.Button(new Rect(creditBtLeft, creditImgTop + creditImgSize + (18f * Config.HeightRealRatio), creditButtonWidth, creditButtonHeight), "NO", "LongBT"))
            {
                selectActiveMenu("Menu");
                stepDraw = 0;
                audioClic.Play();
            }
        }
        else if (stepDraw == -1)
        {
            /// *** Quit
            ///
            float creditAreaWidth = 380f * Config.WidthRatio;
            // Quit dialog with YES, an optional RATE button and NO, above two store buttons.
            float creditAreaHeight = 260f * Config.HeightRealRatio;
            float creditAreaLeft = (Screen.width / 2f) - (creditAreaWidth / 2f);
            float creditAreaTop = 10f * Config.HeightRealRatio;

            float creditButtonWidth = 115 * Config.WidthRatio;
            float creditButtonHeight = 56.25f * Config.HeightRealRatio;

            // Button row offset in design units; it is scaled by HeightRealRatio where it is used.
            float ButtonTop = 18f + 57f;

            //AREA
            GUI.Box(new Rect(creditAreaLeft, creditAreaTop, creditAreaWidth, creditAreaHeight), string.Empty);
            int fs = Mathf.RoundToInt(35 * Config.WidthRatio);
            GUI.skin.GetStyle("CreditTitre").fontSize = fs;
            GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(20f * Config.WidthRatio);
            GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(-2f * Config.HeightRatio);

            GUI.Label(new Rect(0, creditAreaTop + (16f * Config.HeightRealRatio), Screen.width, fs), "Do you want to QUIT ?" , "CreditTitre");

            float ButtonPad = 30f * Config.WidthRatio;
            // With RATE, three buttons of width w and two gaps are centred: left = centre − 1.5w −
            // gap. Without it, two buttons: left = centre − w − gap/2. At ratio 1 on a 1280-wide
            // screen this is 640 − 172.5 − 30 = 437.5, or 640 − 115 − 15 = 510.
            float ButtonLeft = (Screen.width / 2f) - ButtonPad - ((creditButtonWidth * 1.5f));
            if (!showRate)
            {
                ButtonLeft = (Screen.width / 2f) - creditButtonWidth - ButtonPad / 2;
            }
            if (GUI.Button(new Rect(ButtonLeft, creditAreaTop + ButtonTop * Config.HeightRealRatio, creditButtonWidth, creditButtonHeight), "YES", "LongBT"))
            {
                Application.Quit();
            }

            if (showRate)
            {
                ButtonLeft += creditButtonWidth + ButtonPad;
                if (GUI.Button(new Rect(ButtonLeft, creditAreaTop + ButtonTop * Config.HeightRealRatio, creditButtonWidth, creditButtonHeight), "RATE", "LongBT"))
                {
                    // Marks the game as rated. setRateAndTabStar reads this the next time the menu
                    // starts, so the button stays for the current visit.
                    PlayerPrefs.SetInt("already_rate", 1);
                    GoogleAnalytics.Instance.LogEvent("Rate", "Rate the game", string.Empty, 0);
                    Application.OpenURL("market://details?id=com.example.rcairplane");
                }
            }

            ButtonLeft += creditButtonWidth + ButtonPad;
            if (GUI.Button(new Rect(ButtonLeft, creditAreaTop + ButtonTop * Config.HeightRealRatio, creditButtonWidth, creditButtonHeight), "NO", "LongBT"))
            {
                selectActiveMenu("Menu");
                stepDraw = 0;
                audioClic.Play();
            }


            float bestWidth = 250f * Config.WidthRatio;
            float leftpub1 = (Screen.width / 2f) - bestWidth - (30f * Config.WidthRatio);
            float topPubBest = creditAreaTop + 170f * Config.HeightRealRatio;
            // A band behind two large store buttons, placed symmetrically 30 units either side of
            // the centre.
            GUI.DrawTexture(new Rect(0f, topPubBest - (10f * Config.HeightRealRatio), Screen.width, bestWidth + (20f * Config.HeightRealRatio)), fondTxt);
            if (GUI.Button(new Rect(leftpub1, topPubBest , bestWidth, bestWidth), string.Empty, "PubBT1"))
            {
                Application.OpenURL("market://details?id=com.example.rchelicopter");
            }
            leftpub1 = (Screen.width / 2f) + (30f * Config.WidthRatio);
            if (GUI.Button(new Rect(leftpub1, topPubBest, bestWidth, bestWidth), string.Empty, "PubBT2"))
            {
                Application.OpenURL("market://details?id=com.example.rchovercraft");
            }

        }
        else if (stepDraw == 6) //interstitiel loading
        {
            // The message is centred by measuring its size in the LoadingLB style first.
            GUI.skin.GetStyle("LoadingLB").fontSize = Mathf.RoundToInt(18 * Config.WidthRatio);
            string text_loading = "LOADING interstitiel, PLEASE WAIT...";
            Vector2 box_loading = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent(text_loading));
            Utils.drawOutline("LoadingLB", text_loading, new Rect(Screen.width / 2 - box_loading.x / 2, (Screen.height / 2) - box_loading.y / 2, box_loading.x, box_loading.y), GUI.skin.GetStyle("LoadingLB").normal.textColor, new Color(1, 1, 1), 2, false);

        }
        else if (stepDraw == 4) //options
        {
            GUI.skin.GetStyle("OptionToggle").fontSize = Mathf.RoundToInt(20 * Config.WidthRatio);
            // Font size and overflow are set on every pass, so the shared toggle style matches the
            // current screen size.
            GUI.skin.GetStyle("OptionToggle").overflow.right = Mathf.RoundToInt(-333.125f * Config.WidthRatio);

            float ToggleWidth = Config.WidthRatio * 375f;
            float ToggleHeight = Config.HeightRealRatio * 25f;
            float ToggleTop = Config.HeightRealRatio * 120f;
            float ToggleLeft = (Screen.width - ToggleWidth) / 2 + Config.WidthRatio * 50f;
            int fs = Mathf.RoundToInt(40f * Config.WidthRatio);
            GUI.skin.GetStyle("CreditTitre").fontSize = fs;
            GUI.Label(new Rect(0, 20f * Config.HeightRealRatio, Screen.width, fs), "OPTIONS" , "CreditTitre");


            // GUI.Toggle returns the value after any click. A difference from Config means the
            // player clicked, and the change is saved, applied and played as a click sound.
            bool oldVal = GUI.Toggle(new Rect(ToggleLeft, ToggleTop + (ToggleHeight + ToggleHeight) * 0, ToggleWidth, ToggleHeight), Config.muteAll, "Mute All Sounds", "OptionToggle");
            if (oldVal != Config.muteAll)
            {
                Config.muteAll = oldVal;
                audioClic.Play();
                if (oldVal)
                {
                    PlayerPrefs.SetInt("muteall", 1);
                    AudioListener.pause = true;
                }
                else
                {
                    PlayerPrefs.SetInt("muteall", 0);
                    AudioListener.pause = false;
                }
                if (Config.DEBUG)
                {
                    Debug.Log("Config.muteAll = " + oldVal);
                }
            }
            // The second toggle sits 0.8 of two row heights below the first.
            oldVal = GUI.Toggle(new Rect(ToggleLeft, ToggleTop + (ToggleHeight + ToggleHeight) * 0.8f, ToggleWidth, ToggleHeight), Config.muteMusic, "Mute Music", "OptionToggle");
            if (oldVal != Config.muteMusic)
            {
                Config.muteMusic = oldVal;
                audioClic.Play();
                if (oldVal)
                {
                    PlayerPrefs.SetInt("mutemusic", 1);
                    // Music muting stops only the menu music on this object; mute-all pauses the
                    // whole listener.
                    audio.Stop();
                }
                else
                {
                    PlayerPrefs.SetInt("mutemusic", 0);
                    audio.Play();
                }
                if (Config.DEBUG)
                {
                    Debug.Log("Config.muteMusic = " + oldVal);
                }
            }

            float btWidth = 90.625f * Config.WidthRatio;
            float BtHeight = 81.25f * Config.HeightRealRatio;
            // Back button in the bottom-right corner, inset by padX_10 and padY_14.
            if (GUI.Button(new Rect(Screen.width - this.padX_10 - btWidth, Screen.height - this.padY_14 - BtHeight, btWidth, BtHeight), string.Empty, "RetourBT"))
            {
                stepDraw = 0;
                selectActiveMenu("Menu");
                audioClic.Play();
            }

        }
        else if (stepDraw == 5) // crédit
        {
            float btWidth = 90.625f * Config.WidthRatio;
            float BtHeight = 81.25f * Config.HeightRealRatio;
            if (GUI.Button(new Rect(Screen.width - this.padX_10 - btWidth, Screen.height - this.padY_14 - BtHeight, btWidth, BtHeight), string.Empty, "RetourBT"))
            {
                stepDraw = 0;
                selectActiveMenu("Menu");
                audioClic.Play();
            }
        }
        else if (stepDraw == 2 || stepDraw == 3) // loading && launch loading
        {
            // The music position is saved only while the music plays. Later passes, after Stop,
            // leave the saved value alone.
            if (audio.isPlaying)
            {
                Config.AudioTime = audio.time;
            }
            audio.Stop();

            float bt1Width = 93.75f * Config.WidthRatio;
            float bt1Height = 93.75f * Config.WidthRatio;
            float bt1pad = 37.5f * Config.WidthRatio;
            float bt1padTop = 65.625f * Config.HeightRealRatio;

            float goButtonPad = 37.5f * Config.WidthRatio;
            float goButtonPadTop = 37.5f * Config.HeightRealRatio;

            // Without NOADS the objective line is drawn at the bottom. A mini ad adds only the
            // mission title at the top; otherwise drawLoadingBox draws the full briefing on the
            // right.
            if (!Config.NOADS)
            {
                string msg_loading_mission = "Mission " + Config.nbMISSION + "  : " + Config.currentMISSION.line1;
                string msg_mission_objectif = "Objective : " + Config.currentMISSION.line2;
                int fontSize = Mathf.RoundToInt(24 * Config.WidthRatio);
                GUI.skin.GetStyle("LoadingLB").fontSize = fontSize;
                Vector2 box_msg_mission_objectif = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent(msg_mission_objectif));

                float left_mission_objectif = (Screen.width - box_msg_mission_objectif.x) / 2;
                Utils.drawOutline("LoadingLB", msg_mission_objectif, new Rect(left_mission_objectif, Screen.height - 8f * Config.HeightRealRatio - box_msg_mission_objectif.y, box_msg_mission_objectif.x, box_msg_mission_objectif.y), Color.white, Color.black, 2, false);

                //admob mini : presence d'un titre mission pour password splashscreen
                if (isAdMini)
                {
                    fontSize = Mathf.RoundToInt(30f * Config.WidthRatio);
                    GUI.skin.GetStyle("MissionLabel").fontSize = fontSize;
                    Utils.drawOutline("MissionLabel", msg_loading_mission, new Rect(0f, 10f * Config.HeightRealRatio, Screen.width, fontSize), Color.red, Color.white, 2, false);
                }
                else
                {
                    this.drawLoadingBox(Screen.height - bt1Height - goButtonPadTop);
                }
            }

            // The banner is shown once on entering loading; the flag is then cleared.
            if (showAdmobNow)
            {
                showAdmob();
                showAdmobNow = false;
            }


            if (stepDraw == 2)
            {
                // Loading ....
                GUI.skin.GetStyle("LoadingLB").fontSize = Mathf.RoundToInt(20 * Config.WidthRatio);
                // While loading, a LOADING label is drawn (bottom right with ads, centred without
                // them), plus a back button that abandons the load the way Escape does.
                Vector2 box_loading = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent("LOADING..."));

                if (!Config.NOADS)
                {
                    Utils.drawOutline("LoadingLB", "LOADING...", new Rect(Screen.width - box_loading.x - bt1pad, Screen.height - box_loading.y - bt1padTop, box_loading.x, box_loading.y), Color.red, new Color(1, 1, 1), 2, false);
                }
                else
                {
                    Utils.drawOutline("LoadingLB", "LOADING...", new Rect((Screen.width / 2) - box_loading.x / 2, Screen.height / 2 - box_loading.y / 2, box_loading.x, box_loading.y), Color.red, Color.white, 2, false);
                }


                float RetourWidth = 81.25f * Config.WidthRatio;
                float RetourHeight = 58.75f * Config.HeightRealRatio;
                Rect retourRect = new Rect(Screen.width - this.padX_10 * 3f - RetourWidth, Screen.height - 0 * Config.HeightRealRatio - RetourHeight, RetourWidth, RetourHeight);
                if (GUI.Button(retourRect, string.Empty, "RetourBT"))
                {
                    loadingLevel.allowSceneActivation = true;
                    loadingLevel = null;
                    hideAdmob();
                    Application.LoadLevel("Menu");
                }

            }
            else if (stepDraw == 3)
            {
                // GO
                if (Config.NOADS)
                {
                    // With NOADS the scene is released as soon as state 3 is reached. State 999
                    // keeps later passes from using the cleared loadingLevel.
                    stepDraw = 999;
                    loadingLevel.allowSceneActivation = true;
                    loadingLevel = null;
                }
                else
                {
                    // The GO button hides the banner and lets the held scene activate.
                    if (GUI.Button(new Rect(Screen.width - bt1Width - goButtonPad, Screen.height - bt1Height - goButtonPadTop, bt1Width, bt1Height), string.Empty, "GoBT"))
                    {

                        stepDraw = 999;
                        hideAdmob();
                        loadingLevel.allowSceneActivation = true;
                        loadingLevel = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the briefing panel on the right of the loading screen, with its bottom 30 units above
    /// topButtonGo. It shows the mission title, a map tile with saved stars and the mission number,
    /// a row for each star goal, then the three introCam lines.
    /// </summary>
    private void drawLoadingBox(float topButtonGo)
    {
        // size & position
        float boxmisWidth = 300f * Config.WidthRatio;
        float boxmisHeight = 260f * Config.HeightRealRatio;

        float boxmisLeft = Screen.width - boxmisWidth;
        float boxmisTop = topButtonGo - boxmisHeight - 30 * Config.HeightRealRatio;

        float barreGrisWidth = 5f * Config.WidthRatio;
        float barreGrisHeight = Screen.height * 0.7f;
        // A thin vertical bar at 70% of the screen height, on the panel's left edge.
        Rect barreGris = new Rect(boxmisLeft, Screen.height / 2f - barreGrisHeight / 2, barreGrisWidth, barreGrisHeight);
        GUI.DrawTexture(barreGris, barreTxt);

        // message mission 1 - 2 - 3
        int fontSize = Mathf.RoundToInt(28 * Config.WidthRatio);
        GUI.skin.GetStyle("MissionLabel").fontSize = fontSize;
        Vector2 box_mission = GUI.skin.GetStyle("MissionLabel").CalcSize(new GUIContent(Config.currentMISSION.line1));
        Utils.drawOutline("MissionLabel", Config.currentMISSION.line1, new Rect(boxmisLeft + boxmisWidth / 2 - box_mission.x / 2, boxmisTop + (0 * Config.HeightRealRatio), box_mission.x, box_mission.y), Color.red, Color.white, 2, false);

        //image etoile illustration
        float starSizeWidth = 110f * Config.WidthRealRatio;
        // The map tile has the same size and inner layout as the carousel tiles in
        // ShowSelectScreen.
        float starSizeHeight = 62.5f * Config.HeightRealRatio;
        Rect TSR = new Rect(boxmisLeft + boxmisWidth / 2 - starSizeWidth / 2, boxmisTop + box_mission.y + 15 * Config.HeightRealRatio, starSizeWidth, starSizeHeight);
        Rect MAP = new Rect(TSR.x + 10f * Config.WidthRealRatio * 1.25f, TSR.y + 5f * Config.HeightRealRatio, TSR.width * 0.65f, TSR.height * 0.85f);

        float starWidth = 19.375f * Config.WidthRealRatio;
        float starHeight = 19.375f * Config.HeightRealRatio;
        float starPadTop = 0f;
        // Stars are kept square: with WidthRealRatio 1 and HeightRealRatio 1.2, the width is
        // 19.375 and the height 23.25, so the top gap becomes floor(1.9375) = 1 and the height
        // becomes 19.375.
        if (starWidth < starHeight)
        {
            starPadTop = Mathf.Floor((starHeight - starWidth) / 2);
            starHeight = starWidth;
        }
        Rect STAR1 = new Rect(TSR.x + (starSizeWidth * 0.8f), TSR.y + (starHeight * 0f) + (1.25f * Config.HeightRealRatio) * 1f + starPadTop, starWidth, starHeight);
        Rect STAR2 = new Rect(TSR.x + (starSizeWidth * 0.8f), TSR.y + (starHeight * 1f) + (1.25f * Config.HeightRealRatio) * 1f + starPadTop, starWidth, starHeight);
        Rect STAR3 = new Rect(TSR.x + (starSizeWidth * 0.8f), TSR.y + (starHeight * 2f) + (1.25f * Config.HeightRealRatio) * 1f + starPadTop, starWidth, starHeight);

        fontSize = Mathf.RoundToInt(13 * Config.WidthRealRatio);
        GUI.skin.GetStyle("SelectLabel").fontSize = fontSize;
        Rect OLDSR = new Rect(TSR.x + 2.5f * Config.WidthRealRatio, TSR.y + TSR.height / 2f - fontSize / 2f, fontSize, fontSize);

        GUI.DrawTexture(TSR, selectTxt);
        GUI.DrawTexture(MAP, (Texture)Resources.Load("mission/m" + Config.currentMISSION.Id.ToString()));
        // Stars are read straight from PlayerPrefs by mission Id, not from tabStar.
        int star = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id.ToString(), 0);
        if (star > 0)
        {
            GUI.DrawTexture(STAR1, starOn);
        }
        else
        {
            GUI.DrawTexture(STAR1, starOff);
        }
        if (star > 1)
        {
            GUI.DrawTexture(STAR2, starOn);
        }
        else
        {
            GUI.DrawTexture(STAR2, starOff);
        }
        if (star > 2)
        {
            GUI.DrawTexture(STAR3, starOn);
        }
        else
        {
            GUI.DrawTexture(STAR3, starOff);
        }
        int TestNb = Config.nbMISSION;
        // Numbers above 9 are drawn as two stacked digits. Mission 14 draws 1 half a line up and 4
        // just below it.
        if (TestNb > 9)
        {
            int dix = Mathf.FloorToInt(TestNb / 10);
            OLDSR.y -= fontSize / 2f;
            GUI.Label(OLDSR, dix.ToString(), "SelectLabel");
            OLDSR.y += fontSize * 0.9f;
            GUI.Label(OLDSR, (TestNb - (dix * 10)).ToString(), "SelectLabel");
        }
        else
        {
            GUI.Label(OLDSR, TestNb.ToString(), "SelectLabel");
        }

        fontSize = Mathf.RoundToInt(15 * Config.WidthRealRatio);
        GUI.skin.GetStyle("GameLabelWin").fontSize = fontSize;
        GUI.skin.GetStyle("GameLabelWin").alignment = TextAnchor.MiddleLeft;
        Vector2 box_objectif_1 = GUI.skin.GetStyle("GameLabelWin").CalcSize(new GUIContent(": Achieve the Mission       ... "));

        float STR_margin = 3f * Config.WidthRatio;
        // The row width comes from a sample text, so the three goal rows are centred in the box.
        float STR_width = box_objectif_1.x + STR_margin * 2 + 60 * Config.WidthRatio;

        Rect StarRow = new Rect(boxmisLeft + boxmisWidth / 2 - STR_width / 2, TSR.y + TSR.height + 15 * Config.HeightRealRatio, 20 * Config.WidthRatio, 20 * Config.HeightRatio);
        GUI.DrawTexture(StarRow, starOn);
        StarRow.x += StarRow.width + 3;
        GUI.DrawTexture(StarRow, starOn);
        StarRow.x += StarRow.width + 3;
        GUI.DrawTexture(StarRow, starOn);
        StarRow.x += StarRow.width + 5 * Config.WidthRatio;

        // Missions that are not free flight spell out the three-star goal from starmsg,
        // starsigne3, star3 and starunite, and the two-star row does the same with the 2 fields.
        // The one-star row reads Achieve the Mission in both cases.
        if (Config.currentMISSION.Type == Config.typeFreeFlight)
        {
            GUI.Label(StarRow, ": Achieve the Mission", "GameLabelWin");
        }
        else
        {
            GUI.Label(StarRow, ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne3 + " " + Config.currentMISSION.star3 + " " + Config.currentMISSION.starunite, "GameLabelWin");
        }

        StarRow.y += 24 * Config.HeightRealRatio;
        StarRow.x = boxmisLeft + boxmisWidth / 2 - STR_width / 2;
        StarRow.x += StarRow.width + STR_margin;
        GUI.DrawTexture(StarRow, starOn);
        StarRow.x += StarRow.width + 3;
        GUI.DrawTexture(StarRow, starOn);
        StarRow.x += StarRow.width + 5 * Config.WidthRatio;
        if (Config.currentMISSION.Type == Config.typeFreeFlight)
        {
            GUI.Label(StarRow, ": Achieve the Mission", "GameLabelWin");
        }
        else
        {
            GUI.Label(StarRow, ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne2 + " " + Config.currentMISSION.star2 + " " + Config.currentMISSION.starunite, "GameLabelWin");
        }
        StarRow.y += 24 * Config.HeightRealRatio;
        StarRow.x = boxmisLeft + boxmisWidth / 2 - STR_width / 2;
        StarRow.x += StarRow.width + STR_margin;
        StarRow.x += StarRow.width + STR_margin;
        GUI.DrawTexture(StarRow, starOn);
        StarRow.x += StarRow.width + 5 * Config.WidthRatio;
        if (Config.currentMISSION.Type == Config.typeFreeFlight)
        {
            GUI.Label(StarRow, ": Achieve the Mission", "GameLabelWin");
        }
        else
        {
            GUI.Label(StarRow, ": Achieve the Mission", "GameLabelWin");
        }

        //description des actions du transmetteur
        fontSize = Mathf.RoundToInt(15 * Config.WidthRatio);
        // Three lines of mission help, 20 units apart, below the goal rows.
        GUI.skin.GetStyle("GameLabelLoading").fontSize = fontSize;
        Rect tooltipRect = new Rect(boxmisLeft, StarRow.y + 42 * Config.HeightRealRatio, boxmisWidth, 16 * Config.HeightRatio);
        GUI.Label(tooltipRect, Config.currentMISSION.introCam1, "GameLabelLoading");
        tooltipRect.y += 20 * Config.HeightRealRatio;
        GUI.Label(tooltipRect, Config.currentMISSION.introCam2, "GameLabelLoading");
        tooltipRect.y += 20 * Config.HeightRealRatio;
        GUI.Label(tooltipRect, Config.currentMISSION.introCam3, "GameLabelLoading");
    }

    /// <summary>
    /// True only for the tile index stored in toggleSelectNb.
    /// </summary>
    private bool isToggleSelected(int nb)
    {
        if (toggleSelectNb == nb)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Draws page page of the carousel as a 5 by 2 grid of mission tiles starting at index 10·page,
    /// with lock state, stars and numbers.
    /// </summary>
    private void ShowSelectScreen(int page)
    {
        int nbColumn = 5;
        int nbRow = 2;

        int countBaseMission = 0;
        countBaseMission = nbColumn * nbRow * page;

        Rect selectPageSize = new Rect(selectPageInitX, selectPageInitY, selectPageWidth, selectPageHeight);
        GUI.DrawTexture(new Rect(AdSizeI6, selectPageInitY, Screen.width - AdSizeI6, selectPageHeight), fondTxt);
        GUI.DrawTexture(new Rect(AdSizeI6, selectPageInitY, Screen.width - AdSizeI6, 4f * Config.HeightRealRatio), traitGrisTxt);

        //shortmission carre size
        float shortmissionWidth = 110f * Config.WidthRealRatio;
        float shortmissionHeight = 62.5f * Config.HeightRealRatio;

        // Equal gaps around five tiles: gap = round((width − 5·tile)/6). For a 1180-wide carousel
        // with 110-unit tiles, (1180 − 550)/6 = 105.
        float PAD_carre_x = Mathf.RoundToInt((selectPageSize.width - (nbColumn * shortmissionWidth)) / (nbColumn + 1));
        float PAD_carre_y = Mathf.RoundToInt((selectPageSize.height - (nbRow * shortmissionHeight)) / (nbRow + 1));

        // During a page slide only the backdrop is drawn.
        if (isTrans > 0f)
        {
            return;
        }

        //Generation des carres
        int nbMission = 0;
        for (int i = 0; i < nbRow; i++)
        {
            for (int j = 0; j < nbColumn; j++)
            {
                nbMission = j + (nbColumn * i) + countBaseMission;
                // Tiles past the end of the mission list are skipped. break ends the current row,
                // and later rows stop the same way.
                if (nbMission >= Config.AllMissions.Count)
                {
                    break; // Hors de portée
                }

                Rect shortmissionRect = new Rect(Mathf.RoundToInt(selectPageSize.x + PAD_carre_x + j * (PAD_carre_x + shortmissionWidth)), selectPageSize.y + PAD_carre_y + i * (PAD_carre_y + shortmissionHeight), shortmissionWidth, shortmissionHeight);
                Rect MAP = new Rect(shortmissionRect.x + 10f * Config.WidthRealRatio * 1.25f, shortmissionRect.y + 5f * Config.HeightRealRatio, shortmissionRect.width * 0.65f, shortmissionRect.height * 0.85f);

                float starWidth = 19.375f * Config.WidthRealRatio;
                float starHeight = 19.375f * Config.HeightRealRatio;
                float starPadTop = 0f;
                if (starWidth < starHeight)
                {
                    starPadTop = Mathf.Floor((starHeight - starWidth) / 2);
                    starHeight = starWidth;
                }
                Rect STAR1 = new Rect(shortmissionRect.x + (shortmissionWidth * 0.8f), shortmissionRect.y + (starHeight * 0f) + (1.25f * Config.HeightRealRatio) * 1f + starPadTop, starWidth, starHeight);
                Rect STAR2 = new Rect(shortmissionRect.x + (shortmissionWidth * 0.8f), shortmissionRect.y + (starHeight * 1f) + (1.25f * Config.HeightRealRatio) * 1f + starPadTop, starWidth, starHeight);
                Rect STAR3 = new Rect(shortmissionRect.x + (shortmissionWidth * 0.8f), shortmissionRect.y + (starHeight * 2f) + (1.25f * Config.HeightRealRatio) * 1f + starPadTop, starWidth, starHeight);

                int fontSize = Mathf.RoundToInt(13 * Config.WidthRealRatio);
                GUI.skin.GetStyle("SelectLabel").fontSize = fontSize;
                Rect OLDSR = new Rect(shortmissionRect.x + 2.5f * Config.WidthRealRatio, shortmissionRect.y + shortmissionRect.height / 2f - fontSize / 2f, fontSize, fontSize);

                bool mission_unlocked = false;
                // From the fifth tile of a page onward, a mission opens when any of the four
                // missions before it has at least one star; tile 14 checks tabStar[13] down to
                // tabStar[10]. The first four tiles of page 0 are always open.
                if (nbMission >= (4 + countBaseMission)) // 4 = nb missions traversant
                {
                    mission_unlocked = false;
                    for (int m = 1; m <= 4; m++)
                    {
                        int starM = tabStar[nbMission - m];
                        if (starM >= 1)
                        {
                            mission_unlocked = true;
                        }
                    }
                }
                else if (page > 0)
                {
                    // The first four tiles of a later page open when the previous page holds 8 or
                    // more stars.
                    if (tabStarPage[page - 1] > 7) // Seuil de deblocage de la page
                    {
                        mission_unlocked = true;
                    }
                }
                else
                {
                    mission_unlocked = true;
                }

                if (Config.DEBUG)
                {
                    // Debug builds open every tile.
                    mission_unlocked = true;
                }

                // For the selected tile, the toggle returns true on every pass. The toggleSelectNb
                // check makes the sound and dialog fire only on a new selection: dialog 2 with the
                // mission index if unlocked, dialog 1 if locked.
                if (GUI.Toggle(shortmissionRect, this.isToggleSelected(nbMission), string.Empty, "SelectBox"))
                {
                    if (toggleSelectNb != nbMission)
                    {
                        audioClic.Play();
                        if (mission_unlocked)
                        {
                            mySimpleDiag.currentMission = nbMission;
                            mySimpleDiag.showDialog(2);
                        }
                        else
                        {
                            mySimpleDiag.showDialog(1);
                        }
                    }

                    toggleSelectNb = nbMission;
                }

                if (isTrans > 0f)
                {
                    continue;
                }

                if (mission_unlocked)
                {
                    // Unlocked tiles show the mission map loaded by Id from Resources; locked
                    // tiles show the lock image.
                    GUI.DrawTexture(MAP, (Texture)Resources.Load("mission/m" + Config.AllMissions[nbMission].Id.ToString()));
                }
                else
                {
                    GUI.DrawTexture(MAP, (Texture)Resources.Load("mission/lock"));
                }

                int star = tabStar[nbMission];
                if (star > 0)
                {
                    GUI.DrawTexture(STAR1, starOn);
                }
                else
                {
                    GUI.DrawTexture(STAR1, starOff);
                }
                if (star > 1)
                {
                    GUI.DrawTexture(STAR2, starOn);
                }
                else
                {
                    GUI.DrawTexture(STAR2, starOff);
                }
                if (star > 2)
                {
                    GUI.DrawTexture(STAR3, starOn);
                }
                else
                {
                    GUI.DrawTexture(STAR3, starOff);
                }
                // The player sees 1-based numbers, so index 9 is labelled 10 and drawn as stacked
                // digits.
                int TestNb = nbMission + 1;
                if (TestNb > 9)
                {
                    int dix = Mathf.FloorToInt(TestNb / 10);
                    OLDSR.y -= fontSize / 2f;
                    GUI.Label(OLDSR, dix.ToString(), "SelectLabel");
                    OLDSR.y += fontSize * 0.9f;
                    GUI.Label(OLDSR, (TestNb - (dix * 10)).ToString(), "SelectLabel");
                }
                else
                {
                    GUI.Label(OLDSR, TestNb.ToString(), "SelectLabel");
                }
            }
        }
    }
}

/*
 * Runs one level of a touch-driven parking game as a small state machine kept in the shared
 * Communicator's gameState: 0 waits for a tap, 1 is driving, 4 shows the end screen and 5 is
 * paused. Start sizes the GUI to the screen, sets the lighting, resets the shared state and starts
 * the loading shutter rising. Update then looks up scene objects that appear late and sends each
 * frame to the handler for the current state. Parking, crashing and end-screen taps move the game
 * between states, and scene changes always go through MoveShutterDown so the shutter falls before
 * the next scene loads.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using Analytics;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Shared per-level state read and written by every handler; it is replaced through
    /// DestroyInstance before each scene change.
    /// </summary>
    private Communicator stats;

    /// <summary>
    /// Start compares this against 90: only levels up to 90 get the fixed ambient colour and the
    /// directional-light changes.
    /// </summary>
    public int level;

    public GUITexture restartButton;
    public GUITexture nextLevelButton;
    public GUITexture mainMenuButton;
    public GUITexture missionEndScreen;
    public GUIText missionEndText;
    public GUITexture missionStars;
    public GUIText missionEndTime;
    public GUIText tapToStartText;
    public GUITexture tapToStartScreen;
    public GUIText timeElapsed;
    public GUITexture damage_1;
    public GUITexture damage_2;
    public GUITexture damage_3;
    public GUITexture restartOnScreenButton;
    public GUITexture changeCamera;
    /// <summary>
    /// Time limits in seconds for one, two and three stars. GameEndGuiActive checks starTime_3
    /// first, so the star grading assumes starTime_3 &lt; starTime_2 &lt; starTime_1.
    /// </summary>
    public float starTime_1;
    public float starTime_2;
    public float starTime_3;

    /// <summary>
    /// Indexed by star count 0 to 3, so GameEndGuiActive needs at least four entries.
    /// </summary>
    public Texture[] stars;
    public GameObject player;

    public GameObject cameraTarget;

    public GUITexture pauseButton;
    public GUIText pauseText;
    public GUIText levelNumber;

    public GameObject contentRequester;

    private BannerView bannerView;

    private InterstitialAd interstitial;

    public GameObject adContent;

    public GameObject loadingScreen;

    /// <summary>
    /// Update reads these flags to slide the loading screen toward y = 1 (up) or y = 0 (down);
    /// moveUp wins if both are set.
    /// </summary>
    public bool moveUp;
    public bool moveDown;

    /// <summary>
    /// Set by MoveShutterUp once the shutter has finished rising; until then state 0 ignores taps.
    /// </summary>
    public bool shutterMovedUp;

    public GameObject HUD;

    public GameObject pauseMenu;

    public GameObject steering;


    public GUITexture videoAd;
    public GUIText videoAdText;

    GameObject cockpitCameraLocation;

    void Start()
    {
        // Reset to 1 in case the previous scene left the game frozen; the shutter coroutine's
        // WaitForSeconds would not finish at 0.
        Time.timeScale = 1;

        loadingScreen = GameObject.FindGameObjectWithTag("LoadingScreen");

        if (loadingScreen != null)
        {
            loadingScreen.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        }

        HUD = GameObject.Find("HUD");
        pauseMenu = GameObject.FindGameObjectWithTag("PauseMenu");

        steering = GameObject.Find("Steering");

        if (pauseMenu != null)
        {
            pauseMenu.SetActive(false);
        }

        stats = Communicator.GetInstance();

        // Directional lights get intensity 0.4 and one of two warm tints chosen at random, each
        // with a 50% chance. Their shadows depend on the "graphics" preference: 0 or unset turns
        // shadows off, and any other value gives hard shadows.
        if (level <= 90)
        {
            RenderSettings.ambientLight = new Color(0.5058f, 0.5058f, 0.5058f);
        }

        adContent = GameObject.FindGameObjectWithTag("adsObject");

        CacheAllAds();

        Light[] lightSources = Light.FindObjectsOfType<Light>();

        foreach (Light lightSource in lightSources)
        {
            if (lightSource.enabled == true && lightSource.type == LightType.Directional && level <= 90)
            {
                lightSource.intensity = 0.4f;

                if (Random.Range(0, 2) == 0)
                {
                    lightSource.color = new Color(0.9725f, 0.8588f, 0.5725f);
                }
                else
                {
                    lightSource.color = new Color(0.9843f, 0.9803f, 0.8196f);
                }

                lightSource.shadowStrength = 1.0f;

                if (PlayerPrefs.GetInt("graphics", 0) == 0)
                {
                    lightSource.shadows = LightShadows.None;
                }
                else
                {
                    lightSource.shadows = LightShadows.Hard;
                }
            }
        }

        cameraTarget = GameObject.Find("CameraTarget");

        // Stores the build index of the current scene, not the level field.
        PlayerPrefs.SetInt("lastPlayedLevel", Application.loadedLevel);
        PlayerPrefs.Save();

        if (Application.loadedLevelName != "FreeRoam_Desert")
        {
			if(GoogleAnalytics.instance != null)
			{
           		GoogleAnalytics.instance.LogScreen("Level Started : " + level);
			}
        }
        else
        {
			if(GoogleAnalytics.instance != null)
			{
            	GoogleAnalytics.instance.LogScreen("Level Started : " + level + " Desert");
			}
        }

        // gameState 0 makes Update wait for tap-to-start once the shutter is up.
        stats.gameState = 0;
        stats.level = level;

        // level Complete Screen
        restartButton.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 15.0f, Screen.width / 15.0f);
        // The negative y inset hangs the square button downward from its anchor. Its size is a
        // fifteenth of the screen width, so 1280 px wide gives about 85 px.
        restartOnScreenButton.pixelInset = new Rect(0.0f, -1.0f * (Screen.width / 15.0f), Screen.width / 15.0f, Screen.width / 15.0f);
        // Puts the anchor 90 pixels below the top in viewport units, e.g. (720 - 90) / 720 = 0.875
        // on a 720 px tall screen. The damage icons, timer and camera button use the same formula.
        restartOnScreenButton.transform.localPosition = new Vector3(0.92f, (Screen.height - 90.0f) / Screen.height, 0.1f);

        nextLevelButton.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 15.0f, Screen.width / 15.0f);
        mainMenuButton.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 15.0f, Screen.width / 15.0f);

        missionEndScreen.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 1.875f, Screen.height / 1.25f);
        missionStars.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 3.7209f, Screen.height / 5.8181f);

        // Screen.width / 24 is integer division done before rounding, so a 1000 px width gives 41.
        missionEndText.fontSize = Mathf.RoundToInt(Screen.width / 24);
        missionEndTime.fontSize = Mathf.RoundToInt(Screen.width / 24);

        // Tap To Start
        tapToStartText.fontSize = Mathf.RoundToInt(Screen.width / 15);
        tapToStartScreen.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);

        damage_1.pixelInset = new Rect(0.0f, -1.0f * (Screen.height / 13.33f), Screen.width / 24, (Screen.height / 13.33f));
        damage_1.transform.position = new Vector3(damage_1.transform.position.x, (Screen.height - 90.0f) / Screen.height, damage_1.transform.position.x);

        damage_2.pixelInset = new Rect(0.0f, -1.0f * (Screen.height / 13.33f), Screen.width / 24, (Screen.height / 13.33f));
        damage_2.transform.position = new Vector3(damage_2.transform.position.x, (Screen.height - 90.0f) / Screen.height, damage_2.transform.position.x);

        damage_3.pixelInset = new Rect(0.0f, -1.0f * (Screen.height / 13.33f), Screen.width / 24, (Screen.height / 13.33f));
        damage_3.transform.position = new Vector3(damage_3.transform.position.x, (Screen.height - 90.0f) / Screen.height, damage_3.transform.position.x);

        // reward ads
        videoAd = GameObject.Find("VideoRewardAd_Button").guiTexture;
        videoAdText = GameObject.Find("VideoAdText").guiText;

        videoAd.gameObject.SetActive(false);
        videoAdText.gameObject.SetActive(false);

        videoAd.pixelInset = new Rect(0f, 0.0f, Screen.width / 15.0f, Screen.width / 15.0f);
        videoAdText.fontSize = Mathf.RoundToInt(Screen.width / 32f);

        // elapsed time
        timeElapsed.fontSize = Mathf.RoundToInt(Screen.width / 32);
        timeElapsed.transform.localPosition = new Vector3(0.04f, (Screen.height - 90.0f) / Screen.height, 0);

        //ChangeCameraButton
        changeCamera.pixelInset = new Rect(0.0f, -1.0f * (Screen.width / 15.0f), Screen.width / 15.0f, Screen.width / 15.0f);
        changeCamera.transform.localPosition = new Vector3(0.8f, (Screen.height - 90.0f) / Screen.height, 0);

        GameObject.Find("Level").guiText.fontSize = Mathf.RoundToInt(Screen.width / 32);
        // The label is the build index minus one, so the number shown depends on where the scene
        // sits in the build order.
        GameObject.Find("Level").guiText.text = "Level " + (Application.loadedLevel - 1);
        levelNumber = GameObject.Find("Level").guiText;
        levelNumber.transform.localPosition = new Vector3(0.01f, 0.74f, 0);
        levelNumber.gameObject.SetActive(false);

        // pause text
        pauseButton = GameObject.Find("PauseButton").guiTexture;
        pauseButton.transform.localPosition = new Vector3(0.44f, 0f, 0f);
        pauseButton.pixelInset = new Rect(0.0f, 0.0f, Screen.width / 15.0f, Screen.width / 15.0f);
        pauseText = GameObject.Find("Paused").guiText;
        pauseText.fontSize = Mathf.RoundToInt(Screen.width / 8);
        pauseButton.gameObject.SetActive(false);
        pauseText.gameObject.SetActive(false);

        // The shutter rises at 0.4 units per second in Update, so going from 0 to 1 takes the same
        // 2.5 s that MoveShutterUp waits.
        StartCoroutine(MoveShutterUp());

        // The HUD stays hidden until TapToStartActive turns it on.
        HUD.SetActive(false);

        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

        // The player, cockpit anchor, camera target and ad object may appear after Start, so they
        // are searched for every frame until found. The cockpit anchor is only searched for once a
        // player exists.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            if (cockpitCameraLocation == null && GameObject.FindGameObjectWithTag("cockpit") != null)
            {
                cockpitCameraLocation = GameObject.FindGameObjectWithTag("cockpit");
            }
        }

        if (cameraTarget == null)
        {
            cameraTarget = GameObject.Find("CameraTarget");
        }

        if (adContent == null)
        {
            adContent = GameObject.FindGameObjectWithTag("adsObject");

            // An ad object found late still gets its interstitial cached, as it would have in
            // Start.
            if (adContent != null)
            {
                CacheAllAds();
            }
        }

        // Only the handler for the current state runs. A handler that changes gameState sends the
        // next frame to a different handler.
        if (stats.gameState == 0)
        {
            if (shutterMovedUp == true)
            {
                TapToStartActive();
            }
        }

        if (stats.gameState == 1)
        {
            CheckIfCarIsParked();
            CheckIfCrashed();
            CalculateAndPrintTime();
            RestartOnScreenButtonActive();
            ChangeCameraButtonActive();

        }

        if (stats.gameState == 4)
        {
            GameEndButtonsTouchDetection();
        }

        if (stats.gameState == 5)
        {
            PauseMenuButtonsActive();

            // game pause 
        }


        if (moveUp == true)
        {
            if (loadingScreen != null)
            {
                // Uses scaled time, so the shutter stands still while timeScale is 0 (after
                // MoveShutterUp freezes the game) and moves again once MoveShutterDown sets it
                // back to 1.
                loadingScreen.transform.position = Vector3.MoveTowards(loadingScreen.transform.position, new Vector3(loadingScreen.transform.position.x, 1, loadingScreen.transform.position.z), 0.4f * Time.deltaTime);
            }
        }
        else if (moveDown == true)
        {
            if (loadingScreen != null)
            {
                loadingScreen.transform.position = Vector3.MoveTowards(loadingScreen.transform.position, new Vector3(loadingScreen.transform.position.x, 0, loadingScreen.transform.position.z), 0.4f * Time.deltaTime);
            }
        }

    }

    /// <summary>
    /// Shows the end screen with a Complete or Failed title and mutes the skid and engine sounds.
    /// Unlike GameEndGuiActive, it does not grade stars, show ads or save.
    /// </summary>
    public void ShowGameEndMenu(bool isSuccess)
    {

        GameObject.Find("SkidSound").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("EngineSound").GetComponent<AudioSource>().enabled = false;

        if (isSuccess)
        {
            missionEndText.text = "Complete";
            nextLevelButton.gameObject.SetActive(true);
        }

        else if (!isSuccess)
        {
            missionEndText.text = "Failed";
        }

        missionEndScreen.gameObject.SetActive(true);
        missionStars.gameObject.SetActive(true);
        missionEndText.gameObject.SetActive(true);
        missionEndTime.gameObject.SetActive(true);
        restartButton.gameObject.SetActive(true);
        mainMenuButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads only the first touch and acts when it lifts over a button. Each scene-changing button
    /// destroys the shared state before the shutter falls, and it returns at once so that one lift
    /// cannot trigger a second button.
    /// </summary>
    public void GameEndButtonsTouchDetection()
    {

        if (Input.touchCount > 0)
        {
            if (restartButton.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    stats.DestroyInstance();
                    StartCoroutine(MoveShutterDown(2));
                    return;
                }
            }

            if (mainMenuButton.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    stats.DestroyInstance();
                    StartCoroutine(MoveShutterDown(1));
                    return;
                }
            }

            if (nextLevelButton.HitTest(Input.GetTouch(0).position))
            {
                // The activeSelf check matters because HitTest still hits while the button is
                // hidden, which is the case after a crash.
                if (Input.GetTouch(0).phase == TouchPhase.Ended && nextLevelButton.gameObject.activeSelf == true)
                {
                    stats.DestroyInstance();

                    if (Application.loadedLevel != 71)// if not last level
                    {
                        StartCoroutine(MoveShutterDown(3));
                    }
                    else
                    {
                        StartCoroutine(MoveShutterDown(1));
                    }
                    return;
                }
            }

            // There is no return here, so a lift over the video button falls through to the end of
            // the method.
            if (videoAd.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended && videoAd.gameObject.activeSelf == true)
                {

                    ShowRewardedVideoAdsForSkipLevel();

                }
            }
        }


    }

    /// <summary>
    /// Success needs the front and rear triggers set together. The unlock only raises
    /// "levelCompleted" to the current build index + 1: finishing scene 5 stores 6 unless 6 or more
    /// is already stored.
    /// </summary>
    public void CheckIfCarIsParked()
    {
        if (stats.isRearTriggered == true && stats.isFrontTriggered == true)
        {
            if (PlayerPrefs.GetInt("levelCompleted") < Application.loadedLevel + 1)
            {
                PlayerPrefs.SetInt("levelCompleted", Application.loadedLevel + 1);
            }

            PlayerPrefs.Save();
            stats.gameState = 4;
            GameEndGuiActive();
            // Freezing time stops the timer and car, and keeps the star grading tied to this
            // moment.
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Each frame turns on at most the one damage icon that matches the crash count. The level ends
    /// only when the shared isCrashed flag is set, however many icons are showing.
    /// </summary>
    public void CheckIfCrashed()
    {
        if (stats.crashCount == 1 && !damage_1.gameObject.activeSelf)
        {
            damage_1.gameObject.SetActive(true);
        }
        else if (stats.crashCount == 2 && !damage_2.gameObject.activeSelf)
        {
            damage_2.gameObject.SetActive(true);
        }
        else if (stats.crashCount == 3 && !damage_3.gameObject.activeSelf)
        {
            damage_3.gameObject.SetActive(true);
        }

        if (stats.isCrashed == true)
        {
            stats.gameState = 4;
            GameEndGuiActive();
            Time.timeScale = 0;
        }
    }

    public void TapToStartActive()
    {
        // Any touch, or releasing Q on the keyboard, starts the level. The game is still frozen by
        // MoveShutterUp at this point, so timeScale goes back to 1 here.
        if (Input.touchCount > 0 || Input.GetKeyUp("q"))
        {
            stats.tapTopStartPressed = true;

            stats.gameState = 1;

            tapToStartScreen.gameObject.SetActive(false);
            tapToStartText.gameObject.SetActive(false);
            timeElapsed.gameObject.SetActive(true);
            restartOnScreenButton.gameObject.SetActive(true);
            changeCamera.gameObject.SetActive(true);
            pauseButton.gameObject.SetActive(true);
            levelNumber.gameObject.SetActive(true);

            Time.timeScale = 1;

            HUD.SetActive(true);
        }
    }

    public void CalculateAndPrintTime()
    {
        // Minutes and seconds are floored, not padded. For example, 125.6s reads "2 : 5", and 59.6s
        // reads "0 : 59".
        timeElapsed.text = Mathf.FloorToInt(Time.timeSinceLevelLoad / 60.0f) + " : " + Mathf.FloorToInt(Time.timeSinceLevelLoad % 60);
    }

    /// <summary>
    /// Ends the level: mutes the car, grades stars by elapsed time, chooses the title and ad, then
    /// records the completion time and saves. A time below starTime_3 gives 3 stars, below
    /// starTime_2 gives 2, below starTime_1 gives 1, and above starTime_1 gives 0 stars and the
    /// "Too Slow" title.
    /// </summary>
    public void GameEndGuiActive()
    {

        GameObject.Find("SkidSound").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("EngineSound").GetComponent<AudioSource>().enabled = false;

        HUD.SetActive(false);

        missionEndScreen.gameObject.SetActive(true);

        missionEndTime.text = timeElapsed.text;
        missionEndTime.gameObject.SetActive(true);

        if (Time.timeSinceLevelLoad < starTime_3)
        {
            missionStars.texture = stars[3];
            stats.numberOfStars = 3;
        }
        else if (Time.timeSinceLevelLoad < starTime_2)
        {
            missionStars.texture = stars[2];
            stats.numberOfStars = 2;
        }
        else if (Time.timeSinceLevelLoad < starTime_1)
        {
            missionStars.texture = stars[1];
            stats.numberOfStars = 1;
        }
        else if (Time.timeSinceLevelLoad > starTime_1)
        {
            missionStars.texture = stars[0];
            stats.numberOfStars = 0;
            missionEndText.text = "Too Slow";
        }

        // A crash overrides the time grade: the title becomes "Crashed" and the star image is
        // reset to zero stars further down. The shared numberOfStars keeps the value set by the
        // time grade.
        if (stats.isCrashed)
        {
            missionEndText.text = "Crashed";

            // The skip-level video is offered when the fail count is a multiple of 3; otherwise
            // the game-over ad is shown. The count then goes up, so counts of 1, 2 and 3 show the
            // ad, the ad and the video offer (if a video is ready).
            if (stats.saveGame.failCount % 3 == 0)
            {
                if (IsRewardedVideoAvailableForSkipLevel())
                {
                    videoAd.gameObject.SetActive(true);
                    videoAdText.gameObject.SetActive(true);
                }


            }
            else
            {
                ShowLevelFailedAd();
            }

            stats.saveGame.failCount++;
            stats.SaveDataToFile();

            missionStars.texture = stars[0];
        }
        else
        {
            ShowLevelCompleteAd();
        }

        missionStars.gameObject.SetActive(true);
        missionEndText.gameObject.SetActive(true);
        restartButton.gameObject.SetActive(true);
        mainMenuButton.gameObject.SetActive(true);

        if (!stats.isCrashed)
        {
            nextLevelButton.gameObject.SetActive(true);
        }

        // Rounded up to whole seconds, e.g. 42.3 s is saved as 43.
        stats.completionTime = Mathf.CeilToInt(Time.timeSinceLevelLoad);

        stats.SaveDataToFile();
    }

    /// <summary>
    /// Handles the driving-time buttons. Releasing R, or lifting a touch on the on-screen restart
    /// button, raises the car 5 units and zeroes its rotation without reloading the scene. The
    /// pause button moves the game to state 5 and freezes time.
    /// </summary>
    public void RestartOnScreenButtonActive()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 5.0f, player.transform.position.z);
            player.transform.eulerAngles = new Vector3(0, 0, 0);
        }

        if (Input.touchCount > 0)
        {
            if (restartOnScreenButton.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 5.0f, player.transform.position.z);
                    player.transform.eulerAngles = new Vector3(0, 0, 0);
                }
            }

            if (pauseButton.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    stats.gameState = 5;
                    steering.SetActive(false);
                    pauseMenu.SetActive(true);
                    Time.timeScale = 0;
                }
            }
        }
    }

    /// <summary>
    /// The keyboard and the button cycle differently. Pressing C goes -2, -1, 0, 1, 2 and then back
    /// to -2 when the value reaches 3. Taps go up to 4, the cockpit view, before wrapping to -2.
    /// The switch block below reapplies the chosen view every frame.
    /// </summary>
    public void ChangeCameraButtonActive()
    {
        if (Input.GetKeyUp(KeyCode.C))
        {
            stats.currentCameraState++;

            if (stats.currentCameraState == 3)
            {
                stats.currentCameraState = -2;
            }
        }

        if (Input.touchCount > 0)
        {
            if (changeCamera.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    stats.currentCameraState++;

                    if (stats.currentCameraState > 4)
                    {
                        stats.currentCameraState = -2;
                    }
                }
            }
        }

        if (stats.currentCameraState == 1)
        {
            Camera.main.gameObject.SendMessage("EnableFollow");
            Camera.main.gameObject.transform.parent = null;
            // States 1 to 3 turn the follow target 90, -90 and 180 degrees around y, giving side
            // and rear views.
            cameraTarget.transform.localEulerAngles = new Vector3(0, 90, 0);

            PlayerPrefs.SetInt("ChangeCamera", 1);
            PlayerPrefs.SetInt("CameraId", 0);
            PlayerPrefs.Save();
        }
        else if (stats.currentCameraState == 2)
        {
            Camera.main.gameObject.SendMessage("EnableFollow");
            Camera.main.gameObject.transform.parent = null;
            cameraTarget.transform.localEulerAngles = new Vector3(0, -90, 0);
        }
        else if (stats.currentCameraState == 3)
        {
            Camera.main.gameObject.SendMessage("EnableFollow");
            Camera.main.gameObject.transform.parent = null;
            cameraTarget.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if (stats.currentCameraState == 4)
        {
            // The cockpit view stops the follow script and parents the camera to the cockpit
            // anchor found in Update, zeroing its local position and rotation so it sits exactly
            // on the anchor.
            Camera.main.gameObject.SendMessage("DisableFollow");
            Camera.main.gameObject.transform.parent = cockpitCameraLocation.transform;
            Camera.main.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            Camera.main.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else if (stats.currentCameraState == -2)
        {
            Camera.main.gameObject.SendMessage("EnableFollow");
            Camera.main.gameObject.transform.parent = null;
            cameraTarget.transform.localEulerAngles = new Vector3(0, 0, 0);

            PlayerPrefs.SetInt("ChangeCamera", 1);
            PlayerPrefs.SetInt("CameraId", 4);
            PlayerPrefs.Save();

        }
        else if (stats.currentCameraState == -1)
        {
            Camera.main.gameObject.SendMessage("EnableFollow");
            Camera.main.gameObject.transform.parent = null;
            cameraTarget.transform.localEulerAngles = new Vector3(0, 0, 0);

            PlayerPrefs.SetInt("ChangeCamera", 1);
            PlayerPrefs.SetInt("CameraId", 5);
            PlayerPrefs.Save();
        }
        else if (stats.currentCameraState == 0)
        {
            Camera.main.gameObject.SendMessage("EnableFollow");
            Camera.main.gameObject.transform.parent = null;

            PlayerPrefs.SetInt("ChangeCamera", 1);
            PlayerPrefs.SetInt("CameraId", 0);
            PlayerPrefs.Save();

            cameraTarget.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Each ad helper only acts when the ad object is known. Otherwise it looks the object up and
    /// does nothing more on that call, so the next call can use it.
    /// </summary>
    public void CacheAllAds()
    {
        if (adContent != null)
        {
            adContent.SendMessage("CacheInterstitialNew");
        }
        else
        {
            adContent = GameObject.FindGameObjectWithTag("adsObject");
        }
    }

    public void ShowLevelCompleteAd()
    {
        if (adContent != null)
        {
            adContent.SendMessage("ShowAdsLevelComplete");
        }
        else
        {
            adContent = GameObject.FindGameObjectWithTag("adsObject");
        }
    }

    public void ShowLevelFailedAd()
    {
        if (adContent != null)
        {
            adContent.SendMessage("ShowAdsGameOver");
        }
        else
        {
            adContent = GameObject.FindGameObjectWithTag("adsObject");
        }
    }

    public void ShowAdsOnMainMenu()
    {
        if (adContent != null)
        {
            adContent.SendMessage("ShowAdsMainMenu");
        }
        else
        {
            adContent = GameObject.FindGameObjectWithTag("adsObject");
        }
    }

    /// <summary>
    /// Returns false when there is no ad object. Otherwise it asks the ad script for a ready
    /// skip-level video.
    /// </summary>
    public bool IsRewardedVideoAvailableForSkipLevel()
    {
        if (adContent == null)
        {
            return false;
        }

        return adContent.GetComponent<GoogleMobileAdsDemoScript>().HasSkipLevelRewardedVideo();
    }

    public void ShowRewardedVideoAdsForSkipLevel()
    {
        adContent.SendMessage("ShowSkipLevelRewardedVideo");
    }

    /// <summary>
    /// After 2.5 s the shutter is up, and the game freezes until TapToStartActive sets timeScale
    /// back to 1.
    /// </summary>
    IEnumerator MoveShutterUp()
    {
        moveUp = true;
        moveDown = false;

        yield return new WaitForSeconds(2.5f);

        shutterMovedUp = true;

        Time.timeScale = 0;
    }


    /// <summary>
    /// id 1 loads scene index 1, id 2 reloads the current scene and id 3 loads the next build
    /// index. timeScale is set to 1 first because from a paused or ended state the shutter would
    /// not move and WaitForSeconds would never finish.
    /// </summary>
    IEnumerator MoveShutterDown(int id)
    {
        Time.timeScale = 1;
        moveUp = false;
        moveDown = true;

        yield return new WaitForSeconds(2.5f);
        if (pauseMenu != null)
            pauseMenu.SetActive(true);

        if (id == 1)
        {
            Application.LoadLevel(1);
        }
        else if (id == 2)
        {
            Application.LoadLevel(Application.loadedLevelName);
        }

        else if (id == 3)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    public void PauseButtonPressed()
    {
        pauseMenu.SetActive(true);
    }

    /// <summary>
    /// Pause menu children are read by position: child 0 resumes, child 1 restarts and child 2 goes
    /// to the main menu. Resuming restores state 1, time and steering. The other two destroy the
    /// shared state before the shutter falls, as the end-screen buttons do.
    /// </summary>
    public void PauseMenuButtonsActive()
    {
        if (Input.touchCount > 0)
        {
            if (pauseMenu.transform.GetChild(0).gameObject.guiTexture.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    pauseMenu.SetActive(false);
                    stats.gameState = 1;
                    Time.timeScale = 1;
                    steering.SetActive(true);
                }
            }

            if (pauseMenu.transform.GetChild(1).gameObject.guiTexture.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    stats.DestroyInstance();

                    StartCoroutine(MoveShutterDown(2));
                }
            }

            if (pauseMenu.transform.GetChild(2).gameObject.guiTexture.HitTest(Input.GetTouch(0).position))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    stats.DestroyInstance();
                    StartCoroutine(MoveShutterDown(1));
                }
            }
        }
    }

    /// <summary>
    /// Uses the same keep-the-highest rule for "levelCompleted" as CheckIfCarIsParked. It also
    /// swaps the video-ad button for the next-level button, so the end screen can move on even
    /// after a crash.
    /// </summary>
    public void UnlockNextLevel()
    {
        if (PlayerPrefs.GetInt("levelCompleted") < Application.loadedLevel + 1)
        {
            PlayerPrefs.SetInt("levelCompleted", Application.loadedLevel + 1);
        }

        PlayerPrefs.Save();

        videoAd.gameObject.SetActive(false);
        videoAdText.gameObject.SetActive(false);
        nextLevelButton.gameObject.SetActive(true);
    }
}

/// <summary>
/// Save data holding one slot per level for star count, completion time and status, with 46 slots
/// in each array.
/// </summary>
[System.Serializable]
public class GameStats
{
    public int totalNumberOfStars;
    public int[] numberOfStars = new int[46];
    public int[] completionTime = new int[46];
    public int[] levelStatus = new int[46];
    /// <summary>
    /// Starts at 1, so the first two fails after a fresh save give non-multiples of 3 in
    /// GameEndGuiActive's check.
    /// </summary>
    public int failCount = 1;

    public bool isInappDone;
}

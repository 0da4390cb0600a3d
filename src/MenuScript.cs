/*
 * Drives the main menu. A loading shutter slides up on start and down before a scene loads, and
 * the level, car and settings panels are switched on and off. Ad requests go to an object tagged
 * adsObject through SendMessage. Level choices are gated by the saved levelCompleted count, and
 * settings and choices live in PlayerPrefs. The menu panel is hidden in Awake and shown only after
 * MoveShutterUp's 2.5-second wait, and each shutter-down coroutine likewise waits 2.5 seconds
 * before loading the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class MenuScript : MonoBehaviour 
{
	public Communicator stats;
	public GameObject mainMenuPanel;
	public GameObject levelMenuPanel;
	public GameObject musicObject;
	public int selectedLevel;
	public Slider volumeSlider;
	public GameObject[] subLevelScreens;
	/// <summary>
	/// Indexes both subLevelScreens and cameraPositions. The arrow methods wrap it, and it is saved
	/// as carid when a free-roam scene loads.
	/// </summary>
	public int currentSubScreen;
	public Transform[] cameraPositions;
	public GameObject adContent;

	/// <summary>
	/// Read by Update to slide the shutter; the coroutines set one and clear the other.
	/// </summary>
	private bool moveUp, moveDown;
	private bool shutterMovedUp;

	public GameObject loadingScreen;
	public GameObject pauseMenu;
	public GameObject carSelectionMenu;

	public GameObject rateWindow;

	private void Awake() 
	{
		mainMenuPanel.SetActive(false);	
	}

	private void Start()
	{
		adContent = GameObject.FindGameObjectWithTag("adsObject");

		loadingScreen = GameObject.FindGameObjectWithTag ("LoadingScreen");
		pauseMenu = GameObject.FindGameObjectWithTag ("PauseMenu");

		if(pauseMenu != null)
		{
			// Hidden while in the menu; the shutter-down coroutines turn it back on just before
			// the next scene loads.
			pauseMenu.SetActive(false);
		}

		if(loadingScreen != null)
		{
			// Stretches the shutter texture over the whole screen at the current resolution.
			loadingScreen.guiTexture.pixelInset = new Rect (0f, 0f, Screen.width, Screen.height);
		}

		// Defaults to level 1 when nothing has been played yet.
		selectedLevel = PlayerPrefs.GetInt ("lastPlayedLevel", 1);

		volumeSlider.value = PlayerPrefs.GetFloat ("music", 0.5f);

		stats = Communicator.GetInstance ();

		adContent = GameObject.FindGameObjectWithTag("adsObject");

		StartCoroutine (MoveShutterUp ());

		CacheAllAds ();

		ShowRewardVodeoAdOnMainMenu ();
	}

	private void Update()
	{
		// The ads object may appear after this scene starts; once it is found here, its
		// interstitial is cached.
		if(adContent == null)
		{
			adContent = GameObject.FindGameObjectWithTag ("adsObject");

			if(adContent != null)
			{
				CacheAllAds ();
			}
		}

		if(moveUp)
		{
			if(loadingScreen != null)
			{
				// Moves the shutter toward y = 1 at 0.4 units a second, so a rise from y = 0 takes
				// the same 2.5 seconds the coroutines wait.
				loadingScreen.transform.position = Vector3.MoveTowards(loadingScreen.transform.position, new Vector3(loadingScreen.transform.position.x, 1f, loadingScreen.transform.position.z), 0.4f * Time.deltaTime);
			}
		}
		else if(moveDown)
		{
			if(loadingScreen != null)
			{
				loadingScreen.transform.position = Vector3.MoveTowards(loadingScreen.transform.position, new Vector3(loadingScreen.transform.position.x, 0f, loadingScreen.transform.position.z), 0.4f * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Graphics levels are stored as 0, 1 and 2 under the graphics key; these methods only save the
	/// choice.
	/// </summary>
	public void SetLowGraphics()
	{
		PlayerPrefs.SetInt ("graphics", 0);

		PlayerPrefs.Save ();
	}

	public void SetMediumGraphics()
	{
		PlayerPrefs.SetInt ("graphics", 1);
		
		PlayerPrefs.Save ();
	}

	public void SetHighGraphics()
	{
		PlayerPrefs.SetInt ("graphics", 2);
		
		PlayerPrefs.Save ();
	}

	public void LoadLevel()
	{
		if(selectedLevel != 0)
		{
			// levelCompleted defaults to 2, so with nothing saved only level 1 passes (1 <= 2 -
			// 1). Level n loads build index n + 1, so level 1 opens scene 2, and level 0 loads
			// nothing.
			if(selectedLevel <= PlayerPrefs.GetInt("levelCompleted", 2) - 1)
			{
				Application.LoadLevel (selectedLevel + 1);
			}
		}
	}

	public void DisableMainMenu()
	{
		mainMenuPanel.SetActive (false);
	}

	public void EnableMainMenu()
	{
		mainMenuPanel.SetActive (true);
	}

	public void DisableLevelMenu()
	{
		HideSubLevelWindows ();

		levelMenuPanel.SetActive (false);
	}

	public void EnableCarsMenu()
	{
		carSelectionMenu.SetActive (true);
	}

	public void DisableCarsMenu()
	{
		carSelectionMenu.SetActive (false);
	}

	public void EnableLevelMenu()
	{
		levelMenuPanel.SetActive (true);

		subLevelScreens [currentSubScreen].SetActive (true);
	}

	public void SetLevelId(int id)
	{
		// The same unlock gate as LoadLevel; a locked level is ignored and no panel changes.
		if(id <= PlayerPrefs.GetInt("levelCompleted", 2) - 1)
		{
			selectedLevel = id;

			StartCoroutine (MoveShutterDown());

			HideSubLevelWindows();
		
			mainMenuPanel.SetActive (false);

			levelMenuPanel.SetActive (false);
		}
	}

	public void FreeModeSelected()
	{
		StartCoroutine (MoveShutterDownForFreeRoaming());

		HideSubLevelWindows();
		
		mainMenuPanel.SetActive (false);
		
		levelMenuPanel.SetActive (false);
	}

	public void FreeModeDesertSelected()
	{
		StartCoroutine (MoveShutterDownForFreeRoamingDesert());

		HideSubLevelWindows();
		
		mainMenuPanel.SetActive (false);
		
		levelMenuPanel.SetActive (false);
	}

	public void ContinuePressed()
	{
		// The saved value is used directly as a build index here, whereas LoadLevel adds one to
		// selectedLevel. With nothing saved, scene 2 opens.
		if(PlayerPrefs.GetInt("lastPlayedLevel", 0) == 0)
		{
			// new game
			
			Application.LoadLevel(2);
		}
		else
		{
			// continue
			
			Application.LoadLevel(PlayerPrefs.GetInt("lastPlayedLevel", 0));
		}
	}

	/// <summary>
	/// Saves the volume and applies it to the music source at once; Start restores the slider from
	/// the same key, defaulting to 0.5.
	/// </summary>
	public void SetMusicVolume(float volume)
	{
		Debug.Log (volume);

		PlayerPrefs.SetFloat ("music", volume);
		
		PlayerPrefs.Save ();

		musicObject.GetComponent<AudioSource>().volume = volume;
	}

	/// <summary>
	/// Only saved; nothing in this class applies it.
	/// </summary>
	public void SetSoundVolume(float volume)
	{
		PlayerPrefs.SetFloat ("sound", volume);
		
		PlayerPrefs.Save ();
	}

	public void MoreGameClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	/// <summary>
	/// Hides the current camera position and shows the next one. Past the last sub screen it wraps
	/// to 0; with 3 screens, index 2 becomes 3, the last camera position is hidden, and the index
	/// resets to 0. Both arrays need at least subLevelScreens.Length entries.
	/// </summary>
	public void RightArrowPressed()
	{
		currentSubScreen += 1;

		if(currentSubScreen < subLevelScreens.Length)
		{
			cameraPositions[currentSubScreen - 1].gameObject.SetActive(false);
		}
		else
		{
			cameraPositions[cameraPositions.Length - 1].gameObject.SetActive(false);

			currentSubScreen = 0;
		}

		cameraPositions [currentSubScreen].gameObject.SetActive (true);
	}

	/// <summary>
	/// Mirror of RightArrowPressed: from 0 it hides entry 0 and wraps to subLevelScreens.Length -
	/// 1.
	/// </summary>
	public void LeftArrowPressed()
	{
		currentSubScreen -= 1;

		if(currentSubScreen > -1)
		{
			cameraPositions[currentSubScreen + 1].gameObject.SetActive(false);
		}
		else
		{
			cameraPositions[0].gameObject.SetActive(false);

			currentSubScreen = subLevelScreens.Length - 1;
		}

		cameraPositions [currentSubScreen].gameObject.SetActive (true);
	}

	public void HideSubLevelWindows()
	{
		for(int i = 0; i < subLevelScreens.Length; i++)
		{
			subLevelScreens[i].SetActive(false);
		}
	}

	public void HideVehicles()
	{
		for(int i = 0; i < cameraPositions.Length; i++)
		{
			cameraPositions[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Like the other ad methods, this sends its message only when the ads object is known.
	/// Otherwise it just looks the object up again, so that call shows nothing.
	/// </summary>
	public void CacheAllAds()
	{
		if(adContent != null)
		{
			adContent.SendMessage ("CacheInterstitialNew");
		}
		else
		{
			adContent = GameObject.FindGameObjectWithTag("adsObject");
		}
	}

	public void ShowMainMenuAd()
	{
		if(adContent != null)
		{
			adContent.SendMessage ("ShowAdsMainMenu");
		}
		else
		{
			adContent = GameObject.FindGameObjectWithTag("adsObject");
		}
	}

	public void ShowMoreGamesAd()
	{
		if(adContent != null)
		{
			adContent.SendMessage ("Show_More_Apps");
		}
		else
		{
			adContent = GameObject.FindGameObjectWithTag("adsObject");
		}
	}

	public void ShowRewardVodeoAdOnMainMenu()
	{
		if(adContent != null)
		{
			adContent.SendMessage ("ShowRewardedVideoOnMainMenu");
		}
		else
		{
			adContent = GameObject.FindGameObjectWithTag("adsObject");
		}
	}

	/// <summary>
	/// After the shutter has had 2.5 seconds to rise, shows the main menu and, if CanShowRateWindow
	/// allows, the rate window.
	/// </summary>
	IEnumerator MoveShutterUp()
	{
		moveUp = true;
		
		moveDown = false;
		
		yield return new WaitForSeconds(2.5f);

		shutterMovedUp = true;

		mainMenuPanel.SetActive (true);

		if(CanShowRateWindow() == true)
		{
			rateWindow.SetActive(true);
		}
	}

	IEnumerator MoveShutterDown()
	{
		// Set first because WaitForSeconds runs on scaled time; with timeScale left at 0 from a
		// pause, the wait would never finish.
		Time.timeScale = 1f;

		moveUp = false;
		
		moveDown = true;
		
		yield return new WaitForSeconds(2.5f);

		// The pause menu comes from the bootstrap scene and may be missing.
		if(pauseMenu != null)
			pauseMenu.SetActive (true);

		LoadLevel ();
	}

	IEnumerator MoveShutterDownForFreeRoaming()
	{
		Time.timeScale = 1f;

		moveUp = false;
		
		moveDown = true;
		
		yield return new WaitForSeconds(2.5f);

		if(pauseMenu != null)
			pauseMenu.SetActive (true);

		LoadFreeMode ();
	}

	IEnumerator MoveShutterDownForFreeRoamingDesert()
	{
		Time.timeScale = 1f;
		
		moveUp = false;
		
		moveDown = true;
		
		yield return new WaitForSeconds(2.5f);
		
		if(pauseMenu != null)
			pauseMenu.SetActive (true);
		
		LoadFreeModeDesert ();
	}

	public void RateStartPressed(int stars)
	{
		// 4 or 5 stars open the store page; every rating is thanked and not asked again.
		if(stars >= 4)
		{
			OpenRateURL ();
		}

		ShowThanksWindows ();
	}

	/// <summary>
	/// Only saves Rated = 1, which makes CanShowRateWindow return false from then on.
	/// </summary>
	public void ShowThanksWindows()
	{
		PlayerPrefs.SetInt ("Rated", 1);
		
		PlayerPrefs.Save ();
	}

	public void OpenRateURL()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.CarParkingFree");
	}

	public void OpenFacebookPage()
	{
		Application.OpenURL ("https://www.facebook.com/SampleStudio");
	}

	public bool CanShowRateWindow()
	{
		// True only after more than 6 completed levels, with no rating saved and rateWindowShown
		// still false on the Communicator. A true result sets that flag itself, so the next call
		// returns false.
		if(PlayerPrefs.GetInt("levelCompleted", 0) > 6 && PlayerPrefs.GetInt("Rated", 0) == 0 && stats.rateWindowShown == false)
		{
			stats.rateWindowShown = true;

			return true;
		}

		return false;
	}

	public void LoadFreeMode()
	{
		// The car picked with the arrows is saved as carid before the free-roam scene loads by
		// name.
		PlayerPrefs.SetInt ("carid", currentSubScreen);
		PlayerPrefs.Save ();

		Application.LoadLevel ("FreeRoam");
	}

	public void LoadFreeModeDesert()
	{
		PlayerPrefs.SetInt ("carid", currentSubScreen);
		PlayerPrefs.Save ();
		
		Application.LoadLevel ("FreeRoam_Desert");
	}

	public void ShowChartboostAd()
	{
		adContent.SendMessage ("ShowChartboostAd");
	}

	public void ShowUnityAdsAd()
	{
		adContent.SendMessage ("ShowUnityAdsAd");
	}

	public void ShowAdmobAd()
	{
		adContent.SendMessage ("ShowAdmobAd");
	}
}

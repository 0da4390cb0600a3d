/*
 * Drives the boot and main menu scenes through a simulated host, advancing time frame by frame and
 * checking loaded scene names, panel visibility, saved preferences and logged calls. Each test
 * starts from the first scene or from the Menu helper and calls the menu's public methods as
 * buttons would. It then uses Host.Run with chosen second counts to bracket when a delayed scene
 * load or panel appears. Preferences set before loading stand for a returning player, a
 * finished-level count or saved volumes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstLaunchAsksForGraphicsThenLoadsTheMenu ()
	{
		Host.LoadFirstScene ();
		// On a fresh run, one frame shows the choice canvas and already stores isFirstTime as 1,
		// so the next launch skips the choice.
		Host.Frame ();
		Assert.NotNull (GameObject.Find ("Canvas_2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("isFirstTime"));
		Assert.Equal (0, PlayerPrefs.GetInt ("graphics"));

		Find<BootStrapLevel> ().SetMediumGraphics ();
		// The boot scene is still loaded at 0.9 s and the menu is loaded 0.2 s later, which
		// brackets the delayed load after choosing between 0.9 and 1.1 s; medium is stored as
		// graphics value 1.
		Host.Run (0.9f);
		Assert.Equal ("BootStrap", Application.loadedLevelName);
		Host.Run (0.2f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("graphics"));
		MenuScript menu = Find<MenuScript> ();
		Assert.True (menu.loadingScreen && menu.pauseMenu);
	}

	[Fact]
	public void LaterLaunchGoesStraightToTheMenu ()
	{
		PlayerPrefs.SetInt ("isFirstTime", 1);
		Host.LoadFirstScene ();
		Host.Frame ();
		// With isFirstTime already 1 the graphics canvas never appears and the same delayed menu
		// load follows.
		Assert.Null (GameObject.Find ("Canvas_2"));
		Host.Run (1.1f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadMenuLevelHidesTheChoiceAndLoadsTheMenu ()
	{
		Host.LoadFirstScene ();
		Host.Frame ();
		Find<BootStrapLevel> ().LoadMenuLevel ();
		// The choice canvas is gone at once, before any further frame runs.
		Assert.Null (GameObject.Find ("Canvas_2"));
		Host.Run (1.1f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuShowsAfterTheShutterAndSwitchesPanelsAndVehicles ()
	{
		PlayerPrefs.SetInt ("isFirstTime", 1);
		Host.LoadFirstScene ();
		// The panel is still hidden 1.2 s after launch and shown by 3.8 s, which brackets the
		// shutter delay after the menu loads.
		Host.Run (1.2f);
		MenuScript menu = Find<MenuScript> ();
		Assert.False (menu.mainMenuPanel.activeSelf);
		Host.Run (2.6f);
		Assert.True (menu.mainMenuPanel.activeSelf);
		Assert.False (menu.rateWindow.activeSelf);

		menu.EnableLevelMenu ();
		Assert.True (menu.levelMenuPanel.activeSelf && menu.subLevelScreens [0].activeSelf);
		menu.DisableLevelMenu ();
		Assert.False (menu.levelMenuPanel.activeSelf || menu.subLevelScreens [0].activeSelf);
		menu.EnableCarsMenu ();
		Assert.True (menu.carSelectionMenu.activeSelf);
		menu.DisableCarsMenu ();
		menu.DisableMainMenu ();
		Assert.False (menu.carSelectionMenu.activeSelf || menu.mainMenuPanel.activeSelf);
		menu.EnableMainMenu ();
		Assert.True (menu.mainMenuPanel.activeSelf);

		// The arrows cycle the vehicles both ways, wrapping at the ends.
		menu.RightArrowPressed ();
		// Worked through: right from 0 gives 1 and right again wraps to 0, so there are two
		// vehicles; left from 0 wraps to 1, and only the camera at the current index stays active.
		Assert.Equal (1, menu.currentSubScreen);
		Assert.True (menu.cameraPositions [1].gameObject.activeSelf && !menu.cameraPositions [0].gameObject.activeSelf);
		menu.RightArrowPressed ();
		Assert.Equal (0, menu.currentSubScreen);
		Assert.True (menu.cameraPositions [0].gameObject.activeSelf && !menu.cameraPositions [1].gameObject.activeSelf);
		menu.LeftArrowPressed ();
		Assert.Equal (1, menu.currentSubScreen);
		menu.HideVehicles ();
		Assert.False (menu.cameraPositions [1].gameObject.activeSelf);
		menu.subLevelScreens [1].SetActive (true);
		menu.HideSubLevelWindows ();
		Assert.False (menu.subLevelScreens [1].activeSelf);
	}

	[Fact]
	public void RateWindowShowsOnceAfterSixLevelsUntilRated ()
	{
		// Seven completed levels is past the six-level threshold, so the window opens on load, and
		// once shown CanShowRateWindow turns false.
		PlayerPrefs.SetInt ("levelCompleted", 7);
		MenuScript menu = Menu ();
		Assert.True (menu.rateWindow.activeSelf);
		Assert.False (menu.CanShowRateWindow ());

		Stats.rateWindowShown = false;
		// Clearing the shown flag isolates the Rated preference: after any rating the window still
		// cannot show.
		menu.RateStartPressed (2);
		Assert.False (menu.CanShowRateWindow ());
	}

	[Fact]
	public void RatingOpensTheStoreOnlyForFourOrFiveStars ()
	{
		MenuScript menu = Menu ();
		// Three stars stores Rated but logs no OpenURL; only four stars leads to the store link
		// being opened.
		menu.RateStartPressed (3);
		Assert.Equal (1, PlayerPrefs.GetInt ("Rated"));
		Assert.DoesNotContain (Host.log, l => l.StartsWith ("OpenURL"));
		menu.RateStartPressed (4);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.samplestudio.CarParkingFree", Host.log);
	}

	[Fact]
	public void LinksOpenAndQuitCloses ()
	{
		MenuScript menu = Menu ();
		menu.OpenFacebookPage ();
		menu.MoreGameClicked ();
		Assert.Contains ("OpenURL https://www.facebook.com/SampleStudio", Host.log);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Host.log);
		Find<ApplicationManager> ().Quit ();
		Assert.True (Host.quit);
	}

	[Fact]
	public void LevelChoiceLoadsOnlyUnlockedLevels ()
	{
		MenuScript menu = Menu ();
		menu.EnableLevelMenu ();
		Host.Frame ();
		// With no saved progress, level 1 is drawn green as unlocked and level 2 red as locked.
		Assert.Equal (Color.green, GameObject.Find ("LevelLabel_1").GetComponent<Text> ().color);
		Assert.Equal (Color.red, GameObject.Find ("LevelLabel_2").GetComponent<Text> ().color);

		menu.SetLevelId (2);
		// A locked id leaves the scene and the level panel unchanged even after 2.6 s.
		Host.Run (2.6f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.True (menu.levelMenuPanel.activeSelf);

		menu.SetLevelId (1);
		Assert.False (menu.levelMenuPanel.activeSelf || menu.mainMenuPanel.activeSelf);
		// Picking level 1 hides both panels at once, and the scene switch lands between 2.4 and
		// 2.6 s.
		Host.Run (2.4f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Host.Run (0.2f);
		Assert.Equal ("Level1", Application.loadedLevelName);

		// A menu loaded on its own has no pause menu; a level picked there still loads.
		Host.Reset ();
		// Loading MainMenu directly after a reset gives a menu without the pause menu, yet
		// SetLevelId still has to load the level.
		Scenes.Register ();
		Application.LoadLevel ("MainMenu");
		Host.Run (2.6f);
		Find<MenuScript> ().SetLevelId (1);
		Host.Run (2.6f);
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueLoadsTheLastPlayedLevel ()
	{
		// Here stored level 3 loads the scene named Level2.
		PlayerPrefs.SetInt ("lastPlayedLevel", 3);
		Menu ().ContinuePressed ();
		Host.Frame ();
		Assert.Equal ("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void FreeRoamStoresTheCarAndLoadsItsScene ()
	{
		MenuScript menu = Menu ();
		menu.RightArrowPressed ();
		// The right arrow first selects vehicle 1; the free-roam scene then holds a Player-tagged
		// object carrying CarScript.
		menu.FreeModeSelected ();
		Host.Run (2.6f);
		Assert.Equal ("FreeRoam", Application.loadedLevelName);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Player").GetComponent<CarScript> ());
		Menu ().FreeModeDesertSelected ();
		Host.Run (2.6f);
		Assert.Equal ("FreeRoam_Desert", Application.loadedLevelName);
		// The desert variant logs a level-start entry with level 0 and the Desert name.
		Assert.Contains (Host.log, l => l.Contains ("Level Started : 0 Desert"));
	}

	[Fact]
	public void SettingsStoreGraphicsAndVolumes ()
	{
		PlayerPrefs.SetFloat ("music", 0.3f);
		MenuScript menu = Menu ();
		// The slider starts from the saved music value when the menu loads.
		Assert.Equal (0.3f, menu.volumeSlider.value);
		menu.SetMusicVolume (0.8f);
		Assert.Equal (0.8f, PlayerPrefs.GetFloat ("music"));
		Assert.Equal (0.8f, menu.musicObject.GetComponent<AudioSource> ().volume);
		menu.SetSoundVolume (0.4f);
		Assert.Equal (0.4f, PlayerPrefs.GetFloat ("sound"));
		// The graphics presets store 2 for high and 0 for low, next to 1 for medium.
		menu.SetHighGraphics ();
		Assert.Equal (2, PlayerPrefs.GetInt ("graphics"));
		menu.SetLowGraphics ();
		Assert.Equal (0, PlayerPrefs.GetInt ("graphics"));
	}
}

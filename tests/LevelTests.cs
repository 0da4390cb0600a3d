/*
 * Checks the level flow from start to end screen: the timer and star rating, saving results to
 * file and reading them back, bump and crash counting, the skip-level video after failures, the
 * end-screen and pause buttons, camera views and ad messages. Each test begins a level through
 * GameTest.Play and drives it with Park, Crash and taps. It advances time with Host.Run or
 * Host.Frame, then reads the controller, Stats, PlayerPrefs and the host log.
 */
using Assets.Scripts;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ParkingEndsTheLevelWithStarsAndUnlocksTheNext ()
	{
		PlayerPrefs.SetInt ("graphics", 1);
		GameController game = Play (1);
		Light sun = GameObject.Find ("Sun").GetComponent<Light> ();
		Assert.Equal (LightShadows.Hard, sun.shadows);
		Assert.Equal (0.4f, sun.intensity);
		Assert.Equal (2, PlayerPrefs.GetInt ("lastPlayedLevel"));
		Assert.Contains ("Analytics screen: Level Started : 1", Host.log);
		Assert.Equal (1, Stats.gameState);
		Assert.True (GameObject.Find ("HUD") && game.timeElapsed.gameObject.activeSelf);

		Host.Run (1);
		Park ();
		// Parked one second in, the level ends with 3 stars, saves progress 3 (one above the level
		// finished) and freezes time with timeScale 0.
		Assert.Equal ("Complete", game.missionEndText.text);
		Assert.Same (game.stars [3], game.missionStars.texture);
		Assert.True (game.nextLevelButton.gameObject.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("levelCompleted"));
		Assert.Equal (0, Time.timeScale);
	}

	[Theory]
	[InlineData (25, 2, "Complete")]
	[InlineData (50, 1, "Complete")]
	[InlineData (70, 0, "Too Slow")]
	public void StarsFollowTheFinishTime (float seconds, int stars, string text)
	{
		GameController game = Play (1);
		// A single frame of the remaining length puts the park at exactly the given level time: 25
		// s gives 2 stars, 50 s gives 1, 70 s gives none with "Too Slow", while the one-second
		// finish above gives 3.
		Host.Frame (seconds - Time.timeSinceLevelLoad);
		Park ();
		Assert.Equal (stars, Stats.numberOfStars);
		Assert.Same (game.stars [stars], game.missionStars.texture);
		Assert.Equal (text, game.missionEndText.text);
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsLaterOnesUnlocked ()
	{
		PlayerPrefs.SetInt ("levelCompleted", 5);
		Play (1);
		Park ();
		// Progress only grows: finishing level 1 would save 3, but the stored 5 is kept.
		Assert.Equal (5, PlayerPrefs.GetInt ("levelCompleted"));
	}

	[Fact]
	public void TimerFloorsTheSeconds ()
	{
		GameController game = Play (1);
		// 59.6 s reads as "0 : 59", so the seconds are floored; rounding would show 60 or roll
		// over to "1 : 00".
		Host.Frame (59.6f - Time.timeSinceLevelLoad);
		Assert.Equal ("0 : 59", game.timeElapsed.text);
	}

	[Fact]
	public void AFinishedLevelIsSavedAndReadBack ()
	{
		// Each test has its own empty save folder, so nothing is stored yet; starting a level
		// already writes failCount 1.
		Assert.Null (FileManager.getInstance ().fetchStats ());
		Play (1);
		Assert.Equal (1, FileManager.getInstance ().fetchStats ().failCount);
		Park ();
		int time = Stats.completionTime;
		// Dropping the instance makes the next Stats call build a fresh one, whose saveGame must
		// come back from the file; the arrays are indexed by level number.
		Stats.DestroyInstance ();
		GameStats saved = Stats.saveGame;
		Assert.Equal (3, saved.numberOfStars [1]);
		Assert.Equal (time, saved.completionTime [1]);
		Assert.Equal (1, saved.levelStatus [1]);
		Assert.Equal (3, saved.totalNumberOfStars);
	}

	[Fact]
	public void SavingKeepsTheBestResultAndSkipsCrashes ()
	{
		// Worked case: level 1 holds 1 star and level 2 holds 3 stars in 10 s. A new run of 2
		// stars in 20 s leaves level 2 as it was, with a total of 1 + 3 = 4. A later 8 s run
		// replaces the time while the stars stay 3.
		Communicator stats = Stats;
		stats.level = 2;
		stats.saveGame.numberOfStars [1] = 1;
		stats.saveGame.numberOfStars [2] = 3;
		stats.saveGame.completionTime [2] = 10;
		stats.numberOfStars = 2;
		stats.completionTime = 20;
		stats.SaveDataToObject ();
		Assert.Equal (3, stats.saveGame.numberOfStars [2]);
		Assert.Equal (10, stats.saveGame.completionTime [2]);
		Assert.Equal (4, stats.saveGame.totalNumberOfStars);
		stats.completionTime = 8;
		stats.SaveDataToObject ();
		Assert.Equal (8, stats.saveGame.completionTime [2]);

		// A crashed run records no completion for its level.
		stats.level = 3;
		stats.isCrashed = true;
		stats.SaveDataToObject ();
		Assert.Equal (0, stats.saveGame.levelStatus [3]);
	}

	[Fact]
	public void OneBumpCountsOnceASecond ()
	{
		GameController game = Play (1);
		Host.Run (1);
		// Bumps at 1 s, again at 1 s and at 1.5 s count once; the one at 2.1 s counts again. Two
		// bumps show two damage marks without ending the level.
		Crash ();
		Crash ();
		Host.Run (0.5f);
		Crash ();
		Assert.Equal (1, Stats.crashCount);
		Host.Run (0.6f);
		Crash ();
		Host.Frame ();
		Assert.Equal (2, Stats.crashCount);
		Assert.True (game.damage_1.gameObject.activeSelf && game.damage_2.gameObject.activeSelf);
		Assert.False (Stats.isCrashed);
	}

	[Fact]
	public void TheThirdCrashEndsTheLevel ()
	{
		GameController game = Play (1);
		// Bumps 1.1 s apart each count, and the third ends the level as crashed, with the
		// interstitial ad and no skip video.
		for (int i = 0; i < 3; i++) {
			Host.Run (1.1f);
			Crash ();
		}
		Host.Frame ();
		Assert.True (game.damage_3.gameObject.activeSelf);
		Assert.Equal ("Crashed", game.missionEndText.text);
		Assert.False (game.nextLevelButton.gameObject.activeSelf || game.videoAd.gameObject.activeSelf);
		Assert.Contains ("Ads: game over interstitial", Host.log);
		Assert.Equal (2, FileManager.getInstance ().fetchStats ().failCount);
		// The default passed equals the expected value, so this holds whether the key reads 2 or
		// was never written; either way progress stays below 3.
		Assert.Equal (2, PlayerPrefs.GetInt ("levelCompleted", 2));
	}

	[Fact]
	public void EveryThirdFailureOffersTheSkipLevelVideo ()
	{
		// The save starts with failCount 3 and the rewarded video is cached by message. After
		// three crashes the skip-level video replaces the interstitial, and watching it saves
		// progress 3 and shows the next button.
		FileManager.getInstance ().InserToFile (new GameStats { failCount = 3 });
		GameController game = Play (1);
		GameObject.FindGameObjectWithTag ("adsObject").SendMessage ("CacheRewardedVideoAd");
		for (int i = 0; i < 3; i++) {
			Host.Run (1.1f);
			Crash ();
		}
		Host.Frame ();
		Assert.True (game.videoAd.gameObject.activeSelf);
		Assert.DoesNotContain ("Ads: game over interstitial", Host.log);

		Host.Tap (game.videoAd);
		Assert.False (game.videoAd.gameObject.activeSelf);
		Assert.True (game.nextLevelButton.gameObject.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("levelCompleted"));
		Assert.Equal (4, FileManager.getInstance ().fetchStats ().failCount);
	}

	[Fact]
	public void AFailedEndMenuHasNoNextButton ()
	{
		GameController game = Play (1);
		game.ShowGameEndMenu (false);
		Assert.Equal ("Failed", game.missionEndText.text);
		Assert.True (game.restartButton.gameObject.activeSelf && game.mainMenuButton.gameObject.activeSelf);
		Assert.False (game.nextLevelButton.gameObject.activeSelf);
	}

	[Fact]
	public void EndScreenButtonsRestartGoOnAndLeave ()
	{
		GameController game = Play (1);
		Park ();
		// Restart reloads Level1 within 5.2 s; the old controller is destroyed by then, so it
		// converts to false.
		Host.Tap (game.restartButton);
		Host.Run (5.2f);
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.False (game);

		game = Find<GameController> ();
		Host.Tap (game.tapToStartScreen);
		Park ();
		Host.Tap (game.nextLevelButton);
		Host.Run (5.2f);
		Assert.Equal ("Level2", Application.loadedLevelName);

		game = Find<GameController> ();
		Host.Tap (game.tapToStartScreen);
		Park ();
		Host.Tap (game.mainMenuButton);
		Host.Run (2.6f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);

		// A level loaded on its own has no pause menu; its end screen still leaves it.
		Host.Reset ();
		// Host.Reset and Scenes.Register start a fresh run that skips the menu, so
		// Application.LoadLevel opens the level directly.
		Scenes.Register ();
		Application.LoadLevel ("Level1");
		Host.Run (2.6f);
		game = Find<GameController> ();
		Host.Tap (game.tapToStartScreen);
		Park ();
		Host.Tap (game.mainMenuButton);
		Host.Run (2.6f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseFreezesAndTheMenuResumesRestartsOrLeaves ()
	{
		GameController game = Play (1);
		Host.Tap (game.pauseButton);
		// The same reference is used again after the restart below, so the test relies on this
		// menu object outliving the level reload.
		GameObject pause = GameObject.FindGameObjectWithTag ("PauseMenu");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (5, Stats.gameState);
		Assert.False (game.steering.activeSelf);

		// The pause menu's children 0, 1 and 2 act as resume, restart and main menu.
		Host.Tap (pause.transform.GetChild (0).guiTexture);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, Stats.gameState);
		Assert.True (game.steering.activeSelf && !pause.activeSelf);

		Host.Tap (game.pauseButton);
		Host.Tap (pause.transform.GetChild (1).guiTexture);
		Host.Run (2.6f);
		Assert.False (game);
		Assert.Equal ("Level1", Application.loadedLevelName);

		// A second 2.6 s makes 5.2 s, the same wait Play uses before the new controller is looked
		// up.
		Host.Run (2.6f);
		game = Find<GameController> ();
		Host.Tap (game.tapToStartScreen);
		Host.Tap (game.pauseButton);
		Host.Tap (pause.transform.GetChild (2).guiTexture);
		Host.Run (2.6f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CameraViewsCycleAndFollowTheTarget ()
	{
		GameController game = Play (1);
		Transform camera = Camera.main.transform;
		// A negative z offset puts the first view behind the target; after three taps (view 3) the
		// camera sits in front of it.
		float behind = camera.position.z - game.cameraTarget.transform.position.z;
		Assert.True (behind < 0);

		for (int i = 0; i < 3; i++)
			Host.Tap (game.changeCamera);
		Assert.Equal (3, Stats.currentCameraState);
		Assert.True (camera.position.z - game.cameraTarget.transform.position.z > 0);

		Host.Tap (game.changeCamera);
		Vector3 cockpit = GameObject.FindGameObjectWithTag ("cockpit").transform.position;
		Assert.Equal (0, (camera.position - cockpit).magnitude, 3);

		// Touch wraps after view 4, the C key after view 2.
		Host.Tap (game.changeCamera);
		Assert.Equal (-2, Stats.currentCameraState);
		// The view after the cockpit leaves the camera with no parent.
		Assert.Null (camera.parent);
		Stats.currentCameraState = 2;
		Host.keysUp.Add ("c");
		Host.Frame ();
		Assert.Equal (-2, Stats.currentCameraState);
	}

	[Fact]
	public void EveryAdMessageIsReceived ()
	{
		MenuScript menu = Menu ();
		menu.ShowMainMenuAd ();
		menu.ShowMoreGamesAd ();
		menu.ShowChartboostAd ();
		menu.ShowUnityAdsAd ();
		menu.ShowAdmobAd ();
		menu.SetLevelId (1);
		Host.Run (2.6f);
		GameController game = Find<GameController> ();
		game.ShowAdsOnMainMenu ();
		game.ShowLevelFailedAd ();
		game.ShowLevelCompleteAd ();
		game.ShowRewardedVideoAdsForSkipLevel ();
		// The count covers every "Ads: " line in the log, including any written while the scenes
		// load; SendMessage logs "has no receiver" for any message no behaviour handles.
		Assert.Equal (12, Host.log.FindAll (l => l.StartsWith ("Ads: ")).Count);
		Assert.DoesNotContain (Host.log, l => l.Contains ("has no receiver"));
	}
}

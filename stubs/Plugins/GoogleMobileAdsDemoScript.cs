// Stand-in for the ads object (no ad service here): logs what it would show. A rewarded video
// is there once cached and until shown; the skip-level one grants its reward to the level.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	private bool rewardedVideoCached;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void Show (string ad)
	{
		Debug.Log ("Ads: " + ad);
	}

	void CacheInterstitialNew () { Show ("interstitial cached"); }
	void ShowAdsLevelComplete () { Show ("level complete interstitial"); }
	void ShowAdsGameOver () { Show ("game over interstitial"); }
	void ShowAdsMainMenu () { Show ("main menu interstitial"); }
	void ShowRewardedVideoOnMainMenu () { Show ("main menu rewarded video"); }
	void Show_More_Apps () { Show ("more apps"); }
	void ShowChartboostAd () { Show ("Chartboost ad"); }
	void ShowUnityAdsAd () { Show ("Unity Ads ad"); }
	void ShowAdmobAd () { Show ("AdMob ad"); }

	void CacheRewardedVideoAd ()
	{
		rewardedVideoCached = true;
		Show ("rewarded video cached");
	}

	public bool HasSkipLevelRewardedVideo ()
	{
		return rewardedVideoCached;
	}

	void ShowSkipLevelRewardedVideo ()
	{
		if (!rewardedVideoCached) {
			Show ("no rewarded video to show");
			return;
		}
		rewardedVideoCached = false;
		Show ("skip-level rewarded video watched");
		foreach (GameController level in FindObjectsOfType<GameController> ())
			level.UnlockNextLevel ();
	}
}

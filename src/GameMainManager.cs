using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The one manager of the run: the weapon choices of the shop and SelectWeap, and the flags that
/// a rewarded video's answer sets for MenuManager. Instance makes its own object on first use and
/// keeps it across level loads.
/// </summary>
public class GameMainManager : MonoBehaviour {

	static GameMainManager instance;

	public int weaponNum;
	public int weaponNumBuy;
	public bool changingweap;
	public bool shotgun, mp5, ak47, m4, sniper;
	// adsmenu is MenuManager's: it marks a video started from the menu.
	public bool adsok, adsskipd, adsfaild, adsnotok, adsmenu;

	public static GameMainManager Instance {
		get {
			if (instance == null) {
				new GameObject ("GameMainManager").AddComponent<GameMainManager> ();
			}
			return instance;
		}
	}

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void watchAds () {
		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
		} else {
			adsnotok = true;
		}
	}

	// The plain skippable video: no reward, so no flag.
	public void watchAdsLow () {
		if (Advertisement.IsReady ("video")) {
			Advertisement.Show ("video", null);
		}
	}

	void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			adsok = true;
		} else if (result == ShowResult.Skipped) {
			adsskipd = true;
		} else {
			adsfaild = true;
		}
	}
}

/*
 * Runs the main menu. Start shows only the button panel, caches its animations and starts the menu
 * music when the "music" setting is "on". Each navigation button plays the "ButtonPanel" clip and
 * then waits in a coroutine before swapping panels, while Exit plays "ButtonPanel 1" to go back
 * from whichever panel is open. The sound and music toggles only flip strings in PlayerPrefs and
 * raise soundonoff, and Update then applies the music change and the button sprites. Update also
 * redraws the coin count every frame and grants the ad reward when GameMainManager.Instance
 * reports a finished menu ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour {
	
	public GameObject buttonsPanel;
	public GameObject levelPanel;
	public GameObject shopPanel;
	public GameObject settingPanel;
	public GameObject helpPanel;
	public GameObject exitPanel;
	/// <summary>
	/// Rewritten every frame in Update from the "Coins" preference, so coins added anywhere appear
	/// on the next frame.
	/// </summary>
	public Text cointxt;
	/// <summary>
	/// Shows the result of the latest ad request; each message is cleared by txtGone five seconds
	/// after it is set.
	/// </summary>
	public Text adsReport;

	public GameObject playButton;
	public GameObject settingButton;
	public GameObject shopButton;
	public GameObject helpButton;
	public GameObject rateUsButton;
	public GameObject moreGamesButton;
	public GameObject exitButton;
	public GameObject musicBtn;
	public GameObject soundBtn;
	/// <summary>
	/// Both the music button and the sound button use these two sprites.
	/// </summary>
	public Sprite soundOn;
	public Sprite soundOff;

	/// <summary>
	/// Both are cached in Start, so the button handlers below depend on Start having run.
	/// </summary>
	private Animation buttonPanelAnim;
	private Animation shopPanelAnim;
	public GameObject[] levels;
	/// <summary>
	/// Raised by either toggle and lowered by Update once it has synced audio and sprites, so the
	/// sync runs on the frame after a click.
	/// </summary>
	bool soundonoff;
	/// <summary>
	/// t is read once before either branch, so writing "off" in the first branch does not make the
	/// second branch run in the same call. A stored value other than "on" or "off" changes nothing.
	/// </summary>
	public void SoundButtonOnOff(){

		string t = PlayerPrefs.GetString ("sound", "on");

		if (t == "on") {
			soundonoff = true;
			soundBtn.GetComponent<Image> ().sprite = soundOff;
			PlayerPrefs.SetString ("sound", "off");
		}
		if (t == "off") {
			PlayerPrefs.SetString ("sound", "on");
			soundonoff = true;
			soundBtn.GetComponent<Image> ().sprite = soundOn;
		}
	}
	
	/// <summary>
	/// Only the preference and the sprite change here. The AudioSource is started or stopped in
	/// Update through soundonoff.
	/// </summary>
	public void MusicButtonOnOff(){
		string t = PlayerPrefs.GetString ("music", "on");

		if (t == "on") {
			soundonoff = true;
			musicBtn.GetComponent<Image> ().sprite = soundOff;
			PlayerPrefs.SetString ("music", "off");
		}
		if (t == "off") {
			soundonoff = true;
			PlayerPrefs.SetString ("music", "on");
			musicBtn.GetComponent<Image> ().sprite = soundOn;
		}
	}
	
	void Start () {

		// WaitForSeconds runs on scaled time, so a timeScale of 0 would stop every panel-switch
		// coroutine in this menu.
		Time.timeScale = 1;
		int clevel = PlayerPrefs.GetInt ("Level", 0);

		buttonsPanel.SetActive (true);
		buttonsPanel.GetComponent<Animation> ().enabled = true;
		levelPanel.SetActive (false);
		shopPanel.SetActive (false);
		settingPanel.SetActive (false);
		helpPanel.SetActive (false);
		exitPanel.SetActive (false);

		buttonPanelAnim = buttonsPanel.GetComponent<Animation> ();
		shopPanelAnim = shopPanel.GetComponent<Animation> ();

		// Turns off the levels entries from index 0 up to the saved "Level" value; a saved 2
		// deactivates levels[0], levels[1] and levels[2].
		for (int x = 0; x <= levels.Length; x++) {
			for (int i = 0; i <= clevel; i++) {
				levels [i].SetActive (false);
			}

		}

		// With no saved value the default "on" applies, so music plays on first launch.
		string music = PlayerPrefs.GetString ("music", "on");
		if (music == "on") {
			GetComponent<AudioSource> ().Play ();
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Music is the only setting that controls audio here. The "sound" value only decides which
		// sprite its button shows.
		if (soundonoff) {

			string s = PlayerPrefs.GetString ("music", "on");
			if (s == "on") {
				print ("Sound:  " + s);
				soundonoff = false;
				GetComponent<AudioSource> ().Play ();
				musicBtn.GetComponent<Image> ().sprite = soundOn;
			}

			if (s == "off") {
				soundonoff = false;
				GetComponent<AudioSource> ().Stop ();
				musicBtn.GetComponent<Image> ().sprite = soundOff;
			}

			string s2 = PlayerPrefs.GetString ("sound", "on");
			if (s2 == "on") {
				soundonoff = false;
				soundBtn.GetComponent<Image> ().sprite = soundOn;
			}

			if (s2 == "off") {
				soundonoff = false;
				soundBtn.GetComponent<Image> ().sprite = soundOff;
			}
		}

		int coins = PlayerPrefs.GetInt ("Coins", 0);
		cointxt.text = coins.ToString ();
		
		// adsmenu is raised by watchAds in this class. Both flags are cleared at once, so one
		// reported ad adds 150 coins a single time; 40 coins become 190.
		if (GameMainManager.Instance.adsmenu && GameMainManager.Instance.adsok) {
			int coins2 = PlayerPrefs.GetInt ("Coins", 0);
			coins2 += 150;
			PlayerPrefs.SetInt ("Coins", coins2);
			adsReport.text = "You Have 150 Coins";
			StartCoroutine (txtGone ());
			GameMainManager.Instance.adsok = false;
			GameMainManager.Instance.adsmenu = false;
		}
		
	}

	//Settings Button :

	public void settingButtonpPenal(){

		// Each opening button follows this pattern: play the outgoing clip, then swap panels 0.9
		// seconds later in a coroutine.
		buttonPanelAnim.Play("ButtonPanel");
		StartCoroutine (settingbuttonpen ());
	}
	
	IEnumerator settingbuttonpen(){
		yield return new WaitForSeconds(0.9f);
		buttonsPanel.SetActive (false);
		settingPanel.SetActive (true); 
	}


	//Play Button :

	public void PlayButton(){
		
		buttonPanelAnim.Play("ButtonPanel");
		StartCoroutine (playbtn ());
	}

	IEnumerator playbtn(){
		yield return new WaitForSeconds(0.9f);
		buttonsPanel.SetActive (false);
		levelPanel.SetActive (true);
	}

	//Exit Button :

	public void Exit () {

		// The panels are checked in a fixed order and only the first active one is closed. The
		// shop goes back after a 0.8 second delay so "ShopPanel 1" can play first.
		if (levelPanel.activeSelf) {
			buttonPanelAnim.Play("ButtonPanel 1");
			buttonsPanel.SetActive(true);
			levelPanel.SetActive(false);
			
		} else if (shopPanel.activeSelf) {
			shopPanelAnim.Play("ShopPanel 1");
			StartCoroutine (exitOnShop ());
			
		}else if (helpPanel.activeSelf) {
			helpPanel.SetActive(false);
			buttonPanelAnim.Play("ButtonPanel 1");
			buttonsPanel.SetActive(true);
			
		}else if (exitPanel.activeSelf) {

			// Backing out of the exit prompt calls watchAdsLow before the button panel comes back.
			GameMainManager.Instance.watchAdsLow();
			exitPanel.SetActive(false);
			buttonPanelAnim.Play("ButtonPanel 1");
			buttonsPanel.SetActive(true);
			
		}else if (settingPanel.activeSelf) {

			settingPanel.SetActive(false);
			buttonPanelAnim.Play("ButtonPanel 1");
			buttonsPanel.SetActive(true);
			
		}

		
	}

	public void ExitYes () {

		// The ad call comes before Application.Quit, and Quit has no effect in the editor.
		GameMainManager.Instance.watchAds ();
		Application.Quit ();

	}
	
	/// <summary>
	/// Waits 0.8 seconds for the shop's closing clip before restoring the button panel.
	/// </summary>
	IEnumerator exitOnShop () {

		yield return new WaitForSeconds (0.800f);
		buttonPanelAnim.Play ("ButtonPanel 1");
		buttonsPanel.SetActive			(true);
		shopPanel.SetActive				(false);
		
	}
	
	//Shop Button :
	
	public void Shop () {
		
		buttonPanelAnim.Play	("ButtonPanel");
		StartCoroutine			(Shopbtn ());
		
	}
	
	IEnumerator Shopbtn () {
		yield return new WaitForSeconds 		(0.9f);
		buttonsPanel.SetActive					(false);
		shopPanel.SetActive						(true);
		
	}
	
	//Rate Button :
	
	public void RateUs () {
		
		Application.OpenURL	("https://play.google.com/store/apps/details?id=com.example.game");
		
	}

	//More Games Button :
	
	public void MoreGames () {
		
		Application.OpenURL	("https://play.google.com/store/apps/dev?id=0000000000000000000");
		
	}
	
	//Help Button :
	
	public void HelpPanelButton () {
		buttonPanelAnim.Play	("ButtonPanel");
		StartCoroutine			(Helpbtn ());
		
	}
	
	IEnumerator Helpbtn () {
		yield return new WaitForSeconds 		(0.9f);
		buttonsPanel.SetActive					(false);
		helpPanel.SetActive						(true);
		
	}
	
	//Exit Panel Button :

	public void ExitPanelButton () {
		
		buttonPanelAnim.Play	("ButtonPanel");
		StartCoroutine			(exitpenalbtn ());
		
	}
	
	IEnumerator exitpenalbtn () {
		yield return new WaitForSeconds 		(0.9f);
		buttonsPanel.SetActive					(false);
		exitPanel.SetActive						(true);
		
	}
	
	//Level Buttons :

	public void Level1 () {

		// Each level button stores its zero-based index in "CurrentLevel", calls watchAdsLow and
		// loads a scene through DPLoadScreen. Level1 stores 0 and Level10 stores 9.
		PlayerPrefs.SetInt ("CurrentLevel", 0);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level2 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level3 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 2);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level4 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 3);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level5 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 4);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level6 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 5);
		GameMainManager.Instance.watchAdsLow ();
	
		// Level6 and Level7 load "Snow_Scene_01", and every other level button loads "Christmas".
		DPLoadScreen.Instance.LoadLevel ("Snow_Scene_01", false, "LoadScreen");
	}

	public void Level7 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 6);
		GameMainManager.Instance.watchAdsLow ();
	
		DPLoadScreen.Instance.LoadLevel ("Snow_Scene_01", false, "LoadScreen");
	}

	public void Level8 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 7);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level9 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 8);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	public void Level10 () {
		
		PlayerPrefs.SetInt ("CurrentLevel", 9);
		GameMainManager.Instance.watchAdsLow ();

		DPLoadScreen.Instance.LoadLevel ("Christmas", false, "LoadScreen");
	}

	//watch ads :

	public void watchAds (){
		// The failure flags are read right after the ad call returns, and only the first raised
		// one gets a message and is cleared. The 150-coin reward is not granted here; Update
		// grants it once adsok is raised together with adsmenu.
		GameMainManager.Instance.watchAds ();
		GameMainManager.Instance.adsmenu = true;
		if (GameMainManager.Instance.adsfaild) {
			adsReport.text = "Faild Watch Video";
			StartCoroutine(txtGone());
			GameMainManager.Instance.adsfaild = false;
		} else if (GameMainManager.Instance.adsskipd) {
			adsReport.text = "Skiped Video";
			StartCoroutine(txtGone());
			GameMainManager.Instance.adsskipd = false;
		} else if (GameMainManager.Instance.adsnotok) {
			adsReport.text = "Sorry Ads No Available";
			StartCoroutine(txtGone());
			GameMainManager.Instance.adsnotok = false;
		}
	}
	
	IEnumerator txtGone (){
		
		// Each call clears the text five seconds after it starts, so overlapping calls can clear a
		// newer message early.
		yield return new WaitForSeconds (5.0f);

		adsReport.text = string.Empty;
		
	}
}

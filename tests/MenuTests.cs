using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void EachPanelOpensAfterTheButtonAnimationAndExitReturns () {
		MenuManager menu = Play.Menu ();
		// Each pair is a button handler, taken as an Action, and the panel it should open.
		var buttons = new (Action, GameObject)[] { (menu.PlayButton, menu.levelPanel), (menu.settingButtonpPenal, menu.settingPanel), (menu.Shop, menu.shopPanel), (menu.HelpPanelButton, menu.helpPanel), (menu.ExitPanelButton, menu.exitPanel) };
		foreach (var (press, panel) in buttons) {
			press ();
			Assert.True (menu.buttonsPanel.GetComponent<Animation> ().IsPlaying ("ButtonPanel"));
			// The swap falls between 0.8 and 0.9 seconds after the press: the button panel is
			// still up at 0.8 and replaced by 0.9.
			Scenes.Run (0.8f);
			Assert.True (menu.buttonsPanel.activeSelf);
			Scenes.Run (0.1f);
			Assert.True (panel.activeSelf);
			Assert.False (menu.buttonsPanel.activeSelf);
			menu.Exit ();
			// Only the shop panel lingers after Exit, closing between 0.7 and 0.8 seconds later;
			// the others close at once.
			if (panel == menu.shopPanel) {
				Scenes.Run (0.7f);
				Assert.True (panel.activeSelf);
				Scenes.Run (0.1f);
			}
			Assert.False (panel.activeSelf);
			Assert.True (menu.buttonsPanel.activeSelf);
		}
	}

	[Fact]
	public void MusicAndSoundFlipBothWaysAndStartPlaysMusicOnlyWhenOn () {
		MenuManager menu = Play.Menu ();
		AudioSource music = menu.GetComponent<AudioSource> ();
		Assert.True (music.isPlaying);
		menu.MusicButtonOnOff ();
		Scenes.Run (Scenes.Frame);
		Assert.Equal ("off", PlayerPrefs.GetString ("music"));
		Assert.Same (menu.soundOff, menu.musicBtn.GetComponent<Image> ().sprite);
		Assert.False (music.isPlaying);
		menu.MusicButtonOnOff ();
		Scenes.Run (Scenes.Frame);
		Assert.Same (menu.soundOn, menu.musicBtn.GetComponent<Image> ().sprite);
		Assert.True (music.isPlaying);
		menu.SoundButtonOnOff ();
		Scenes.Run (Scenes.Frame);
		Assert.Equal ("off", PlayerPrefs.GetString ("sound"));
		Assert.Same (menu.soundOff, menu.soundBtn.GetComponent<Image> ().sprite);
		menu.SoundButtonOnOff ();
		Scenes.Run (Scenes.Frame);
		Assert.Same (menu.soundOn, menu.soundBtn.GetComponent<Image> ().sprite);

		// Reloading with music saved as "off" checks that start-up reads the pref and leaves the
		// music silent.
		PlayerPrefs.SetString ("music", "off");
		Scenes.Load ("MainMenu");
		Assert.False (Scenes.menu.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void AFinishedAdPaysOnceAndItsMessageGoesAfterFiveSeconds () {
		MenuManager menu = Play.Menu ();
		menu.watchAds ();
		Scenes.Run (1);
		Assert.Equal ("150", menu.cointxt.text);
		Assert.Equal ("You Have 150 Coins", menu.adsReport.text);
		// 1 plus 4.1 seconds passes the five-second mark, so the message is gone, while 150, paid
		// only once from the zero that Play.Menu left, stays saved.
		Scenes.Run (4.1f);
		Assert.Equal ("", menu.adsReport.text);
		Assert.Equal (150, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void SkippedFailedAndMissingAdsShowTheirMessageAndPayNothing () {
		MenuManager menu = Play.Menu ();
		var answers = new [] { (true, ShowResult.Skipped, "Skiped Video"), (true, ShowResult.Failed, "Faild Watch Video"), (false, ShowResult.Finished, "Sorry Ads No Available") };
		try {
			foreach (var (ready, result, message) in answers) {
				Advertisement.SetTestAnswer (ready, result);
				menu.watchAds ();
				Scenes.Run (1);
				Assert.Equal (message, menu.adsReport.text);
				Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
			}
		} finally {
			// Runs even when an assert fails, so later tests see finished ads again.
			Advertisement.SetTestAnswer (true, ShowResult.Finished);
		}
	}

	[Fact]
	public void LevelButtonsSetTheLevelShowTheLowAdAndLoadTheirScene () {
		for (int i = 0; i < 10; i++) {
			MenuManager menu = Play.Menu ();
			var log = Play.Log ();
			// Level1 to Level10 are called by name through reflection; button i+1 saves i as
			// CurrentLevel, so the sixth and seventh load the snow scene.
			typeof (MenuManager).GetMethod ("Level" + (i + 1)).Invoke (menu, null);
			Scenes.Run (Scenes.Frame);
			Assert.Equal (i, PlayerPrefs.GetInt ("CurrentLevel"));
			Assert.Equal (i == 5 || i == 6 ? "Snow_Scene_01" : "Christmas", Application.loadedLevelName);
			Assert.Contains ("Advertisement shown: video", log.ToString ());
		}
		PlayerPrefs.SetInt ("Level", 2);
		Scenes.Load ("MainMenu");
		// With Level saved as 2, the first three entries of levels are inactive and the other
		// seven active.
		Assert.Equal (new [] { false, false, false, true, true, true, true, true, true, true }, Scenes.menu.levels.Select (l => l.activeSelf));
	}

	[Fact]
	public void RateUsAndMoreGamesLogTheirPagesTheExitPromptReturnsAndExitYesQuits () {
		MenuManager menu = Play.Menu ();
		var log = Play.Log ();
		menu.RateUs ();
		menu.MoreGames ();
		Assert.Contains ("OpenURL (nothing opened): https://play.google.com/store/apps/details?id=com.example.game", log.ToString ());
		Assert.Contains ("OpenURL (nothing opened): https://play.google.com/store/apps/dev?id=0000000000000000000", log.ToString ());
		menu.ExitPanelButton ();
		Scenes.Run (1);
		menu.Exit ();
		Assert.Contains ("Advertisement shown: video", log.ToString ());
		Assert.False (menu.exitPanel.activeSelf);
		Assert.True (menu.buttonsPanel.activeSelf);
		bool quit = false;
		Action quitting = () => quit = true;
		// Attached only around ExitYes and removed right after, so the static event keeps no
		// handler for later tests.
		Application.quitting += quitting;
		menu.ExitYes ();
		Application.quitting -= quitting;
		Assert.True (quit);
		Assert.Contains ("Advertisement shown: rewardedVideo", log.ToString ());
	}
}

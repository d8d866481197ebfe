using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process: the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {

	static MenuManager Menu () {
		PlayerPrefs.DeleteAll ();
		Scenes.Load ("MainMenu");
		return Scenes.menu;
	}

	[Fact]
	public void MusicAndSoundFlipBothWaysAndStartPlaysMusicOnlyWhenOn () {
		MenuManager menu = Menu ();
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

		PlayerPrefs.SetString ("music", "off");
		Scenes.Load ("MainMenu");
		Assert.False (Scenes.menu.GetComponent<AudioSource> ().isPlaying);
	}
}

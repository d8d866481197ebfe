// The start: each line typed is what a player does; after it the frames run and the program
// prints what the player would see. The player's log goes to standard error.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Set by the quitting handler or when the end scene is reported; once true, no more lines are
	/// read.
	/// </summary>
	static bool over;

	public static void Main () {
		// Subscribed before anything loads, so a Quit called from any handler, even on the first
		// frames, stops the read loop.
		Application.quitting += () => {
			over = true;
			Console.WriteLine ("Application.Quit: the game ends.");
		};
		// Load runs two frames, so the menu is built and its scripts have had Start before the
		// first report.
		Scenes.Load ("MainMenu");
		Report ();
		string line;
		while (!over && (line = Console.ReadLine ()) != null) {
			// Empty entries are dropped, so "  wait   2 " gives the two words "wait" and "2", and
			// a blank line does nothing.
			Do (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			Report ();
		}
		if (!over) {
			Console.WriteLine ("End of input.");
		}
	}

	/// <summary>
	/// The first branch whose checks all pass wins; a line that fails them falls through to the
	/// handler case, so "wait x" looks for a handler x on an object named wait.
	/// </summary>
	static void Do (string[] w) {
		float n = 0;
		if (w.Length == 0) {
			return;
		} else if (w [0] == "wait" && w.Length == 2 && float.TryParse (w [1], out n)) {
			// Run (0.5) plays 25 frames of 0.02 s.
			Scenes.Run (n);
		} else if (w [0] == "slider" && w.Length == 2 && float.TryParse (w [1], out n) && Application.loadedLevelName == "Christmas") {
			Scenes.walker.speedCont.value = n;
			Scenes.Run (1);
		} else if (w [0] == "horn" && Application.loadedLevelName == "Christmas") {
			Scenes.Horn ();
		} else if (w.Length == 1 && (w [0].Length == 1 || w [0].Length <= 3 && w [0] [0] == 'F' && int.TryParse (w [0].Substring (1), out _))) {
			Host.PressKey (w [0]);
			Scenes.Run (1);
		} else {
			// A button calls its handler on the scene's scripts; none is wired to the run's manager.
			string handler = w [w.Length - 1];
			// Only scripts on active objects are found, and only when their own type declares a
			// public parameterless instance method of that name; an inherited one does not count.
			var targets = UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().Where (m => !(m is GameMainManager) && (w.Length == 1 || m.gameObject.name == w [0]) && m.GetType ().GetMethod (handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) != null).ToList ();
			if (w.Length > 2 || targets.Count == 0) {
				Console.WriteLine ("Nothing here answers to \"" + string.Join (" ", w) + "\".");
				return;
			}
			foreach (MonoBehaviour m in targets) {
				// Every match is called, so two objects with the same handler both answer one
				// line.
				m.GetType ().GetMethod (handler, Type.EmptyTypes).Invoke (m, null);
			}
			Scenes.Run (1);
		}
	}

	static void Report () {
		string level = Application.loadedLevelName;
		if (level == "MainMenu") {
			MenuManager menu = Scenes.menu;
			// The panel reported is the first active one in this order, so the buttons panel wins
			// while it is still active beside another.
			GameObject panel = new [] { menu.buttonsPanel, menu.levelPanel, menu.shopPanel, menu.settingPanel, menu.helpPanel, menu.exitPanel }.First (p => p.activeSelf);
			// A missing sprite prints as an empty name.
			Console.WriteLine ("[MainMenu] panel " + panel.name + ", coins " + menu.cointxt.text + ", ads \"" + menu.adsReport.text + "\", music " + (menu.GetComponent<AudioSource> ().isPlaying ? "playing" : "stopped") + " (icon " + menu.musicBtn.GetComponent<Image> ().sprite?.name + "), sound icon " + menu.soundBtn.GetComponent<Image> ().sprite?.name);
			if (menu.shopPanel.activeSelf) {
				foreach (Playershop shop in menu.shopPanel.GetComponentsInChildren<Playershop> ()) {
					Console.WriteLine ("  " + shop.name + ": " + (shop.buybtn.activeSelf ? "Buy" : "") + (shop.usebtn.activeSelf ? "Use, " + shop.txtusing.text : "") + (shop.txtNotCoin.enabled ? " (not enough coins)" : ""));
				}
			}
		} else if (level == "Christmas") {
			TrainController train = Scenes.train;
			// Progress 0.25 prints as 25.0%; a stop counts as made once its zone's collider is
			// disabled.
			Console.WriteLine ("[Christmas] track " + (Scenes.walker.progress * 100).ToString ("0.0") + "%, " + (Scenes.walker.duration == 3000000 ? "halted" : "moving") + (train.ShowHand.activeSelf ? ", hand hint: brake here" : "") + ", stops made " + Scenes.stops.Count (s => !s.enabled) + ", headlight " + (train.HeadLight.activeSelf ? "on" : "off") + ", crossing " + (train.Crossing.GetComponent<Animator> ().GetBool ("close") ? "closed" : "open") + ", deer " + (train.deer [0].GetComponent<Animator> ().GetBool ("run") ? "running" : "standing"));
		} else if (level == "endSCene") {
			Console.WriteLine ("[endSCene] " + (PlayerPrefs.GetInt ("isLevelCompleted", 0) == 1 ? "Level completed!" : "Level failed."));
			// The end scene is final: the loop stops after this report.
			over = true;
		} else {
			// A level loaded by index has an empty name here, so its number is printed instead.
			Console.WriteLine ("[" + (level == "" ? "build index " + Application.loadedLevel : level) + "] this scene is not built here.");
		}
	}
}

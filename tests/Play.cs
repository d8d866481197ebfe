using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {

	public static MenuManager Menu () {
		PlayerPrefs.DeleteAll ();
		GameMainManager.Instance.adsok = GameMainManager.Instance.adsmenu = false;
		Scenes.Load ("MainMenu");
		return Scenes.menu;
	}

	public static TrainController Level () {
		PlayerPrefs.DeleteAll ();
		Scenes.Load ("Christmas");
		return Scenes.train;
	}

	// An empty scene for the scripts that a test sets up itself.
	public static void Empty () {
		Scenes.Load ("Empty");
	}

	public static void Until (Func<bool> done, float most) {
		for (float t = 0; t < most && !done (); t += 0.1f) {
			Scenes.Run (0.1f);
		}
		Assert.True (done ());
	}

	public static void Near (Vector3 expected, Vector3 actual, float within = 0.01f) {
		Assert.True (Vector3.Distance (expected, actual) < within, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
	}

	public static StringWriter Log () {
		StringWriter log = new StringWriter ();
		Console.SetError (log);
		return log;
	}
}

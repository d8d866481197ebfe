/*
 * Drives the Christmas level through Play.Level, pacing the train by the SplineWalker's speed
 * slider and advancing simulated time. DriveToStop waits up to 120 seconds for the brake hint,
 * presses the brake and waits up to 20 more for the halt. Tests check progress and duration,
 * boarding passengers, the deer and crossing on the horn, wheel spin and the level end saved in
 * isLevelCompleted.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainTests {

	static void DriveToStop (TrainController train) {
		Play.Until (() => train.ShowHand.activeSelf, 120);
		train.BrakePress ();
		Play.Until (() => train.stopitHere, 20);
	}

	[Fact]
	public void TheSliderPacesTheTrainAlongTheSplineAndADropBrakesOnce () {
		TrainController train = Play.Level ();
		SplineWalker walker = Scenes.walker;
		GameObject engine = walker.trainParts [0];
		walker.speedCont.value = 8;
		Scenes.Run (2);
		Assert.Equal (290, walker.duration);
		Assert.True (engine.GetComponent<AudioSource> ().isPlaying);
		float start = walker.progress;
		Scenes.Run (1);
		// Slider 8 sets duration 290, so one second adds 1/290 of the spline.
		Assert.Equal (1 / 290f, walker.progress - start, 4);
		Play.Near (walker.spline.GetPoint (walker.progress), engine.transform.position);
		Play.Near (Vector3.forward, engine.transform.forward);
		// The second part trails the engine by 3 to 6 units.
		Assert.InRange (Vector3.Distance (engine.transform.position, walker.trainParts [1].transform.position), 3, 6);

		walker.speedCont.value = 0;
		Scenes.Run (2.4f);
		// With the slider at 0 the stop flag is set within 2.4 seconds, but the near-still
		// duration of 3,000,000 only by 3.
		Assert.True (train.stopTrain);
		Assert.NotEqual (3000000, walker.duration);
		Scenes.Run (0.6f);
		Assert.Equal (3000000, walker.duration);
		Assert.False (train.PressingBrake);

		walker.speedCont.value = 3;
		Scenes.Run (Scenes.Frame);
		Assert.Equal (350, walker.duration);
	}

	[Fact]
	public void TheWalkersModeDecidesTheEnd () {
		// From 0.999, one second at duration 290 adds about 0.00345: Once clamps to 1, Loop wraps
		// to 0.0025, and the remaining mode bounces back to 2 - 1.0025 = 0.9975.
		foreach (SplineWalkerMode mode in Enum.GetValues<SplineWalkerMode> ()) {
			Play.Level ();
			Scenes.walker.mode = mode;
			Scenes.walker.speedCont.value = 8;
			Scenes.walker.progress = 0.999f;
			Scenes.Run (1);
			Assert.Equal (mode == SplineWalkerMode.Once ? 1 : mode == SplineWalkerMode.Loop ? 0.0025f : 0.9975f, Scenes.walker.progress, 3);
		}
	}

	[Fact]
	public void ThreeBrakedStopsBoardAndLetOffPassengersAndCompleteTheLevel () {
		TrainController train = Play.Level ();
		GameObject[] citizens = train.citizenO;
		Scenes.walker.speedCont.value = 8;
		DriveToStop (train);
		Assert.False (train.ShowHand.activeSelf);
		Scenes.Run (6);
		Assert.False (citizens [0].activeSelf);
		Assert.False (citizens [1].activeSelf);
		// Boarded citizens are hidden, and their walk target is their parent.
		Assert.Same (citizens [0].GetComponent<civilianWAlk> ().target, citizens [0].transform.parent);
		Assert.True (citizens [2].activeSelf);

		Play.Until (() => Scenes.walker.progress > 0.22f, 30);
		// The horn at progress 0.22 sends the deer along their paths, as the horn test checks,
		// before the drive goes on.
		Scenes.Horn ();
		DriveToStop (train);
		Assert.True (citizens [0].activeSelf);
		Assert.True (citizens [0].transform.position.z > 280);
		Scenes.Run (6);
		Play.Near (citizens [0].GetComponent<civilianWalktoStop> ().target.position, citizens [0].transform.position);
		Assert.False (citizens [2].activeSelf);

		DriveToStop (train);
		Assert.True (train.N_Bustop [0].activeSelf);
		Assert.False (train.N_Bustop [1].activeSelf);
		Scenes.Run (3.9f);
		Assert.Equal ("Christmas", Application.loadedLevelName);
		Scenes.Run (0.2f);
		// The level ends between 3.9 and 4.1 seconds after the third stop.
		Assert.Equal ("endSCene", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("isLevelCompleted"));
	}

	[Fact]
	public void DrivingThroughAStopUnbrakedFails () {
		Play.Level ();
		// Preset to 1 so that a 0 afterward proves the failure wrote it.
		PlayerPrefs.SetInt ("isLevelCompleted", 1);
		Scenes.walker.speedCont.value = 8;
		Play.Until (() => Application.loadedLevelName == "endSCene", 80);
		Assert.Equal (0, PlayerPrefs.GetInt ("isLevelCompleted"));
	}

	[Fact]
	public void TheHornScaresTheDeerOnceAndClosesTheCrossingForThirtySeconds () {
		TrainController train = Play.Level ();
		Scenes.walker.speedCont.value = 8;
		Scenes.walker.progress = 0.22f;
		Scenes.Run (1);
		Assert.False (train.deer [0].GetComponent<Animator> ().GetBool ("run"));
		Scenes.Horn ();
		Scenes.Run (8);
		foreach (GameObject deer in train.deer) {
			Assert.True (deer.GetComponent<Animator> ().GetBool ("run"));
			Play.Near (deer.GetComponent<PAthFollow> ().path.Last ().position, deer.transform.position);
		}
		train.deer [0].GetComponent<Animator> ().SetBool ("run", false);
		// A second horn leaves the reset flag false, so the deer are scared only once.
		Scenes.Horn ();
		Assert.False (train.deer [0].GetComponent<Animator> ().GetBool ("run"));

		Animator crossing = train.Crossing.GetComponent<Animator> ();
		Scenes.walker.progress = 0.6f;
		Scenes.Run (1);
		Assert.False (crossing.GetBool ("close"));
		Scenes.Horn ();
		Assert.True (crossing.GetBool ("close"));
		// The crossing stays closed 27.5 seconds after the horn and is open by 28.5.
		Scenes.Run (27.5f);
		Assert.True (crossing.GetBool ("close"));
		Scenes.Run (1);
		Assert.False (crossing.GetBool ("close"));
		Assert.True (crossing.GetBool ("open"));
	}

	[Fact]
	public void HeadlightsAreOffAtStartAndToggle () {
		TrainController train = Play.Level ();
		Assert.False (train.HeadLight.activeSelf);
		train.HeadLights ();
		Assert.True (train.HeadLight.activeSelf);
		train.HeadLights ();
		Assert.False (train.HeadLight.activeSelf);
	}

	static GameObject Obstacle (string tag, Vector3 at) {
		GameObject thing = new GameObject (tag) { tag = tag };
		thing.transform.position = at;
		// A tagged sphere of radius 1 that the train runs into.
		thing.AddComponent<SphereCollider> ().radius = 1;
		return thing;
	}

	[Fact]
	public void HittingADeerOrACarFailsAndACarMeetingABogieLoadsIndexFive () {
		foreach (string tag in new [] { "stag", "car" }) {
			Play.Level ();
			PlayerPrefs.SetInt ("isLevelCompleted", 1);
			Obstacle (tag, new Vector3 (10, 0, 40));
			Scenes.walker.speedCont.value = 8;
			Play.Until (() => Application.loadedLevelName == "endSCene", 20);
			Assert.Equal (0, PlayerPrefs.GetInt ("isLevelCompleted"));
		}
		Play.Level ();
		PlayerPrefs.SetInt ("isLevelCompleted", 1);
		// A carControl car 1.5 units beside the fifth part loads scene index 5 within 0.1 second.
		Obstacle ("car", Scenes.walker.trainParts [4].transform.position + new Vector3 (1.5f, 0, 0)).AddComponent<carControl> ();
		Scenes.Run (0.1f);
		Assert.Equal (5, Application.loadedLevel);
		Assert.Equal (0, PlayerPrefs.GetInt ("isLevelCompleted"));
	}

	static float Turned (Transform wheel, float seconds) {
		Vector3 before = wheel.rotation * Vector3.up;
		Scenes.Run (seconds);
		Vector3 after = wheel.rotation * Vector3.up;
		// Degrees between the wheel's up before and after; clamping keeps rounding from pushing
		// Acos past ±1 into NaN, and a spin of over half a turn would read short.
		return (float)(Math.Acos (Math.Clamp (before.x * after.x + before.y * after.y + before.z * after.z, -1, 1)) * 180 / Math.PI);
	}

	[Fact]
	public void WheelsTurnAboveTwoAndStandStillWhileHaltedAtAStop () {
		TrainController train = Play.Level ();
		Transform[] wheels = { UnityEngine.Object.FindObjectsOfType<tyreRotation> () [0].transform, UnityEngine.Object.FindObjectsOfType<tyreRotBlack> () [0].transform };
		Scenes.walker.speedCont.value = 2;
		Assert.All (wheels, w => Assert.Equal (0, Turned (w, 0.2f), 1));
		Scenes.walker.speedCont.value = 8;
		// Slider 2 leaves the wheels still; slider 8 turns them 50 degrees in 0.2 seconds, 250 a
		// second.
		Assert.All (wheels, w => Assert.Equal (50, Turned (w, 0.2f), 1));
		DriveToStop (train);
		Assert.All (wheels, w => Assert.Equal (0, Turned (w, 0.2f), 1));
	}
}

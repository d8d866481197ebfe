// Unity's part: builds the scenes that Unity would load from scene files, with the objects and
// Inspector values that the scripts read, and runs the frames. It holds no game rule.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The length of every frame that Run plays; Load uses two of them.
	/// </summary>
	public const float Frame = 0.02f;
	/// <summary>
	/// Set by BuildMenu and BuildLevel each time their level loads, and read by Program's reports
	/// and commands; after another level loads they still hold the old objects.
	/// </summary>
	public static MenuManager menu;
	public static TrainController train;
	public static SplineWalker walker;
	public static SphereCollider[] stops;

	// Runs that many seconds of frames, building each level that loads.
	public static void Run (float seconds) {
		// The 0.01 margin absorbs float rounding in seconds / Frame: Run (1) bounds i by 49.99, so
		// exactly 50 frames run, and Run (2 * Frame) runs 2.
		for (int i = 0; i < seconds / Frame - 0.01f; i++) {
			// Host.Frame is true when a load took effect at that frame's end; the new scene's
			// objects are built at once, and their Start runs on the next frame.
			if (Host.Frame (Frame)) {
				// Any other level is left empty.
				if (Application.loadedLevelName == "MainMenu") {
					BuildMenu ();
				} else if (Application.loadedLevelName == "Christmas") {
					BuildLevel ();
				}
			}
		}
	}

	public static void Load (string level) {
		Application.LoadLevel (level);
		// The first frame applies the load and builds the scene; the second gives its scripts
		// Start.
		Run (2 * Frame);
	}

	// The horn's clip plays for 2 s.
	public static void Horn () {
		// The frames in between run with the horn's source playing, which is all the level's
		// scripts can see of it.
		AudioSource horn = train.horn.GetComponent<AudioSource> ();
		horn.Play ();
		Run (2);
		horn.Stop ();
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps the world position, so at
	/// is a world position whether or not a parent is given.
	/// </summary>
	static GameObject Make (string name, Vector3 at, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject (name);
		g.tag = tag;
		g.transform.position = at;
		g.transform.parent = parent?.transform;
		return g;
	}

	/// <summary>
	/// Panels are root objects, active from the start.
	/// </summary>
	static GameObject Panel (string name, bool animated = false) {
		GameObject g = new GameObject (name);
		if (animated) {
			g.AddComponent<Animation> ();
		}
		return g;
	}

	/// <summary>
	/// At the origin, and a root object unless a parent is given.
	/// </summary>
	static Text Label (string name, GameObject parent = null) {
		return Make (name, Vector3.zero, parent).AddComponent<Text> ();
	}

	static SphereCollider Body (GameObject g, float radius, bool trigger) {
		SphereCollider c = g.AddComponent<SphereCollider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static void BuildMenu () {
		GameObject root = new GameObject ("Menu");
		root.AddComponent<AudioSource> ();
		menu = root.AddComponent<MenuManager> ();
		menu.buttonsPanel = Panel ("ButtonsPanel", true);
		menu.levelPanel = Panel ("LevelPanel");
		menu.shopPanel = Panel ("ShopPanel", true);
		menu.settingPanel = Panel ("SettingPanel");
		menu.helpPanel = Panel ("HelpPanel");
		menu.exitPanel = Panel ("ExitPanel");
		menu.cointxt = Label ("CoinText");
		menu.adsReport = Label ("AdsReport");
		// Both sound buttons sit under the setting panel and start with the "on" sprite.
		menu.musicBtn = Make ("MusicButton", Vector3.zero, menu.settingPanel);
		menu.soundBtn = Make ("SoundButton", Vector3.zero, menu.settingPanel);
		menu.soundOn = new Sprite { name = "on" };
		menu.soundOff = new Sprite { name = "off" };
		menu.musicBtn.AddComponent<Image> ().sprite = menu.soundOn;
		menu.soundBtn.AddComponent<Image> ().sprite = menu.soundOn;
		// Ten locks, Lock1 to Lock10, under the level panel.
		menu.levels = Enumerable.Range (1, 10).Select (i => Make ("Lock" + i, Vector3.zero, menu.levelPanel)).ToArray ();
		string[] guns = { "pistal", "shotgun", "mp5", "ak47", "m4", "sniper" };
		// Paired with guns by index; Weaponnumbr is the index plus one, so pistal is 1 at price 0
		// and sniper is 6 at 1200.
		int[] prices = { 0, 300, 500, 800, 1000, 1200 };
		for (int i = 0; i < guns.Length; i++) {
			GameObject entry = Make (guns [i], Vector3.zero, menu.shopPanel);
			Playershop shop = entry.AddComponent<Playershop> ();
			// A component's name is its own here, apart from its object's, and it is what Report
			// prints for each entry.
			shop.name = guns [i];
			shop.Weaponnumbr = i + 1;
			shop.price = prices [i];
			shop.buybtn = Make ("Buy", Vector3.zero, entry);
			shop.usebtn = Make ("Use", Vector3.zero, entry);
			shop.txtusing = Label ("UseText", shop.usebtn);
			shop.txtNotCoin = Label ("NotEnoughCoins", entry);
		}
	}

	// A straight track 600 long: stations at 120, 300 and 480, deer at 215, the crossing at 390.
	static void BuildLevel () {
		GameObject track = new GameObject ("Spline");
		BezierSpline spline = track.AddComponent<BezierSpline> ();
		// Seven points make (7 - 1) / 3 = 2 curves along x = 10 from z = 20 to 620; evenly spaced
		// points on a line give a straight track walked at an even pace, so progress p stands at z
		// = 20 + 600p, and the station at 120 is at p = 1/6.
		spline.points = Enumerable.Range (0, 7).Select (i => new Vector3 (10, 0, 20 + 100 * i)).ToArray ();
		new GameObject ("Weapons").AddComponent<SelectWeap> ();
		Slider slider = Make ("Slider", Vector3.zero, null, "slider").AddComponent<Slider> ();

		GameObject[] parts = new GameObject[5];
		for (int i = 0; i < parts.Length; i++) {
			// The engine, tagged Player, stands at z = 20 and the four bogies behind it at 16, 12,
			// 8 and 4, each with a solid sphere of radius 1.
			parts [i] = Make (i == 0 ? "Engine" : "Bogie" + i, new Vector3 (10, 0, 20 - 4 * i), null, i == 0 ? "Player" : "booogies");
			Body (parts [i], 1, false);
			if (i > 0) {
				// Only the bogies carry wheels.
				Make ("Wheel", parts [i].transform.position, parts [i]).AddComponent<tyreRotation> ();
				Make ("BlackWheel", parts [i].transform.position, parts [i]).AddComponent<tyreRotBlack> ();
			}
		}
		parts [0].AddComponent<AudioSource> ();
		walker = parts [0].AddComponent<SplineWalker> ();
		walker.spline = spline;
		walker.speedCont = slider;
		walker.lookForward = true;
		walker.mode = SplineWalkerMode.Once;
		walker.trainParts = parts;
		walker.speedy = 0.01f;
		walker.BoogyDis = 4;
		// All four equal BoogyDis, the 4 units between the parts.
		walker.www = walker.xxx = walker.yyy = walker.zzz = 4;

		train = parts [0].AddComponent<TrainController> ();
		train.HeadLight = Make ("HeadLight", parts [0].transform.position, parts [0]);
		// A root object, hidden from the start; Report names it while it is active.
		train.ShowHand = Make ("HandHint", Vector3.zero);
		train.ShowHand.SetActive (false);
		train.horn = Make ("Horn", Vector3.zero, parts [0]);
		train.horn.AddComponent<AudioSource> ();

		float[] at = { 120, 300, 480 };
		stops = new SphereCollider[3];
		GameObject[] platforms = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// For each station: a small trigger tagged trainstop 20 units before it, a trigger of
			// radius 7 tagged stophere on it (disabling this one is what Report counts as a stop
			// made), and a platform beside the track 8 units before it.
			Body (Make ("StopMarker" + (i + 1), new Vector3 (10, 0, at [i] - 20), null, "trainstop"), 1, true);
			stops [i] = Body (Make ("StopZone" + (i + 1), new Vector3 (10, 0, at [i]), null, "stophere"), 7, true);
			platforms [i] = Make ("Platform" + (i + 1), new Vector3 (14, 0, at [i] - 8));
		}
		// Both bus stops stand at the last station; the new one starts hidden.
		train.N_Bustop = new [] { Make ("BusStopNew", new Vector3 (16, 0, 480)), Make ("BusStopOld", new Vector3 (16, 0, 480)) };
		train.N_Bustop [0].SetActive (false);

		train.citizenO = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Citizens 1 and 2 wait at the station at 120, and 3 and 4 at the one at 300;
			// Citizen2, for instance, stands at z = 120 - 6 - 4 = 110.
			int station = i / 2;
			GameObject citizen = train.citizenO [i] = Make ("Citizen" + (i + 1), new Vector3 (14, 0, at [station] - 6 - 4 * (i % 2)));
			civilianWAlk boarding = citizen.AddComponent<civilianWAlk> ();
			// The door is made at the world place of bogie 1 or 2 (z 16 or 12) and then parented
			// to it, so it rides with the train.
			boarding.target = Make ("Door", new Vector3 (11.5f, 0, 20 - 4 * (1 + i % 2)), parts [1 + i % 2]).transform;
			boarding.speed = 2;
			boarding.enabled = false;
			civilianWalktoStop leaving = citizen.AddComponent<civilianWalktoStop> ();
			// Each citizen's walk ends at the next station's platform: from 120 at z 292, from 300
			// at z 472.
			leaving.target = platforms [station + 1].transform;
			leaving.speed = 2;
			leaving.enabled = false;
		}

		// Centred at z 180 with radius 50, the zone spans 130 to 230 and so takes in both deer.
		Body (Make ("DeerZone", new Vector3 (10, 0, 180), null, "hornzonedeer"), 50, true);
		train.deer = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// The deer stand on the track at z 215 and 219 with solid bodies; their Animator
			// carries the run flag that Report reads.
			GameObject deer = train.deer [i] = Make ("Deer" + (i + 1), new Vector3 (10 + i, 0, 215 + 4 * i), null, "stag");
			Body (deer, 1, false);
			deer.AddComponent<Animator> ();
			PAthFollow run = deer.AddComponent<PAthFollow> ();
			// Both run off the track, to x 25 and then x 40.
			run.path = new [] { Make ("DeerPath", new Vector3 (25, 0, 220)).transform, Make ("DeerPath", new Vector3 (40, 0, 240)).transform };
			run.speed = 5;
		}
		train.Crossing = Make ("Crossing", new Vector3 (14, 0, 390));
		train.Crossing.AddComponent<Animator> ();
		// The crossing's trigger spans z 340 to 440, and the close flag on the crossing's Animator
		// is what Report shows.
		Body (Make ("CrossingZone", new Vector3 (10, 0, 390), null, "hornzone"), 50, true);
	}
}

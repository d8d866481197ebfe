/*
 * Checks standalone scripts built in an empty scene: each test makes its objects with At or new
 * GameObject, fills the component's public fields by hand, runs simulated time and compares
 * positions, flags or files. CutScene gathers the many objects that forLvl6to10 needs into one
 * fixture.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherTests {

	/// <summary>
	/// Sets the world position first, then the parent; a null parent leaves the object at the root.
	/// </summary>
	static GameObject At (string name, Vector3 position, GameObject parent = null) {
		GameObject g = new GameObject (name);
		g.transform.position = position;
		g.transform.parent = parent?.transform;
		return g;
	}

	[Fact]
	public void TheWaypointTrainRunsToTheLastWaypointAndBackToTheFirst () {
		Play.Empty ();
		GameObject container = new GameObject ("Waypoints");
		// Twelve waypoints, 5 apart along z from 0 to 55, all children of the container.
		Transform[] points = Enumerable.Range (0, 12).Select (i => At ("Waypoint", new Vector3 (0, 0, 5 * i), container).transform).ToArray ();
		// Three parts at z 0, -2 and -4, each 0.375 off in x.
		GameObject[] parts = Enumerable.Range (0, 3).Select (i => At ("Part", new Vector3 (0.375f, 0, -2 * i))).ToArray ();
		TrackFollowingTrain train = new GameObject ("Train").AddComponent<TrackFollowingTrain> ();
		train.waypointContainer = container;
		train.trainparts = parts;
		train.currentWaypoints = new List<int> ();
		train.startCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));
		train.RotSpeed = 10;
		Scenes.Run (Scenes.Frame);
		train.StartTrain ();
		Scenes.Run (40);
		// Direction 0 means the train has halted; 40 seconds covers the 55 units to the last
		// waypoint.
		Assert.Equal (0, train.direction);
		Play.Near (points [11].position, parts [0].transform.position, 0.2f);
		// Starting again from the far end sets direction to -1, back toward the first waypoint.
		train.StartTrain ();
		Assert.Equal (-1, train.direction);
		Scenes.Run (40);
		Assert.Equal (0, train.direction);
		Play.Near (points [0].position, parts [0].transform.position, 0.2f);
		Play.Near (points [0].position, parts [2].transform.position, 0.2f);
	}

	[Fact]
	public void TheSplineChainsItsCurvesAndTheDecoratorPlacesCopiesAlongIt () {
		Play.Empty ();
		BezierSpline spline = At ("Spline", new Vector3 (100, 0, 0)).AddComponent<BezierSpline> ();
		// Seven points make two cubic curves sharing (20, 0, 20); the spline object sits at x 100,
		// so every point is shifted by 100 in x.
		spline.points = new [] { new Vector3 (0, 0, 0), new Vector3 (0, 0, 10), new Vector3 (10, 0, 20), new Vector3 (20, 0, 20), new Vector3 (30, 0, 20), new Vector3 (40, 0, 10), new Vector3 (40, 0, 0) };
		Play.Near (new Vector3 (120, 0, 20), spline.GetPoint (0.5f));
		Play.Near (new Vector3 (140, 0, 0), spline.GetPoint (1));
		// t 0.25 is halfway along the first curve: 0.125·P0 + 0.375·P1 + 0.375·P2 + 0.125·P3 gives
		// x 3.75 + 2.5 = 6.25 and z 3.75 + 7.5 + 2.5 = 13.75, plus 100 in x.
		Play.Near (new Vector3 (106.25f, 0, 13.75f), spline.GetPoint (0.25f));
		Play.Near (Vector3.forward, spline.GetDirection (0));
		// At the join the tangent runs from (10, 0, 20) to (20, 0, 20), so along +x.
		Play.Near (new Vector3 (1, 0, 0), spline.GetDirection (0.5f));

		GameObject decorator = new GameObject ("Decorator");
		// Kept inactive while its fields are filled, then switched on so the decorator finds them
		// set.
		decorator.SetActive (false);
		SplineDecorator decoration = decorator.AddComponent<SplineDecorator> ();
		decoration.spline = spline;
		decoration.frequency = 2;
		decoration.lookForward = true;
		decoration.items = Enumerable.Range (0, 3).Select (i => new GameObject ("Tree" + i).transform).ToArray ();
		decorator.SetActive (true);
		// Skip(1) drops the decorator's own transform; frequency 2 times 3 items gives 6 copies.
		Transform[] copies = decorator.GetComponentsInChildren<Transform> ().Skip (1).ToArray ();
		Assert.Equal (6, copies.Length);
		for (int p = 0; p < 6; p++) {
			Assert.Same (decorator.transform, copies [p].parent);
			// Six copies over five steps put copy p at t = p/5 = p·0.2, the first at 0 and the
			// last at 1.
			Play.Near (spline.GetPoint (p * 0.2f), copies [p].position);
			Play.Near (spline.GetDirection (p * 0.2f), copies [p].forward);
		}
	}

	class CutScene {
		public GameObject player = new GameObject ("Player"), camera = new GameObject ("CutSceneCamera"), point = new GameObject ("CamPlayPoint");
		public GameObject train = new GameObject ("Train"), lvl7train = new GameObject ("Lvl7Train"), lvl7cam = new GameObject ("Lvl7Camera"), last = At ("TrainLastPoint", new Vector3 (50, 0, 0));
		public forLvl6to10 script = new GameObject ("Levels6to10").AddComponent<forLvl6to10> ();

		public CutScene (int level) {
			// CurrentLevel is saved before the first frame so the script sees which level it runs
			// in.
			PlayerPrefs.SetInt ("CurrentLevel", level);
			camera.AddComponent<Animation> ();
			player.transform.position = new Vector3 (0, 0, 20);
			script.playermain = player;
			script.cameraobj = camera;
			script.camPlayPoint = point;
			script.mainslidr = new GameObject ("Slider").AddComponent<Slider> ();
			script.trian = train;
			script.lvl7trian = lvl7train;
			script.lvl7triancam = lvl7cam;
			script.trianLastPoint = last;
			script.lvl6canvas = new GameObject ("Canvas6").AddComponent<Canvas> ();
			script.lvl7canvas = new GameObject ("Canvas7").AddComponent<Canvas> ();
			Scenes.Run (Scenes.Frame);
		}
	}

	[Fact]
	public void LevelSixHandsOverToTheCutSceneAndLevelSevenHandsBack () {
		Play.Empty ();
		CutScene six = new CutScene (5);
		Assert.False (six.camera.activeSelf);
		Assert.False (six.train.activeSelf);
		// The player moves from 20 to 3 units from camPlayPoint, which sits at the origin; the cut
		// scene starts on the next frame.
		six.player.transform.position = new Vector3 (3, 0, 0);
		Scenes.Run (Scenes.Frame);
		Assert.True (six.camera.activeSelf);
		Assert.True (six.train.activeSelf);
		Assert.False (six.player.activeSelf);
		Scenes.Run (4);
		// After 4 seconds the slider reads 100 and the player is still hidden; by 7 it is back and
		// the camera off; by 12 the train is gone.
		Assert.Equal (100, six.script.mainslidr.value);
		Assert.False (six.player.activeSelf);
		Scenes.Run (3);
		Assert.True (six.player.activeSelf);
		Assert.False (six.camera.activeSelf);
		Assert.True (six.train.activeSelf);
		Scenes.Run (5);
		Assert.False (six.train.activeSelf);

		Play.Empty ();
		CutScene seven = new CutScene (6);
		seven.script.mainslidr.value = 8;
		Assert.True (seven.lvl7cam.activeSelf);
		// Half a unit short of trianLastPoint at (50, 0, 0) ends the level-seven scene: its camera
		// and canvas go off and the slider drops from 8 to 0.
		seven.lvl7train.transform.position = new Vector3 (49.5f, 0, 0);
		Scenes.Run (Scenes.Frame);
		Assert.False (seven.lvl7cam.activeSelf);
		Assert.False (seven.script.lvl7canvas.enabled);
		Assert.Equal (0, seven.script.mainslidr.value);
	}

	[Fact]
	public void TheEnemyAttacksOnlyAPlayerFirstOnItsRayWithinSeven () {
		Play.Empty ();
		Raycast_Enemy enemy = new GameObject ("Enemy").AddComponent<Raycast_Enemy> ();
		enemy.anim = enemy.gameObject;
		Animation run = enemy.gameObject.AddComponent<Animation> ();
		GameObject player = At ("Player", new Vector3 (0, 0, 8));
		player.tag = "Player";
		player.AddComponent<SphereCollider> ();
		// At z 8 the stub's ray meets the default 0.5 sphere 7.5 away, past 7, so no attack.
		Scenes.Run (0.1f);
		Assert.False (enemy.attack);
		player.transform.position = new Vector3 (0, 0, 6);
		GameObject wall = At ("Wall", new Vector3 (0, 0, 3));
		wall.AddComponent<SphereCollider> ();
		// At z 6 the player's surface is 5.5 away, but the wall at z 3 is nearer and is hit first.
		Scenes.Run (0.1f);
		Assert.False (enemy.attack);
		wall.SetActive (false);
		Scenes.Run (0.1f);
		Assert.True (enemy.attack);
		Assert.True (run.IsPlaying ("Run"));
	}

	[Fact]
	public void TheFollowCameraSitsWhereCamposIs () {
		Play.Empty ();
		GameObject campos = new GameObject ("CamPos") { tag = "campos" };
		GameObject camera = new GameObject ("Camera");
		camera.AddComponent<camPos2> ();
		campos.transform.position = new Vector3 (1, 2, 3);
		// Facing (5, 2, 3) from (1, 2, 3) makes the forward +x.
		campos.transform.LookAt (new Vector3 (5, 2, 3));
		Scenes.Run (Scenes.Frame);
		Play.Near (campos.transform.position, camera.transform.position);
		Play.Near (campos.transform.forward, camera.transform.forward);
	}

	[Fact]
	public void TheBusTurnsThirtyDegreesASecondAboutTheDownAxis () {
		Play.Empty ();
		GameObject bus = new GameObject ("Bus");
		bus.AddComponent<busRot> ();
		Scenes.Run (1);
		// Turning (0, 0, 1) by 30 degrees about the down axis gives (-sin 30, 0, cos 30).
		Play.Near (new Vector3 (-0.5f, 0, 0.866f), bus.transform.forward);
	}

	[Fact]
	public void F9WritesTheFirstFreeScreenshotNumber () {
		// Screenshots go to the working directory, so it is moved to a fresh temp folder and put
		// back in finally.
		string folder = Directory.CreateTempSubdirectory ().FullName, was = Directory.GetCurrentDirectory ();
		Directory.SetCurrentDirectory (folder);
		try {
			// An empty screenshot1.png takes number 1, so F9 must write number 2.
			File.WriteAllBytes ("screenshot1.png", new byte [0]);
			Play.Empty ();
			new GameObject ("Screenshots").AddComponent<TakeScreenshot> ();
			Scenes.Run (1);
			// Without the key, a second passes and no file is written.
			Assert.Single (Directory.GetFiles (folder));
			Host.PressKey ("F9");
			Scenes.Run (Scenes.Frame);
			Assert.True (File.Exists ("screenshot2.png"));
			Assert.Equal (2, Directory.GetFiles (folder).Length);
		} finally {
			Directory.SetCurrentDirectory (was);
		}
	}
}

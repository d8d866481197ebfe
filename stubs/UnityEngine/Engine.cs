// Stand-in for the Unity engine's objects, components, life cycle, coroutines, time, input,
// scenes, prefs and log. Unity can't run here; the Host class at the end is the host side that
// example/ and tests/ drive: one frame at a time, and a key press for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		static GameObject Of (Object o) {
			return o as GameObject ?? ((Component)o).gameObject;
		}

		// Copies the object with its components and children, placed where the original stands.
		public static T Instantiate<T> (T original) where T : Object {
			GameObject source = Of (original);
			GameObject copy = source.Copy (null);
			foreach (GameObject g in copy.Tree ()) {
				g.Refresh ();
			}
			return (T)(original is GameObject ? copy : (Object)copy.components [source.components.IndexOf ((Component)(Object)original)]);
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		// Whole objects only: the game destroys no single component.
		public static void Destroy (Object obj) {
			Host.doomed.Add ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			Of (target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		/// <summary>
		/// Any string is taken as a tag here; Unity throws when a tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			all.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
			foreach (GameObject g in Tree ()) {
				g.Refresh ();
			}
		}

		internal void Refresh () {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ()) {
				m.Refresh ();
			}
		}

		void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			(c as MonoBehaviour)?.Refresh ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			Attach (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () {
			// The whole tree is searched, inactive objects included; Unity's call without
			// arguments skips inactive children.
			return Tree ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform child in transform.children.ToList ()) {
				foreach (GameObject g in child.gameObject.Tree ()) {
					yield return g;
				}
			}
		}

		// Calls the method by name, private ones too, on every MonoBehaviour of the object.
		public void SendMessage (string methodName, object value = null) {
			// A name that no script has is ignored here; with its default options Unity logs an
			// error when nothing receives the message.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ()) {
				m.Send (methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return all.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		internal GameObject Copy (Transform parent) {
			GameObject g = new GameObject (name);
			g.tag = tag;
			g.active = active;
			g.transform.localRotation = parent == null ? transform.rotation.q : transform.localRotation;
			g.transform.localPosition = parent == null ? transform.position : transform.localPosition;
			g.transform.Adopt (parent);
			foreach (Component c in components.Skip (1)) {
				Component clone = c.Clone ();
				clone.gameObject = g;
				g.components.Add (clone);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy (g.transform);
			}
			return g;
		}

		/// <summary>
		/// Killing sends no OnDisable or OnDestroy, which Unity calls on the scripts of a destroyed
		/// object.
		/// </summary>
		internal void Kill () {
			foreach (GameObject g in Tree ()) {
				all.Remove (g);
				Host.routines.RemoveAll (r => r.owner.gameObject == g);
			}
			transform.Adopt (null);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Clone () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				on = value;
				(this as MonoBehaviour)?.Refresh ();
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		bool awake, live;
		internal bool started;

		internal override Component Clone () {
			MonoBehaviour m = (MonoBehaviour)base.Clone ();
			m.awake = m.live = m.started = false;
			return m;
		}

		// Awake on the first activation, OnEnable on each one while enabled; deactivating the
		// object stops its coroutines.
		internal void Refresh () {
			if (!gameObject.activeInHierarchy) {
				Host.routines.RemoveAll (r => r.owner == this);
				live = false;
				return;
			}
			if (!awake) {
				awake = true;
				Send ("Awake");
			}
			if (enabled && !live) {
				live = true;
				Send ("OnEnable");
			}
			// A disabled behaviour, like a deactivated object above, gets no OnDisable here; Unity
			// sends it in both cases.
			live = enabled;
		}

		internal void Send (string method, object arg = null) {
			MethodInfo m;
			if (!methods.TryGetValue ((GetType (), method), out m)) {
				m = methods [(GetType (), method)] = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { arg }, null);
		}

		public void StartCoroutine (IEnumerator routine) {
			// Returns nothing, where Unity returns a Coroutine.
			Host.Resume (new Host.Routine { owner = this, body = routine });
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		internal System.Numerics.Quaternion localRotation = System.Numerics.Quaternion.Identity;
		Transform up;
		public Vector3 localPosition;

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Adopt (value);
				position = p;
				rotation = r;
			}
		}

		internal void Adopt (Transform value) {
			up?.children.Remove (this);
			up = value;
			value?.children.Add (this);
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.TransformPoint (localPosition); }
			set { localPosition = up == null ? value : new Quaternion (System.Numerics.Quaternion.Inverse (up.rotation.q)) * (value - up.position); }
		}

		public Quaternion rotation {
			get { return new Quaternion (up == null ? localRotation : up.rotation.q * localRotation); }
			set { localRotation = up == null ? value.q : System.Numerics.Quaternion.Inverse (up.rotation.q) * value.q; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		public Vector3 TransformPoint (Vector3 p) {
			return position + rotation * p;
		}

		public Vector3 TransformPoint (float x, float y, float z) {
			return TransformPoint (new Vector3 (x, y, z));
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * System.Numerics.Quaternion.CreateFromYawPitchRoll (eulers.y * Deg, eulers.x * Deg, eulers.z * Deg);
		}

		public void Translate (Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? TransformDirection (translation) : translation;
		}

		public void LookAt (Vector3 worldPosition) {
			if ((worldPosition - position).magnitude > 0) {
				rotation = Quaternion.LookRotation (worldPosition - position);
			}
		}

		const float Deg = (float)Math.PI / 180;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input {
		internal static HashSet<string> down = new HashSet<string> ();

		public static bool GetKeyDown (string name) {
			return down.Contains (name);
		}
	}

	public static class Application {
		internal static string next;
		internal static int nextIndex;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static event Action quitting;

		// Both loads take effect at the end of the frame; a scene loaded by name has no build index here.
		public static void LoadLevel (string name) {
			next = name;
			nextIndex = -1;
		}

		public static void LoadLevel (int index) {
			next = "";
			nextIndex = index;
		}

		/// <summary>
		/// Only the event is raised and the program runs on; a Unity player would also exit.
		/// </summary>
		public static void Quit () {
			quitting?.Invoke ();
		}

		public static void OpenURL (string url) {
			Debug.Log ("OpenURL (nothing opened): " + url);
		}

		// No renderer: the file is a blank 1x1 PNG.
		public static void CaptureScreenshot (string filename) {
			File.WriteAllBytes (filename, Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live in memory only and are gone when the process ends; Unity keeps them on disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "") {
			return prefs.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static void SetString (string key, string value) {
			prefs [key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	// Nothing is drawn, so a colour holds nothing.
	public struct Color {
		public static Color green { get { return new Color (); } }
	}

	public static class Debug {
		// The player's log.
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}

	// Not Unity API: the host's side, which plays the player loop.
	public static class Host {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		internal static List<Routine> routines = new List<Routine> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		static HashSet<string> pressed = new HashSet<string> ();
		static double clock, fixedClock;
		static int frames;

		public static void PressKey (string key) {
			pressed.Add (key.ToLower ());
		}

		// Runs to the next yield: null resumes next frame, WaitForSeconds after that much scaled time.
		internal static void Resume (Routine r) {
			r.frame = frames;
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.until = r.body.Current is WaitForSeconds w ? clock + w.seconds - 1e-5 : 0;
			if (!routines.Contains (r)) {
				routines.Add (r);
			}
		}

		static void Each (string method) {
			foreach (MonoBehaviour m in GameObject.all.ToList ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.Send (method);
				}
			}
		}

		// Runs one frame of the given length; true when a level was loaded at its end.
		public static bool Frame (float seconds) {
			frames++;
			Input.down = pressed;
			pressed = new HashSet<string> ();
			float dt = seconds * Time.timeScale;
			clock += dt;
			Time.time = (float)clock;
			foreach (MonoBehaviour m in GameObject.all.ToList ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (!m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					m.Send ("Start");
				}
			}
			Time.deltaTime = 0.02f;
			for (; fixedClock + 0.02 <= clock + 1e-6; fixedClock += 0.02) {
				Each ("FixedUpdate");
				Physics.Step ();
			}
			Time.deltaTime = Time.smoothDeltaTime = dt;
			Each ("Update");
			foreach (Routine r in routines.ToList ()) {
				if (routines.Contains (r) && r.frame < frames && clock >= r.until) {
					Resume (r);
				}
			}
			Each ("LateUpdate");
			foreach (GameObject g in doomed) {
				g.Kill ();
			}
			doomed.Clear ();
			if (Application.next == null) {
				return false;
			}
			foreach (GameObject g in GameObject.all.Where (g => !g.kept && g.transform.parent == null).ToList ()) {
				g.Kill ();
			}
			Application.loadedLevelName = Application.next;
			Application.loadedLevel = Application.nextIndex;
			Application.next = null;
			return true;
		}
	}
}

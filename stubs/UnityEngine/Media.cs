// Stand-in for Unity's UI, sound, animation state and plain sphere physics. Nothing is drawn or
// heard: each keeps the state that the game's scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class Canvas : Behaviour {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Animation : Behaviour {
		string playing;

		/// <summary>
		/// Always true, recording the name even for a clip that does not exist; Unity returns false
		/// then.
		/// </summary>
		public bool Play (string animation = null) {
			playing = animation;
			return true;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.GetValueOrDefault (name);
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)> ();

		static List<SphereCollider> Colliders () {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<SphereCollider> ()).Where (c => c.enabled).ToList ();
		}

		// One fixed step: enter on first overlap, stay while overlapping, exit when parted.
		internal static void Step () {
			List<SphereCollider> cs = Colliders ();
			var now = new HashSet<(SphereCollider, SphereCollider)> ();
			for (int i = 0; i < cs.Count; i++) {
				for (int j = i + 1; j < cs.Count; j++) {
					if (Vector3.Distance (cs [i].transform.position, cs [j].transform.position) <= cs [i].radius + cs [j].radius) {
						now.Add ((cs [i], cs [j]));
					}
				}
			}
			foreach (var (a, b) in now) {
				if (a.isTrigger || b.isTrigger) {
					Tell (a, b, touching.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
				} else if (!touching.Contains ((a, b))) {
					a.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			foreach (var (a, b) in touching) {
				if (!now.Contains ((a, b)) && (a.isTrigger || b.isTrigger) && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
					Tell (a, b, "OnTriggerExit");
				}
			}
			touching = now;
		}

		static void Tell (SphereCollider a, SphereCollider b, string message) {
			a.gameObject.SendMessage (message, b);
			b.gameObject.SendMessage (message, a);
		}

		// The nearest collider along the ray; one that holds the origin is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (SphereCollider c in Colliders ()) {
				Vector3 oc = c.transform.position - origin;
				float along = Vector3.Dot (oc, d);
				float off = Vector3.Dot (oc, oc) - along * along;
				float r2 = c.radius * c.radius;
				if (oc.magnitude > c.radius && along > 0 && off <= r2 && along - (float)System.Math.Sqrt (r2 - off) < hitInfo.distance) {
					hitInfo = new RaycastHit { distance = along - (float)System.Math.Sqrt (r2 - off), collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}

// Stand-in for Unity's maths: Vector3, Quaternion and AnimationCurve, as Unity defines them.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }

		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		internal static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float d = Distance (current, target);
			return d <= maxDistanceDelta || d == 0 ? target : current + (target - current) / d * maxDistanceDelta;
		}

		// Turns a's direction toward b's by the fraction t of the angle between them.
		static Vector3 Turn (Vector3 a, Vector3 b, float t) {
			Vector3 u = a.normalized, v = b.normalized;
			float angle = (float)Math.Acos (Math.Clamp (Dot (u, v), -1f, 1f));
			if (angle < 1e-4f) {
				return (u + (v - u) * t).normalized;
			}
			return (u * (float)Math.Sin ((1 - t) * angle) + v * (float)Math.Sin (t * angle)) / (float)Math.Sin (angle);
		}

		// Slerps the direction and lerps the length.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return Turn (a, b, t) * (a.magnitude + (b.magnitude - a.magnitude) * t);
		}

		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float angle = (float)Math.Acos (Math.Clamp (Dot (current.normalized, target.normalized), -1f, 1f));
			float t = angle <= maxRadiansDelta ? 1 : maxRadiansDelta / angle;
			return Turn (current, target, t) * (current.magnitude + Math.Clamp (target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta));
		}

		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }
	}

	public struct Quaternion {
		internal N.Quaternion q;

		internal Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			N.Vector3 v = N.Vector3.Transform (point.n, rotation.q);
			return new Vector3 (v.X, v.Y, v.Z);
		}

		// The rotation whose forward is the direction and whose up leans to the world's up.
		internal static Quaternion LookRotation (Vector3 forward) {
			N.Vector3 z = N.Vector3.Normalize (forward.n);
			N.Vector3 x = N.Vector3.Cross (N.Vector3.UnitY, z);
			x = x.Length () < 1e-5f ? N.Vector3.UnitX : N.Vector3.Normalize (x);
			N.Vector3 y = N.Vector3.Cross (z, x);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe (float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	// Interpolates linearly between its keys, clamped at the ends.
	public class AnimationCurve {
		Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) {
			this.keys = keys;
		}

		/// <summary>
		/// Unity's curves follow each key's tangents, so between keys this gives the straight-line
		/// value where Unity may give a curved one.
		/// </summary>
		public float Evaluate (float time) {
			for (int i = 0; i < keys.Length; i++) {
				if (time < keys [i].time) {
					return i == 0 ? keys [0].value : keys [i - 1].value + (keys [i].value - keys [i - 1].value) * (time - keys [i - 1].time) / (keys [i].time - keys [i - 1].time);
				}
			}
			return keys [keys.Length - 1].value;
		}
	}
}

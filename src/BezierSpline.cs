using UnityEngine;

/// <summary>
/// A chain of cubic Bézier curves through its control points, in local space: three points per
/// curve plus the first. t runs 0..1 over the whole chain.
/// </summary>
public class BezierSpline : MonoBehaviour {

	public Vector3[] points;
	public bool Loop;

	public Vector3 GetPoint (float t) {
		int i = Curve (ref t);
		float u = 1f - t;
		return transform.TransformPoint (u * u * u * points [i] + 3f * u * u * t * points [i + 1] + 3f * u * t * t * points [i + 2] + t * t * t * points [i + 3]);
	}

	public Vector3 GetDirection (float t) {
		int i = Curve (ref t);
		float u = 1f - t;
		Vector3 velocity = 3f * u * u * (points [i + 1] - points [i]) + 6f * u * t * (points [i + 2] - points [i + 1]) + 3f * t * t * (points [i + 3] - points [i + 2]);
		return transform.TransformDirection (velocity).normalized;
	}

	// Returns the first point of the curve that t falls on, and turns t into the place along it.
	int Curve (ref float t) {
		if (t >= 1f) {
			t = 1f;
			return points.Length - 4;
		}
		t = System.Math.Max (t, 0f) * ((points.Length - 1) / 3);
		int i = (int)t;
		t -= i;
		return i * 3;
	}
}

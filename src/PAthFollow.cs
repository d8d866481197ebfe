using UnityEngine;

/// <summary>
/// Once nowMove is set (the horn scared the deer), walks along the path's points, facing the way,
/// and stops at the last.
/// </summary>
public class PAthFollow : MonoBehaviour {

	public Transform[] path;
	public float speed;
	public bool nowMove;
	int point;

	void Update () {
		if (!nowMove || point >= path.Length) {
			return;
		}
		transform.LookAt (path [point].position);
		transform.position = Vector3.MoveTowards (transform.position, path [point].position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, path [point].position) < 0.01f) {
			point++;
		}
	}
}

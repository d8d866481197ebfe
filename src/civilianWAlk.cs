using UnityEngine;

/// <summary>
/// A passenger boarding. TrainController enables it at a stop; it walks the citizen to its door
/// on the train, where the citizen rides along hidden until the next stop shows it again.
/// </summary>
public class civilianWAlk : MonoBehaviour {

	public Transform target;
	public float speed;

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target.position) < 0.01f) {
			transform.parent = target;
			enabled = false;
			gameObject.SetActive (false);
		}
	}
}

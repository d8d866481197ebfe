using UnityEngine;

/// <summary>
/// A passenger leaving: once enabled, steps off the train and walks the citizen to its stop,
/// where it stays.
/// </summary>
public class civilianWalktoStop : MonoBehaviour {

	public Transform target;
	public float speed;

	void OnEnable () {
		transform.parent = null;
	}

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
	}
}

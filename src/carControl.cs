/*
 * A collision with an object tagged Player or booogies records a failed level and loads scene
 * index 5.
 */
using UnityEngine;

public class carControl : MonoBehaviour {

	void OnCollisionEnter(Collision col){ 
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "booogies") {
			PlayerPrefs.SetInt ("isLevelCompleted", 0);
			Application.LoadLevel(5);

		}

	}
}

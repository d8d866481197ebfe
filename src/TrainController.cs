/*
 * Holds the shared train state that other scripts read through the static insta, set in Start, and
 * reacts to what the train touches. A brake request in PressingBrake becomes stopTrain after a
 * tenth of a second. Entering a "stophere" trigger while stopTrain is set marks stopitHere,
 * advances the stop count that drives the passenger scenes, and clears both flags seven seconds
 * later. Leaving a stop trigger without braking, or touching a "stag" or "car", records a failed
 * level and loads the end scene.
 */
using System.Collections;
using System.Collections.Generic;
using DarkArtsStudios.ScreenshotCreator;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class TrainController : MonoBehaviour {
	public static TrainController insta;
	public bool stopTrain;
	public bool stopitHere;
	public GameObject HeadLight,ShowHand,Crossing;
	public GameObject[] deer;
	public bool PressingBrake;
	public bool NowMove;
	public GameObject horn;
	public GameObject[] N_Bustop;
	float stopCounter;
	public bool hornTdeer;
	public bool hornT;
	bool hornbuzz, hornbuzzDeer;
	float crossingTimer;
	bool nowmoveTrain;
	float passPickTimer;
	/// <summary>
	/// stopCount is static but reset in Start, so it counts stops within the loaded scene; the
	/// third stop finishes the level.
	/// </summary>
	static int stopCount;
	bool headlightOn;
	public GameObject[] citizenO;
	void Start () {
		insta = this;
		HeadLight.SetActive (false);
		stopCount = 0;
	}


	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "stag" || col.gameObject.tag == "car") {
			PlayerPrefs.SetInt ("isLevelCompleted", 0);
			Application.LoadLevel("endSCene");

		}

	}
	void OnTriggerEnter( Collider other){
		if (other.gameObject.tag == "trainstop") {
			ShowHand.SetActive (true);
			// Disabling the collider lets each trigger act only once.
			other.gameObject.GetComponent<Collider> ().enabled = false;
		}
		if (other.gameObject.tag == "stophere" && stopTrain) {
			stopitHere = true;
			nowmoveTrain = true;
			stopCount++;
			if (stopCount == 1) {
				citizenO [0].GetComponent<civilianWAlk> ().enabled = true;
				citizenO [1].GetComponent<civilianWAlk> ().enabled = true;
			} else if (stopCount == 2) {
				citizenO [0].SetActive (true);
				citizenO [1].SetActive (true);
				citizenO [0].GetComponent<civilianWalktoStop> ().enabled = true;
				citizenO [1].GetComponent<civilianWalktoStop> ().enabled = true;
				citizenO [2].GetComponent<civilianWAlk> ().enabled = true;
				citizenO [3].GetComponent<civilianWAlk> ().enabled = true;
			} else if (stopCount == 3) {
				N_Bustop [1].SetActive(false);
				N_Bustop [0].SetActive(true);
				citizenO [2].SetActive (true);
				citizenO [3].SetActive (true);
				citizenO [2].GetComponent<civilianWalktoStop> ().enabled = true;
				citizenO [3].GetComponent<civilianWalktoStop> ().enabled = true;
				// The third stop records a completed level and loads the end scene four seconds
				// later.
				StartCoroutine (LVL_COMP());
			}
			ShowHand.SetActive (false);
			StartCoroutine (hideHand ());

			other.gameObject.GetComponent<Collider> ().enabled = false;
		}
		if (other.gameObject.tag == "stag" || other.gameObject.tag == "car") {
			PlayerPrefs.SetInt ("isLevelCompleted", 0);
			Application.LoadLevel("endSCene");

		}
	}
	IEnumerator hideHand() {
		yield return new WaitForSeconds (4);
		ShowHand.SetActive (false);
	}
	IEnumerator LVL_COMP() {
		yield return new WaitForSeconds (4);
		PlayerPrefs.SetInt ("isLevelCompleted", 1);
		Application.LoadLevel("endSCene");

	}
	void OnTriggerStay( Collider other) {
		// The horn flags are set only while the horn's audio plays inside a zone; Update acts on
		// each of them once, guarded by hornbuzzDeer and hornbuzz.
		if (other.gameObject.tag == "hornzonedeer" && horn.GetComponent<AudioSource> ().isPlaying) {
			hornTdeer = true;
		}
		if (other.gameObject.tag == "hornzone" && horn.GetComponent<AudioSource> ().isPlaying) {
			hornT = true;
		}
	}   
	void OnTriggerExit( Collider other) {
		if (other.gameObject.tag == "stophere" && !stopTrain) {
			PlayerPrefs.SetInt ("isLevelCompleted", 0);
			Application.LoadLevel ("endSCene");
		}
	}  
	public void BrakePress() {
		PressingBrake = true;
	}
	//headlight controls

	public void HeadLights(){
		if (!headlightOn) {
			HeadLight.SetActive (true);
		} else {
			HeadLight.SetActive (false);

		}
		headlightOn = !headlightOn;
	}
	void Update () {
		//brake 
		if (PressingBrake) {
			stopCounter += Time.deltaTime;
			// stopTrain is set only after the brake request has been held for more than 0.1
			// seconds.
			if (stopCounter > 0.1f) {
				stopTrain = true;
				PressingBrake = false;
				stopCounter = 0;
			}
		}
		//hurn
		if (hornTdeer && !hornbuzzDeer) {
			deer [0].GetComponent<Animator> ().SetBool ("run", true);
			deer [1].GetComponent<Animator> ().SetBool ("run", true);
			deer [0].GetComponent<PAthFollow> ().nowMove = true;
			deer [1].GetComponent<PAthFollow> ().nowMove = true;
			hornbuzzDeer = true;

		}
		if (hornT && !hornbuzz) {
			Crossing.GetComponent<Animator> ().SetBool ("close", true);
			hornbuzz = true;

		}
		if (hornbuzz) {
			crossingTimer += Time.deltaTime;
			// After 30 seconds the crossing reopens and hornT and hornbuzz reset, so the horn can
			// close it again. hornbuzzDeer never resets, so the deer run only once.
			if (crossingTimer > 30) {
				Crossing.GetComponent<Animator> ().SetBool ("close", false);
				Crossing.GetComponent<Animator> ().SetBool ("open", true);
				crossingTimer = 0;
				hornT = false;
				hornbuzz = false;
			}
		}
		//train pulling
		if (nowmoveTrain) {
			passPickTimer += Time.deltaTime;
			// Seven seconds after a stop, the train is released.
			if (passPickTimer > 7) {
				stopTrain = false;
				stopitHere = false;
				passPickTimer = 0;
				nowmoveTrain = false;
			}
		}
	}
}

/*
 * When the scene starts, copies the saved "GunUse" choice (default 1) into
 * GameMainManager.Instance.weaponNumBuy and raises changingweap. chng6 then lowers the flag after
 * 3.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class SelectWeap : MonoBehaviour {
	bool started;
	
	void Start () {
		
		started = true;
		int gn = PlayerPrefs.GetInt("GunUse", 1);

		GameMainManager.Instance.weaponNumBuy = gn;
		// Raised before the coroutine starts, so changingweap is true for the whole delay.
		GameMainManager.Instance.changingweap = true;
		StartCoroutine(chng6());
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator chng1 () {
		yield return new WaitForSeconds (1.0f);
		GameMainManager.Instance.changingweap = false;
	} 

	IEnumerator chng2 () {
		yield return new WaitForSeconds (1.5f);
		GameMainManager.Instance.changingweap = false;
	} 

	IEnumerator chng3 () {
		yield return new WaitForSeconds (2.0f);
		GameMainManager.Instance.changingweap = false;
	} 

	IEnumerator chng4 () {
		yield return new WaitForSeconds (2.5f);
		GameMainManager.Instance.changingweap = false;
	} 

	IEnumerator chng5 () {
		yield return new WaitForSeconds (3.0f);
		GameMainManager.Instance.changingweap = false;
	} 

	/// <summary>
	/// This is the coroutine Start runs; its 3.5 second wait is scaled time, so a timeScale of 0
	/// keeps changingweap raised.
	/// </summary>
	IEnumerator chng6 () {
		yield return new WaitForSeconds (3.5f);
		GameMainManager.Instance.changingweap = false;
	} 
}

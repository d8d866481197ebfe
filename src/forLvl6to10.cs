/*
 * Runs level-specific cutscene steps, reading CurrentLevel from PlayerPrefs once in Start. At
 * level 5, the player walking within 4 units of camPlayPoint switches to the cutscene camera and
 * train. The camerastart coroutine then sets the slider to 100 after 4 seconds, returns control 3
 * seconds later and hides the train after 5 more. At level 6, control goes back to the player once
 * lvl7trian comes within 1 unit of trianLastPoint, and the slider resets to 0.
 */
using System.Collections;
using System.Collections.Generic;
using DarkArtsStudios.ScreenshotCreator;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;
using UnityEngine.UI;
public class forLvl6to10 : MonoBehaviour {
	public GameObject playermain,cameraobj;
	public GameObject camPlayPoint;
	public Slider mainslidr;
	public GameObject trian;
	public GameObject lvl7trian,lvl7triancam;
	public GameObject trianLastPoint;
	public Canvas lvl6canvas,lvl7canvas;
	float Dist;
	bool distout;
	int lvl;
	CharacterMotor chrm;


	void Start () {
		distout = true;
		lvl = PlayerPrefs.GetInt("CurrentLevel");

		if(lvl==5){
			lvl6canvas.enabled = false;
			playermain.SetActive(true);
			cameraobj.SetActive(false);
			distout = true;
			trian.SetActive(false);
			cameraobj.SetActive(false);

		}
		if(lvl==6){
			Destroy(cameraobj);
			playermain.SetActive(true);
			lvl7canvas.enabled = true;
			Destroy(trian);
			distout = true;
		}
	}
	void Update () {
		if(lvl==5){
			Dist = Vector3.Distance(playermain.transform.position,camPlayPoint.transform.position);
			if(Dist<=4 && distout){
				cameraobj.SetActive(true);
				playermain.SetActive(false);
				trian.SetActive(true);
				cameraobj.GetComponent<Animation>().Play();
				StartCoroutine	(camerastart());
				// Clearing distout keeps the cutscene from starting again.
				distout = false;
			
			}

		}
		if(lvl==6){
			Dist = Vector3.Distance(lvl7trian.transform.position,trianLastPoint.transform.position);
			if(Dist<=1 && distout){
				playermain.SetActive(true);
				distout = false;
				mainslidr.value = 0;
				lvl7triancam.SetActive(false);
				lvl7canvas.enabled = false;
			}
		}

	}
	IEnumerator camerastart(){
		yield return new WaitForSeconds(4f);
		mainslidr.value = 100;

		yield return new WaitForSeconds(3f);
		cameraobj.SetActive(false);
		playermain.SetActive(true);

		yield return new WaitForSeconds(5f);
		trian.SetActive(false);
	}

}

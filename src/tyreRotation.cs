/*
 * Spins this wheel 250 degrees per second on its left axis while the tagged slider exceeds 2 and
 * no stop holds the train.
 */
using UnityEngine;
using UnityEngine.UI;



public class tyreRotation : MonoBehaviour
{
	GameObject sli;
	void Start()
	{
		sli = GameObject.FindGameObjectWithTag ("slider");
	}
	void LateUpdate()
	{
		if (!TrainController.insta.stopitHere&&sli.GetComponent<Slider>().value>2f) {
			transform.Rotate (250 * Vector3.left * Time.deltaTime);
		}
	}
}

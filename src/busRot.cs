/*
 * Turns this object 30 degrees per second about its local down axis.
 */
using UnityEngine;

public class busRot : MonoBehaviour
{
	void Update()
	{
		transform.Rotate (30 * Vector3.down * Time.deltaTime);
	}
}

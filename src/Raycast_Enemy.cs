/*
 * Casts a ray forward each frame. When it first hits a "Player"-tagged collider within 7 units, it
 * plays "Run" on anim and raises attack.
 */
using UnityEngine;

public class Raycast_Enemy : MonoBehaviour {

	private RaycastHit hit;
	private float theDistance;
	public GameObject anim;

	public bool attack;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, fwd, Color.green);
		if (Physics.Raycast (transform.position, fwd , out hit)) // use hit as output parameter
		{	
			theDistance = hit.distance;
			// Distance is in world units along the ray; nothing in this class lowers attack again.
			if(theDistance <= 7 && hit.collider.gameObject.tag == "Player"){
				anim.GetComponent<Animation>().Play("Run");
				attack = true;
				print (theDistance + "  " + hit.collider.gameObject.name); 
			}
		} 

	}
}

/*
 * Drives every train part through the child transforms of a waypoint container, each part keeping
 * its own waypoint index in currentWaypoints. Start sizes that list to the number of parts and
 * collects the waypoints, shifting each one 0.375 units along its local x axis. StartTrain picks a
 * direction and steps all indices once. FixedUpdate then moves each part at a speed shaped by
 * startCurve until part 0's index runs past either end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackFollowingTrain : MonoBehaviour
{   
	public GameObject waypointContainer;
	public GameObject[] trainparts;

	public AnimationCurve startCurve;  
	private List<Transform> waypoints;
	public List<int> currentWaypoints;
	public float speed = 0.1f;  
	public float currentSpeed;
	private Vector3 velocity = Vector3.zero;
	private float startTime;
	public int direction;   

	public float RotSpeed;


	// Use this for initialization
	void Start () {    
		for(int i = 0; i < trainparts.Length; i++) {
			currentWaypoints.Add (0);
		}
		waypoints = GetWaypoints();
	}  

	void FixedUpdate () {    

		// Once part 0's index leaves the range, direction becomes 0 and no part moves until
		// StartTrain. A part whose own index has left the range stays put.
		if(currentWaypoints[0]>= waypoints.Count || currentWaypoints[0]<0) {
			direction = 0;
		}     
		else {
			for(int i = 0; i < trainparts.Length; i++) {
				if(currentWaypoints[i] >= 0 && currentWaypoints[i] < waypoints.Count)
					currentWaypoints[i] = MoveTransformTowardsWaypoint(trainparts[i].transform, currentWaypoints[i]);        
			}
		}
	}
	public void StartTrain() {


		speed = 5f;
		// When part 0's index is below 10 the train goes forward. From 10 up it reverses, but only
		// when direction is already 0.
		if(currentWaypoints[0]<10) {
			direction = 1;    
			for(int i = 0; i < currentWaypoints.Count; i++) {
				currentWaypoints[i]++;      
			}
		}
		else if(direction==0) {
			direction = -1;
			for(int i = 0; i < currentWaypoints.Count; i++) {
				currentWaypoints[i]--;      
			}
		}
		// startCurve is sampled at (time - startTime)/10, so it gets negative input for two
		// seconds and reaches 1 twelve seconds after this call.
		startTime= Time.time + 2;   

	}

	private List<Transform> GetWaypoints() {    
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
		List<Transform> actualWaypoints = new List<Transform>();   
		for (int i = 0; i < potentialWaypoints.Length; i++) {
			// GetComponentsInChildren also returns the container itself, which is left out here.
			if (potentialWaypoints[i] != waypointContainer.transform) {
				actualWaypoints.Add(potentialWaypoints[i]);
				var pos = new Vector3(0.375f,0f,0f);
				potentialWaypoints[i].Translate(pos,Space.Self);
			}  
		}  
		return actualWaypoints;
	}

	private int MoveTransformTowardsWaypoint(Transform tpartTF, int currentWaypoint) {    

		// With speed 5 and a curve value of 0.5, a part moves 2.5 units per second.
		currentSpeed=  speed * startCurve.Evaluate((Time.time -startTime)/ 10);   
		float distanceToMove = currentSpeed * Time.smoothDeltaTime;    
		// The forward vector turns at most RotSpeed radians per second toward the waypoint.
		Vector3 direction = Vector3.RotateTowards(tpartTF.forward, waypoints[currentWaypoint].position - tpartTF.position, RotSpeed*Time.deltaTime, 0.0F);


		Vector3 newPosition = Vector3.MoveTowards(tpartTF.position, waypoints[currentWaypoint].position, distanceToMove);
		float distFromWaypoint = Vector3.Distance(tpartTF.position, newPosition);

		// Moving less than the allowed distance by over 0.001 means the waypoint was reached, so
		// the index advances by direction. Past either end, the index is returned without moving,
		// which leaves that part in place.
		if ((distanceToMove - distFromWaypoint) > 0.001) {    
			currentWaypoint += this.direction;
			if(currentWaypoint>=0 && currentWaypoint < waypoints.Count) {
				newPosition = Vector3.MoveTowards(tpartTF.position, waypoints[currentWaypoint].position, distanceToMove);
			}
			else {
				return currentWaypoint;
			}
		}

		tpartTF.position = newPosition; 
		tpartTF.forward =direction;
		return currentWaypoint;
	}
}

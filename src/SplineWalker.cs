/*
 * Moves the lead train part along a spline each frame and pulls the following parts after it, with
 * the speed slider choosing the trip duration. A slider value of 1 or below starts a stepwise
 * brake that raises the duration and fades the engine sound; values from 1.1 to 6, and above 6,
 * set fixed durations. The shared TrainController's stopitHere flag freezes the train through a
 * duration of 3000000, and this script sets its PressingBrake flag to request a stop. Each
 * follower eases toward a point behind the part ahead of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplineWalker : MonoBehaviour {

    public BezierSpline spline;
	public float duration;
	public Slider speedCont;

    public bool lookForward;

    public SplineWalkerMode mode;
	public float progress;
	public float speedy;
	public GameObject[] trainParts;
	private bool goingForward = true;
	private Vector3 boogy1Pos, boogy2Pos, boogy3Pos, boogy4Pos;
	public float BoogyDis = 1;
	public float smooothness =1.5f;
	public float www, xxx, yyy, zzz;
	bool pressed;
	bool applyBrake;
	float brakeTimer;
	int counter;
	bool started;
    void Update ()
	{
		// Once the slider passes 1, the engine sound starts and started is set, which enables
		// braking later.
		if (speedCont.value > 1) {
			if (!trainParts [0].GetComponent<AudioSource> ().isPlaying) {
				trainParts [0].GetComponent<AudioSource> ().Play ();
			}
			started = true;
		}
		//acceleration form station
		if (TrainController.insta.stopitHere) {
			// A duration of 3000000 adds deltaTime/3000000 to progress, so the train effectively
			// stands still; later checks compare against this exact value.
			duration = 3000000;
		} else if (!TrainController.insta.stopitHere && speedCont.value > 6f) {
			duration = 290;
			counter = 0;


		}
		if (speedCont.value <= 1) {
			applyBrake = true;
			// pressed sends one brake request per slider drop. started is set only once the
			// slider has gone above 1, so starting at zero sends none.
			if (!TrainController.insta.PressingBrake && !pressed) {
				if (started) {
					TrainController.insta.PressingBrake = true;
				}
				pressed = true;
			}


			if (!started) {
				duration = 3000000;
			} else if (applyBrake) {
				// Every 0.2 seconds of braking away from a stop, the volume drops by 0.035, the
				// duration rises by 10 and counter goes up by one.
				brakeTimer += Time.deltaTime;
				if (brakeTimer > 0.2f) {
					if (!TrainController.insta.stopitHere) {
						if (trainParts [0].GetComponent<AudioSource> ().volume > 0f) {
							trainParts [0].GetComponent<AudioSource> ().volume -= 0.035f;
						}
						if (smooothness > 0.1f) {
							smooothness -= speedy;
						}


						if (duration <= 3000000) {
							duration += 10;
						}
						if (duration > 3000000) {
							duration = 3000000;

						}
						counter++;
						brakeTimer = 0;
					}  else {
						trainParts [0].GetComponent<AudioSource> ().volume = 0;
						duration = 3000000;
					}
				}
				// After 13 brake steps, a little over 2.6 seconds, the train is halted outright by
				// the 3000000 duration.
				if (counter == 13) {
					duration = 3000000;
					applyBrake = false;
					counter = 0;
				}
			}
		} else if (speedCont.value >= 1.1f && speedCont.value < 6f && !TrainController.insta.stopitHere) {
			if (trainParts [0].GetComponent<AudioSource> ().volume < 0.35f) {
				trainParts [0].GetComponent<AudioSource> ().volume += 0.001f;
			}
			counter = 0;
			pressed = false;
			duration = 350;
		} else if (speedCont.value > 6f && !TrainController.insta.stopitHere) {
			duration = 290;
			counter = 0;
			pressed = false;
			if (trainParts [0].GetComponent<AudioSource> ().volume < 0.35f) {
				trainParts [0].GetComponent<AudioSource> ().volume += 0.001f;
			}

		}
		//Speed increase using speed controler
		if (goingForward) {
			// progress is the spline parameter from 0 to 1, so with a duration of 290 one full
			// trip takes 290 seconds.
			progress += Time.deltaTime / duration;
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				} else if (mode == SplineWalkerMode.Loop) {
					progress -= 1f;
				} else {
					// In any mode other than Once or Loop, an overshoot to 1.02 reflects to 0.98
					// and the walk reverses.
					progress = 2f - progress;
					goingForward = false;
				}
			}
		} else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				// At the start of the spline, -0.02 reflects to 0.02 and the walk turns forward
				// again.
				progress = -progress;
				goingForward = true;
			}
		}

		Vector3 position = spline.GetPoint(progress); 
		trainParts [0].transform.position = position;
		//cheking distance between boogy
		float boogyDist = Vector3.Distance (trainParts [0].transform.localPosition, trainParts [1].transform.localPosition);
		// The gap between the lead part and the first follower tunes smooothness. A gap wider than
		// BoogyDis raises it by speedy each frame, and a narrower one lowers it, but not below
		// 1.8.
		if (boogyDist > BoogyDis && !TrainController.insta.stopitHere && duration != 3000000) {
			smooothness += speedy;
		} 
		else if (boogyDist < BoogyDis && !TrainController.insta.stopitHere && duration != 3000000) {
			if (smooothness >= 1.8f) {
				smooothness -= speedy;
			} 
			if (smooothness < 1.8f) {
				smooothness = 1.8f;
			}
		}   //end
			//getting boogies positions
		boogy1Pos = trainParts [0].transform.TransformPoint (0, 0, -www);	
		boogy2Pos = trainParts [1].transform.TransformPoint (0, 0, -xxx);	
		boogy3Pos = trainParts [2].transform.TransformPoint (0, 0, -yyy);	
		boogy4Pos = trainParts [3].transform.TransformPoint (0, 0, -zzz);	

		//boogy following engines
		if (!TrainController.insta.stopitHere && duration != 3000000) {
			// Each frame closes the fraction smooothness times deltaTime of the distance, about 3
			// percent at 1.8 and 60 fps. Followers hold still while the train is stopped.
			trainParts [1].transform.position = Vector3.Slerp (trainParts [1].transform.position, boogy1Pos, smooothness * Time.deltaTime);
			trainParts [2].transform.position = Vector3.Slerp (trainParts [2].transform.position, boogy2Pos, smooothness * Time.deltaTime);
			trainParts [3].transform.position = Vector3.Slerp (trainParts [3].transform.position, boogy3Pos, smooothness * Time.deltaTime);
			trainParts [4].transform.position = Vector3.Slerp (trainParts [4].transform.position, boogy4Pos, smooothness * Time.deltaTime);
		}//end

		if (lookForward) {
			trainParts [0].transform.LookAt (position + spline.GetDirection (progress));
		}  
	}
}

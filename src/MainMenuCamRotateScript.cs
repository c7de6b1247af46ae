/*
 * Each frame, while the saved CamRotateOn flag is 1, this turns the object about Y toward an angle
 * set by device tilt and eases toward it.
 */
using UnityEngine;

public class MainMenuCamRotateScript : MonoBehaviour {

	bool camCanRotate;
	public float smooth = 2.0f;
	public float tiltAngleY = 90.0f; 

	void start(){
		camCanRotate = true;
	}

	void Update () 
	{
		if (JCloudData.GetInt ("CamRotateOn") == 1) {
				// An acceleration x of 0.5 with tiltAngleY at 90 gives a target of 45 degrees.
				float tiltAroundY = Input.acceleration.x * tiltAngleY;
			
				Quaternion target = Quaternion.Euler(0, tiltAroundY, 0);
			
				transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * smooth);			
		}
	}	
}

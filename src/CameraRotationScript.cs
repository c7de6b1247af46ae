/*
 * Turns the camera about its vertical axis to follow the device's sideways tilt, easing toward the
 * target yaw each frame rather than snapping.
 */
using UnityEngine;

public class CameraRotationScript : MonoBehaviour {
	
	public float smooth = 2.0f;					

	/// <summary>
	/// A sideways tilt of 0.5 on x gives a target yaw of 45 degrees.
	/// </summary>
	public float tiltAngleY = 90.0f;			

	void Update () {
		// Rotates in a level only once CameraLerpScript has returned the camera and GameMaster
		// allows it, or in the six level-select menus when CamRotateOn is 1.
		if (AudioManager.hasLerped && GameMaster.camCanRotate == true

		    || Application.loadedLevelName == "LevelSelectMenu1" && JCloudData.GetInt ("CamRotateOn") == 1

		    || Application.loadedLevelName == "LevelSelectMenu2" && JCloudData.GetInt ("CamRotateOn") == 1

		    || Application.loadedLevelName == "LevelSelectMenu3" && JCloudData.GetInt ("CamRotateOn") == 1

		    || Application.loadedLevelName == "LevelSelectMenu4" && JCloudData.GetInt ("CamRotateOn") == 1

		    || Application.loadedLevelName == "LevelSelectMenu5" && JCloudData.GetInt ("CamRotateOn") == 1

		    || Application.loadedLevelName == "LevelSelectMenu6" && JCloudData.GetInt ("CamRotateOn") == 1) {
			
			//ROTATIONS ====================================================
			//Get the Input from Device
			float tiltY = Input.acceleration.x * tiltAngleY;
			
			//Make the desired Rotation euler angle
			Quaternion target = Quaternion.Euler(0, tiltY,0);
			//Rotate from current rotation to target Rotation
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * smooth);
		}
	}
}

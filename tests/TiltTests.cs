/*
 * Checks that the level and menu cameras stay level until the opening pan has finished, camera
 * rotation is allowed and the "CamRotateOn" setting is on, and that they then turn toward the
 * device tilt.
 */
using UnityEngine;
using Xunit;

public class TiltTests : SceneTest
{
	[Fact]
	public void CameraFollowsTiltAfterTheOpeningPanInLevelSelectAndInTheMenu ()
	{
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Transform level = Add<CameraRotationScript> ("LevelCamera").transform;
		Transform menu = Add<MainMenuCamRotateScript> ("MenuCamera").transform;
		AudioManager.hasLerped = false;
		GameMaster.camCanRotate = true;
		Frames (1);
		// With hasLerped false, neither camera turns, even though camCanRotate is true.
		Assert.Equal (Quaternion.identity, level.rotation);
		Assert.Equal (Quaternion.identity, menu.rotation);
		GameMaster.camCanRotate = false;
		AudioManager.hasLerped = true;
		Frames (1);
		// After the pan, camCanRotate false still holds the camera level.
		Assert.Equal (Quaternion.identity, level.rotation);
		GameMaster.camCanRotate = true;
		JCloudData.SetInt ("CamRotateOn", 1);
		Frames (1);
		// An x tilt of 0.5 turns both cameras to a positive y rotation.
		Assert.True (level.rotation.y > 0.05f);
		Assert.True (menu.rotation.y > 0.05f);

		Engine.Clear ();
		Input.acceleration = new Vector3 (-0.5f, 0, 0);
		AudioManager.hasLerped = false;
		Application.LoadLevel ("LevelSelectMenu4");
		level = Add<CameraRotationScript> ("LevelSelectCamera").transform;
		Frames (1);
		// After loading "LevelSelectMenu4", a -0.5 tilt turns the camera the other way even with
		// hasLerped false.
		Assert.True (level.rotation.y < -0.05f);
	}
}

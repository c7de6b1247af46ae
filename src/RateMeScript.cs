/*
 * Handles the rate prompt. Start stops the loading spinner and stores that the prompt was shown.
 * The buttons either open the store page or stop sounds and load a menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMeScript : MonoBehaviour
{
	private void Start ()
	{
		Handheld.StopActivityIndicator();

		JCloudData.SetInt ("HasShownRate", 1);
	}
	
	public void GoToLevelSelectMenu ()
	{
		// The button does nothing while any of the three AchievementManager wait flags is set.
		if (!AchievementManager.victoryWait && !AchievementManager.doughWait && !AchievementManager.timeWait)
		{
			GameMaster.audioShare.StopAllSounds();
			
			Handheld.StartActivityIndicator();
			
			// Time is restored to normal before leaving, since the menus may have been reached
			// with the game paused.
			Time.timeScale = 1f;
			
			GameMaster.audioShare.PlayButtonSound ();
			
			// Picks a level-select scene from LastLevelLoaded: up to 17 gives menu 1, then bands
			// of 15 (18–32, 33–47, 48–62, 63–77) give menus 2 to 5, and 78 or more gives menu 6.
			// For example, 40 loads LevelSelectMenu3. The bands do not overlap, so only one load
			// runs.
			if (JCloudData.GetInt("LastLevelLoaded") <= 17)
			{
				Application.LoadLevel("LevelSelectMenu1");
			}
			
			if (JCloudData.GetInt("LastLevelLoaded") >= 18 && JCloudData.GetInt("LastLevelLoaded") <= 32)
			{
				Application.LoadLevel("LevelSelectMenu2");
			}
			
			if (JCloudData.GetInt("LastLevelLoaded") >= 33 && JCloudData.GetInt("LastLevelLoaded") <= 47)
			{
				Application.LoadLevel("LevelSelectMenu3");
			}
			
			if (JCloudData.GetInt("LastLevelLoaded") >= 48 && JCloudData.GetInt("LastLevelLoaded") <= 62)
			{
				Application.LoadLevel("LevelSelectMenu4");
			}
			
			if (JCloudData.GetInt("LastLevelLoaded") >= 63 && JCloudData.GetInt("LastLevelLoaded") <= 77)
			{
				Application.LoadLevel("LevelSelectMenu5");
			}
			
			if (JCloudData.GetInt("LastLevelLoaded") >= 78)
			{
				Application.LoadLevel("LevelSelectMenu6");
			}
		}
	}
	
	public void Rate ()
	{
		JCloudData.SetInt ("HasClickedRate", 1);

		GameMaster.audioShare.PlayButtonSound ();
		Application.OpenURL ("market://details?id=com.GarvaZo.Ixbetec");
		print ("RATE ME! 5 Stars!");
	}

	public void GoToMainMenu ()
	{
		GameMaster.audioShare.StopAllSounds();

		Handheld.StartActivityIndicator();

		GameMaster.audioShare.PlayButtonSound ();
		Application.LoadLevel ("MainMenu");
	}
}

/*
 * Lets the player skip the current level. SkipLevel loads the next build index when the level's
 * "hasSkippedLevel" flag is 1 and otherwise opens the purchase popup. The buy button starts a
 * "skip_level" purchase. Whenever the static isBuyingSkip flag is set, Update calls
 * SettingLevelStars once; that grants any missing stars, marks the level skipped and calls
 * SkipLevel again, which now loads the next level. Per-level progress uses JCloudData keys built
 * as "level" + build index + suffix.
 */
using UnityEngine;
using DeltaDNA;


public class PurchaseSkippedLevelScript : MonoBehaviour 
{
	public GameObject purchaseSkipLevelMenuObj;
	/// <summary>
	/// Update polls this each frame and clears it right after one SettingLevelStars call.
	/// </summary>
	public static bool isBuyingSkip;
	public Animator purchaseSkipLevelAnim;

	private GameMaster gameMaster;
	private AchievementManager achievementManager;

	private AudioManager audioManager;

	private void Start ()
	{
		// Looked up by name, so the scene must contain objects named "AudioManagerObj" and
		// "PlayerHub".
		audioManager = GameObject.Find ("AudioManagerObj").GetComponent<AudioManager> ();
		gameMaster = GameObject.Find ("PlayerHub").GetComponent<GameMaster> ();
		achievementManager = GameObject.Find ("PlayerHub").GetComponent<AchievementManager> ();
	}

	private void Update ()
	{
		if (isBuyingSkip)
		{
			SettingLevelStars();

			isBuyingSkip = false;
		}
	}

	public void SkipLevel ()
	{
		audioManager.PlayButtonSound ();
		if (JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "hasSkippedLevel") == 1)
		{
			gameMaster.nextLevel = Application.loadedLevel;

			// The increment is stored in nextLevel and then passed to LoadLevel; from build index
			// 5 this loads index 6.
			Application.LoadLevel (gameMaster.nextLevel += 1);
		}
		else
		{
			Singleton<SDK>.Instance.RecordEvent ("clickedSkipLevel");
			purchaseSkipLevelMenuObj.SetActive (true);
			purchaseSkipLevelAnim.speed = 1;
			purchaseSkipLevelAnim.SetTrigger ("SkipLevelPopUp");
		}
	}

	public void SkipLevelPurchaseNoThanks ()
	{
		audioManager.PlayButtonSound ();
		// Speed -1 plays the popup animation backwards, and the menu object is then deactivated in
		// the same call.
		purchaseSkipLevelAnim.speed = -1;
		purchaseSkipLevelAnim.SetTrigger ("SkipLevelPopUp");
		purchaseSkipLevelMenuObj.SetActive (false);
	}
	
	public void SkipLevelPurchaseFunction ()
	{ 
		Handheld.StartActivityIndicator();

		audioManager.PlayButtonSound ();
		GameBillingManagerExample.purchase ("skip_level");
	}

	/// <summary>
	/// Each star is granted only when its flag is 0: dough adds 30, win adds 10 and time adds 60 to
	/// totalStarScore, and each adds 1 to the level's own count. A level with no stars gains 100
	/// and a count of 3. Setting "hasSkippedLevel" to 1 before calling SkipLevel sends that call to
	/// its load branch.
	/// </summary>
	public void SettingLevelStars ()
	{
		if (JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "doughStar") == 0)
		{
			JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 30); 
			JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "totalStarScore", 
			                   JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "totalStarScore") + 1);
			JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "doughStar", 1);
			gameMaster.inGameStarScoreText.text = JCloudData.GetInt ("totalStarScore")+"";
		}
		
		if (JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "winStar") == 0)
		{
			JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 10); 
			JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "totalStarScore", 
			                   JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "totalStarScore") + 1);
			JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "winStar", 1);
			gameMaster.inGameStarScoreText.text = JCloudData.GetInt ("totalStarScore")+"";
		}
		
		if (JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "timeStar") == 0)
		{
			JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 60); 
			JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "totalStarScore", 
			                   JCloudData.GetInt ("level" + Application.loadedLevel.ToString () + "totalStarScore") + 1);
			JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "timeStar", 1);
			gameMaster.inGameStarScoreText.text = JCloudData.GetInt ("totalStarScore")+"";
		}
		
		JCloudData.SetInt ("level" + Application.loadedLevel.ToString () + "hasSkippedLevel", 1);
		SkipLevel ();
	}
}

/*
 * Builds the season-complete screen for the season number stored in "SeasonComplete", which runs
 * from 1 to 5. For that season it marks the season as just completed and points LastLevelLoaded at
 * the right level-select band. It grants a one-time 1000-star reward, shown with a counting
 * animation, and shows only that season's popup and background. Any other value shows nothing but
 * still saves. The buttons play a click and then load a scene or open the shop page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SeasonCompleteScript : MonoBehaviour
{
	private AudioManager audioShare;

	public GameObject season1PopUp;
	public GameObject season2PopUp;
	public GameObject season3PopUp;
	public GameObject season4PopUp;
	public GameObject season5PopUp;

	public GameObject season1BG;
	public GameObject season2BG;
	public GameObject season3BG;
	public GameObject season4BG;
	public GameObject season5BG;

	public GameObject bonusText1;
	public GameObject bonusText2;
	public GameObject bonusText3;
	public GameObject bonusText4;
	public GameObject bonusText5;

	public GameObject particles;

	public Text starText;
	private int doughTicker;

	private void Start ()
	{
		// Set before any reward is added, so the count animation starts from the old total.
		starText.text = JCloudData.GetInt ("totalStarScore")+"";

		audioShare = GameObject.FindWithTag ("AudioManagerObj").GetComponent<AudioManager> ();

		Handheld.StopActivityIndicator();

		if (JCloudData.GetInt ("SeasonComplete") == 1)
		{
			JCloudData.SetInt ("JustCompletedS1", 1);

			// 17 and 18 are the edges of the level-select bands used by RateMeScript, so the next
			// menu is this season's, or the next season's once it is unlocked; each later season
			// repeats this pattern.
			if (JCloudData.GetInt ("hasUnlocked2") == 0)
			{
				JCloudData.SetInt ("LastLevelLoaded", 17);
			}

			else
			{
				JCloudData.SetInt ("LastLevelLoaded", 18);
			}

			if (JCloudData.GetInt ("hasGottenS1Reward") == 0)
			{
				// The reward is stored at once; DoughTicker only animates the displayed number.
				JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 1000);

				audioShare.PlayUnlockSound ();

				// Started by name so it can restart itself by name on each step.
				StartCoroutine ("DoughTicker");
				JCloudData.SetInt ("hasGottenS1Reward", 1);
			}
			else
			{
				// The reward was already claimed, so the bonus text and particles are hidden.
				bonusText1.SetActive (false);
				particles.SetActive (false);
			}

			// Only this season's popup stays active; only its background is switched on, and the
			// other backgrounds keep their state.
			season1PopUp.SetActive (true);
			season2PopUp.SetActive (false);
			season3PopUp.SetActive (false);
			season4PopUp.SetActive (false);
			season5PopUp.SetActive (false);
			season1BG.SetActive (true);
		}

		// These are separate ifs, but no block writes "SeasonComplete", so at most one runs.
		if (JCloudData.GetInt ("SeasonComplete") == 2)
		{
			JCloudData.SetInt ("JustCompletedS2", 1);

			if (JCloudData.GetInt ("hasUnlocked3") == 0)
			{
				JCloudData.SetInt ("LastLevelLoaded", 32);
			}

			else
			{
				JCloudData.SetInt ("LastLevelLoaded", 33);
			}

			if (JCloudData.GetInt ("hasGottenS2Reward") == 0)
			{
				JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 1000);

				audioShare.PlayUnlockSound ();

				StartCoroutine ("DoughTicker");
				JCloudData.SetInt ("hasGottenS2Reward", 1);
			}
			else
			{
				bonusText2.SetActive (false);
				particles.SetActive (false);
			}

			season2PopUp.SetActive (true);
			season1PopUp.SetActive (false);
			season3PopUp.SetActive (false);
			season4PopUp.SetActive (false);
			season5PopUp.SetActive (false);
			season2BG.SetActive (true);
		}

		if (JCloudData.GetInt ("SeasonComplete") == 3)
		{
			JCloudData.SetInt ("JustCompletedS3", 1);

			if (JCloudData.GetInt ("hasUnlocked4") == 0)
			{
				JCloudData.SetInt ("LastLevelLoaded", 47);
			}

			else
			{
				JCloudData.SetInt ("LastLevelLoaded", 48);
			}

			if (JCloudData.GetInt ("hasGottenS3Reward") == 0)
			{
				JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 1000);

				audioShare.PlayUnlockSound ();

				StartCoroutine ("DoughTicker");
				JCloudData.SetInt ("hasGottenS3Reward", 1);
			}
			else
			{
				bonusText3.SetActive (false);
				particles.SetActive (false);
			}

			season3PopUp.SetActive (true);
			season1PopUp.SetActive (false);
			season2PopUp.SetActive (false);
			season4PopUp.SetActive (false);
			season5PopUp.SetActive (false);
			season3BG.SetActive (true);
		}

		if (JCloudData.GetInt ("SeasonComplete") == 4)
		{
			JCloudData.SetInt ("JustCompletedS4", 1);

			if (JCloudData.GetInt ("hasUnlocked5") == 0)
			{
				JCloudData.SetInt ("LastLevelLoaded", 62);
			}

			else
			{
				JCloudData.SetInt ("LastLevelLoaded", 63);
			}

			if (JCloudData.GetInt ("hasGottenS4Reward") == 0)
			{
				JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 1000);

				audioShare.PlayUnlockSound ();

				StartCoroutine ("DoughTicker");
				JCloudData.SetInt ("hasGottenS4Reward", 1);
			}
			else
			{
				bonusText4.SetActive (false);
				particles.SetActive (false);
			}

			season4PopUp.SetActive (true);
			season1PopUp.SetActive (false);
			season2PopUp.SetActive (false);
			season3PopUp.SetActive (false);
			season5PopUp.SetActive (false);
			season4BG.SetActive (true);
		}

		if (JCloudData.GetInt ("SeasonComplete") == 5)
		{
			JCloudData.SetInt ("JustCompletedS5", 1);

			if (JCloudData.GetInt ("hasUnlocked6") == 0)
			{
				JCloudData.SetInt ("LastLevelLoaded", 77);
			}

			else
			{
				JCloudData.SetInt ("LastLevelLoaded", 78);
			}

			if (JCloudData.GetInt ("hasGottenS5Reward") == 0)
			{
				JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + 1000);

				audioShare.PlayUnlockSound ();

				StartCoroutine ("DoughTicker");
				JCloudData.SetInt ("hasGottenS5Reward", 1);
			}
			else
			{
				bonusText5.SetActive (false);
				particles.SetActive (false);
			}

			season5PopUp.SetActive (true);
			season2PopUp.SetActive (false);
			season3PopUp.SetActive (false);
			season4PopUp.SetActive (false);
			season1PopUp.SetActive (false);
			season5BG.SetActive (true);
		}

		// Saves the flags and score written above in one call.
		JCloudData.Save ();
	}

	public void GoToSeasonSelect ()
	{
		audioShare.PlayButtonSound ();
		Application.LoadLevel ("SeasonSelectMenu");
	}

	public void GoToCharSelect ()
	{
		audioShare.PlayButtonSound ();
		Application.LoadLevel ("Character");
	}

	public void GoToAmazon ()
	{
		audioShare.PlayButtonSound ();
		Application.OpenURL ("http://ixbetec.example/shop/");
	}

	/// <summary>
	/// Raises the display by 10 and then restarts itself, waiting 0.01 s, and at least one frame,
	/// between steps. After 100 steps doughTicker reaches 1000, and the final call shows the stored
	/// total.
	/// </summary>
	private IEnumerator DoughTicker ()
	{
		if (1000 > doughTicker)
		{
			yield return new WaitForSeconds (0.01f);
			doughTicker += 10;
			// Subtracting 1000 gives the total before the reward; with a stored 1500 and
			// doughTicker at 30, the text reads 530.
			starText.text = (doughTicker + (JCloudData.GetInt ("totalStarScore")-1000))+"";
			StartCoroutine ("DoughTicker");
			yield return null;
		}
		else
		{
			starText.text = JCloudData.GetInt ("totalStarScore")+"";
			doughTicker = GameMaster.doughCounterIndex;
			yield return null;
		}
	}
}

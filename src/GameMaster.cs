using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's own logic, on the object "PlayerHub": rolling the hub while touch is held, the
/// coins, the win and the level's stars.
/// </summary>
public class GameMaster : MonoBehaviour
{
	public static bool hasWon;
	public static bool isDead;
	public static bool enemyDead;
	// LoadingSceneScript saves CamRotateOn 1 on every launch, so tilt starts allowed.
	public static bool camCanRotate = true;
	public static bool hasEnoughStars;
	public static bool isTouchableArea = true;
	// The coins collected in this level.
	public static int doughCounterIndex;
	public static AudioManager audioShare;
	public static Text shareUserTotalDoughCounterText_tryAgain;

	public GameObject playerHub;
	public float spinSpeed;
	public bool canRoll;
	public int currentLevel;
	public int nextLevel;
	public int doughFromCurrentLevel;

	// The level's coin count and target time in seconds.
	public int doughInLevel;
	public float setTimeToCompleteLevel;

	public Animation cookieAnimation;
	public Text inGameStarScoreText;
	public Text timeToCompleteLevelTextField_TryAgain;
	public Text userTotalDoughCounterText_tryAgain;
	public CounterScript victoryDoughCounter;
	public Behaviour cameraBlur;

	private float levelTime;

	void Awake ()
	{
		hasWon = false;
		isDead = false;
		enemyDead = false;
		doughCounterIndex = 0;

		// Read back by ChangeScene and RateMeScript.
		currentLevel = Application.loadedLevel;
		JCloudData.SetInt ("LastLevelLoaded", currentLevel);
		JCloudData.Save ();
	}

	void Start ()
	{
		shareUserTotalDoughCounterText_tryAgain = userTotalDoughCounterText_tryAgain;
		canRoll = true;
		inGameStarScoreText.text = JCloudData.GetInt ("totalStarScore") + "";
	}

	void Update ()
	{
		// Played once the opening pan is done, until a win or a death.
		if (AudioManager.hasLerped && !hasWon && !isDead)
		{
			levelTime += Time.deltaTime;

			if (canRoll && Input.GetKey (KeyCode.Mouse0) && isTouchableArea)
			{
				playerHub.rigidbody2D.AddTorque (spinSpeed);
			}
		}

		if (VictoryScript.hasGem && !hasWon)
		{
			hasWon = true;
			CheckForPlayersStars ();
			victoryDoughCounter.StartCoroutine ("Counter");
		}
	}

	public void CollectDough ()
	{
		doughCounterIndex++;
		JCloudData.SetInt ("totalDoughScore", JCloudData.GetInt ("totalDoughScore") + 10);
		JCloudData.Save ();
	}

	public void UpdateCollectedDoughForVictoryAnim ()
	{
		victoryDoughCounter.scoreTarget = doughCounterIndex;
	}

	// Awards each star of this level not yet earned, with the points of SettingLevelStars:
	// every coin collected, the win, and the win within the target time.
	public void CheckForPlayersStars ()
	{
		if (doughCounterIndex >= doughInLevel && AwardStar ("doughStar", 30))
		{
			AchievementManager.doughWait = true;
		}

		if (hasWon && AwardStar ("winStar", 10))
		{
			AchievementManager.victoryWait = true;
			JCloudData.SetInt ("LevelsComplete", JCloudData.GetInt ("LevelsComplete") + 1);
		}

		if (hasWon && levelTime <= setTimeToCompleteLevel && AwardStar ("timeStar", 60))
		{
			AchievementManager.timeWait = true;
		}

		GetComponent<AchievementManager> ().StartCoroutine ("AwardWait");
		inGameStarScoreText.text = JCloudData.GetInt ("totalStarScore") + "";
		JCloudData.Save ();
	}

	bool AwardStar (string star, int points)
	{
		string level = "level" + currentLevel;
		if (JCloudData.GetInt (level + star) != 0)
		{
			return false;
		}

		JCloudData.SetInt ("totalStarScore", JCloudData.GetInt ("totalStarScore") + points);
		JCloudData.SetInt (level + "totalStarScore", JCloudData.GetInt (level + "totalStarScore") + 1);
		JCloudData.SetInt (level + star, 1);
		return true;
	}

	// The blur itself is the camera effect's work.
	public void TriggerCameraBlur ()
	{
		cameraBlur.enabled = true;
	}
}

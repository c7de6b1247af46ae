/*
 * Handles the monster's side of a lost round and of its own death. A trigger contact with a
 * Cookie-tagged collider counts only while GameMaster.hasWon, GameMaster.isDead and
 * VictoryScript.hasGem are all false. That contact sets GameMaster.isDead, shows the electricity
 * effect and starts the try-again coroutine. FixedUpdate reacts to that shared flag by playing the
 * win and cookie death animations once and disabling the pause-menu controls, and it plays the
 * monster death once for each GameMaster.enemyDead episode. The coroutine requests a DeltaDNA
 * image popup whose actions can grant stars, skip to the next level or add to the saved star
 * total.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DeltaDNA;
using DeltaDNA.Messaging;

public class DeathScript : MonoBehaviour {

	GameMaster gameMaster;
	public AudioManager audio;

	//Screens
	public GameObject tryAgainObj;
	public GameObject levelClearedObj;
	public GameObject totalDoughText_tryAgainObj;
	public GameObject enemy;

	//Electricity
	public static GameObject electricityObj;
	public static GameObject electricObj;

	//Rewards
	public GameObject rewardedVidObj;
	public GameObject unPauseObj;
	public GUIText currentLevelGUI;

	public Image tryAgainImage;
	public Button rewardedVid;
	private Button pause;
	private Button unPause;
	private Image pauseImage;
	private Image unPauseImage;
	private Image replayImage;
	private Image homeImage;

	private Button replayButton;
	private Button homeButton;

	public Animator enemyAnimator;
	public Animator tryAgainAnimator;
	public Animator coinAnim;

	public Animation enemyAnim;
	public AnimationClip walk;

	public float waitTimeTryAgainMenu = 3.0f;

	Text text;
	public Text totalDoughText_tryAgain;
	
	public Canvas tryAgainCanvas;
	public Canvas levelClearedCanvas;

	public int shareDoughCounterIndex;

	/// <summary>
	/// Static and never cleared in this class, so once any instance starts the walk clip,
	/// FixedUpdate stops replaying it for all instances.
	/// </summary>
	public static bool hasBeenSetToWalk;

	bool monsterHasWon;
	public static bool monsterHasWonIt;

	/// <summary>
	/// Cleared whenever GameMaster.enemyDead is false, so the death clip plays once per death
	/// rather than on every physics step.
	/// </summary>
	bool iHaveDied;



	DoughScript doughScript;
	ElectricityLine3D electricityScript;

	void Awake(){
		if (electricObj == null) {
			electricObj = GameObject.FindWithTag ("MonsterElectricTransform");
		}
		if (electricityObj == null) {
			electricityObj = GameObject.FindWithTag ("Electricity");
		}
	}
	// Use this for initialization
	void Start () 
	{		
		enemyAnimator = this.GetComponent<Animator>();
		// Awake found this object while it was still active; it stays hidden until the cookie
		// touches the monster.
		electricityObj.SetActive(false);
		monsterHasWon = false;
		monsterHasWonIt = false;
		enemy = GameObject.FindWithTag("EnemyGeo");
		enemyAnim = GetComponentInChildren<Animation>();

		enemyAnim.clip = walk;

		if(enemyAnim.clip != null){
			enemyAnim.Play("Walk");
		}


		//Rewarded Vid
		rewardedVidObj = GameObject.Find ("RewardViedoBTN");

		//Buttons and Images
		pause = GameObject.FindWithTag ("pause").GetComponent<Button> ();
		pauseImage = GameObject.FindWithTag ("pause").GetComponent<Image> ();
		unPauseImage = GameObject.Find ("UnPauseButton").GetComponent<Image> ();
		unPause = GameObject.Find ("UnPauseButton").GetComponent<Button> ();
		replayImage = GameObject.Find ("ReplayPause").GetComponent<Image> ();
		replayButton = GameObject.Find ("ReplayPause").GetComponent<Button> ();
		homeImage = GameObject.Find ("ReplayPause").GetComponent<Image> ();
		homeButton = GameObject.Find ("ReplayPause").GetComponent<Button> ();

		pause.enabled = true;
		pauseImage.enabled = true;
		
		unPauseObj = GameObject.Find ("UnPauseButtons");

		shareDoughCounterIndex = GameMaster.doughCounterIndex;

		levelClearedObj = GameObject.Find ("LevelClearedBack");
		levelClearedCanvas = levelClearedObj.GetComponentInChildren<Canvas> ();

		tryAgainObj = GameObject.FindWithTag ("TryAgainBack");
		tryAgainCanvas = tryAgainObj.GetComponentInChildren<Canvas> ();

		gameMaster = GameObject.Find ("PlayerHub").GetComponent<GameMaster>();
		audio = GameMaster.audioShare;

		// Hides the try-again canvas and background so they appear only when ShowTryAgainMenu
		// enables them.
		if(GameObject.FindWithTag("TryAgainBack") != null)
		{
			tryAgainImage = GameObject.FindWithTag("TryAgainBackground").GetComponent<Image>();
			totalDoughText_tryAgainObj = GameObject.Find("Game/TryAgainBack/TryAgainCanvas/TotalDoughText");
			tryAgainAnimator = tryAgainObj.GetComponent<Animator>();
			tryAgainCanvas = tryAgainObj.GetComponentInChildren<Canvas>();
			tryAgainCanvas.enabled = false;
			tryAgainImage.enabled = false;
		}
	}

	void FixedUpdate(){

		if (!GameMaster.enemyDead) {
			iHaveDied = false;
		}

		if (GameMaster.enemyDead && !iHaveDied) {

			enemyAnim.PlayQueued("MonsterDeath", QueueMode.PlayNow);
			iHaveDied = true;

			if (enemyAnimator != null) 
			{
				enemyAnimator.enabled = false;
			}
		}
		else if(!hasBeenSetToWalk && enemyAnim.clip != null){
			enemyAnim.Play("Walk");

			hasBeenSetToWalk = true;
		}
	





		// monsterHasWon limits this block to one run per instance, because Start resets it.
		// monsterHasWonIt exposes the same state statically to other classes.
		if (GameMaster.isDead && !monsterHasWon) {


			//Cookie animations when defeated!
			enemyAnim.PlayQueued("MonsterWin", QueueMode.PlayNow);

			if(gameMaster.cookieAnimation == null){
				gameMaster.cookieAnimation = GameObject.FindWithTag("player").GetComponent<Animation>();
			}

			unPause.enabled = false;
			unPauseImage.enabled = false;
			homeImage.enabled = false;
			homeButton.enabled = false;
			replayImage.enabled = false;	
			replayButton.enabled = false;
			
			// WrapMode.Once makes the cookie death clip stop after one pass instead of looping.
			gameMaster.cookieAnimation.wrapMode = WrapMode.Once;
			gameMaster.cookieAnimation.Play("CookieDeath");
			monsterHasWon = true;
			monsterHasWonIt = true;
		}	
	}
	
	void OnTriggerEnter2D (Collider2D other){
		
		if(other.gameObject.tag == "Cookie" && !GameMaster.hasWon && !GameMaster.isDead && !VictoryScript.hasGem){
			GameMaster.isDead = true;
			audio.PlayDeathSound();
			gameMaster.canRoll = false;
			// Relies on the monster's first child having at least three children, the third of
			// which has a child of its own; otherwise GetChild throws.
			electricObj.transform.position = transform.GetChild(0).GetChild (2).GetChild(0).position;
			electricityObj.SetActive(true);
			// StartCoroutine runs ShowTryAgainMenu up to its first yield at once.
			// totalDoughText_tryAgain is therefore already taken from GameMaster's shared text
			// when the next line writes to it.
			StartCoroutine ("ShowTryAgainMenu");

			totalDoughText_tryAgain.text = JCloudData.GetInt("totalDoughScore") + "";
			gameMaster.timeToCompleteLevelTextField_TryAgain.text = gameMaster.setTimeToCompleteLevel + "";

			gameMaster.CheckForPlayersStars();
		}
	}
	
	IEnumerator ShowTryAgainMenu(){

		EngagePopUp ();

		// Records a missionFailed analytics event with the scene index as missionName and
		// isTutorial set to false.
		var eventParams = new EventBuilder ()
			.AddParam ("missionName", Application.loadedLevel + "")
			.AddParam ("isTutorial", false);

		Singleton<SDK>.Instance.RecordEvent ("missionFailed", eventParams);
	

		totalDoughText_tryAgain = GameMaster.shareUserTotalDoughCounterText_tryAgain;

		// The menu appears waitTimeTryAgainMenu seconds after contact, 3 by default, while the
		// death animations run.
		yield return new WaitForSeconds(waitTimeTryAgainMenu);

		audio.StartCoroutine("StopAllSounds");

		tryAgainAnimator.SetTrigger("TryAgainPopUp");
		tryAgainImage.enabled = true;
		tryAgainCanvas = tryAgainObj.GetComponentInChildren<Canvas>();
		tryAgainCanvas.enabled = true;

		//Retry Screen message Randomiser

		int tryAgainTextRoll = Random.Range (0 , 4);

		if(tryAgainTextRoll == 0){
			GameObject.Find("EncourageText02").SetActive(false);
			GameObject.Find ("EncourageText03").SetActive(false);
			GameObject.Find ("EncourageText04").SetActive(false);
		}
		else if(tryAgainTextRoll == 1){
			GameObject.Find ("EncourageText01").SetActive(false);
			GameObject.Find ("EncourageText03").SetActive(false);
			GameObject.Find ("EncourageText04").SetActive(false);
		}
		else if(tryAgainTextRoll == 2){
			GameObject.Find ("EncourageText01").SetActive(false);
			GameObject.Find ("EncourageText02").SetActive(false);
			GameObject.Find ("EncourageText04").SetActive(false);
		}
		else if(tryAgainTextRoll == 3){
			GameObject.Find ("EncourageText01").SetActive(false);
			GameObject.Find ("EncourageText02").SetActive(false);
			GameObject.Find ("EncourageText03").SetActive(false);
		}

		//Blur camera
		gameMaster.TriggerCameraBlur ();


		
		//Enable the video button
		if(JCloudData.GetInt("hasRewardedVid") == 1)
		{
			rewardedVidObj.SetActive(true);
		}


		// Disable pause, home and replay buttons
		pause.enabled = false;
		pauseImage.enabled = false;

		homeImage.enabled = false;
		homeButton.enabled = false;
		replayImage.enabled = false;
		replayButton.enabled = false;

		yield return new WaitForSeconds(1);

		GameMaster.audioShare.StopPlayerSound ();
	}

	void EngagePopUp() {

		Dictionary<string,object> parameters = new Dictionary<string,object> 
		{
		{ "missionName", ""  + Application.loadedLevel }
		};

		IPopup helpPopup = new Popup(); // create your popup and all it's listeners
		// AfterPrepare shows the popup once its content has been prepared by the request made at
		// the end of this method.
		helpPopup.AfterPrepare += (object sender, System.EventArgs e) =>
		{
			Debug.Log("Power Up Popup resources loaded");
			helpPopup.Show();
		};
		helpPopup.Dismiss += (object sender, PopupEventArgs e) =>
		{
			Debug.Log("PowerUp PopUp Dismissed");
		};
		helpPopup.Action += (object sender, PopupEventArgs e) =>
		{
			Debug.Log("Popup Actioned with command : " + e.ActionType + " :: " + e.ActionValue);
			
			if ((e.ActionType == "action") && (!string.IsNullOrEmpty(e.ActionType)))
			{
				// For skip level, each of the dough, win and time stars not yet earned adds one to
				// both the overall and the per-level star totals and is then marked as earned. A
				// level with only its win star earned therefore gains two stars.
				if(e.ActionValue == "skip level"){
					//Dough Star
					
					if(JCloudData.GetInt("level" + Application.loadedLevel + "doughStar") == 0){
						
						JCloudData.SetInt("totalStarScore", JCloudData.GetInt("totalStarScore") + 1);
						JCloudData.SetInt("level" + Application.loadedLevel + "totalStarScore", JCloudData.GetInt("level" + Application.loadedLevel + "totalStarScore") + 1);
						JCloudData.SetInt("level" + Application.loadedLevel + "doughStar", 1);
						
						gameMaster.inGameStarScoreText.text = JCloudData.GetInt("totalStarScore") + "";
						
						JCloudData.Save();
					}
					
					//Win Star
					if(JCloudData.GetInt("level" + Application.loadedLevel + "winStar") == 0){
						
						JCloudData.SetInt("totalStarScore", JCloudData.GetInt("totalStarScore") + 1);
						JCloudData.SetInt("level" + Application.loadedLevel + "totalStarScore", JCloudData.GetInt("level" + Application.loadedLevel + "totalStarScore") + 1);
						JCloudData.SetInt("level" + Application.loadedLevel + "winStar", 1);
						
						gameMaster.inGameStarScoreText.text = JCloudData.GetInt("totalStarScore") + "";
						
						JCloudData.Save();
					}
					
					//Time Star
					if(JCloudData.GetInt("level" + Application.loadedLevel + "timeStar") == 0){
						
						JCloudData.SetInt("totalStarScore", JCloudData.GetInt("totalStarScore") + 1);
						JCloudData.SetInt("level" + Application.loadedLevel + "totalStarScore", JCloudData.GetInt("level" + Application.loadedLevel + "totalStarScore") + 1);
						JCloudData.SetInt("level" + Application.loadedLevel + "timeStar", 1);
						
						gameMaster.inGameStarScoreText.text = JCloudData.GetInt("totalStarScore") + "";
						
						JCloudData.Save();
					}
					
					// Marks the level as skipped, then loads the scene after the current one; from
					// scene 5 this loads scene 6.
					JCloudData.SetInt("level" + Application.loadedLevel + "hasSkippedLevel", 1);
					
					gameMaster.nextLevel = Application.loadedLevel;
					
					Application.LoadLevel(gameMaster.nextLevel += 1);
					
					JCloudData.Save();
				}
				else {
					// Any other action value is parsed as an integer and added to totalStarScore,
					// so a value of 3 adds three stars. Convert.ToInt32 throws a FormatException
					// on text that is not a number.
					JCloudData.SetInt("totalStarScore", JCloudData.GetInt("totalStarScore") + System.Convert.ToInt32(e.ActionValue));
					JCloudData.Save();
				}
				
				Handheld.Vibrate();
			}
		};
		// The listeners above are attached before this request, which asks for the missionFailed
		// image message using this popup.
		Singleton<SDK>.Instance.RequestImageMessage("missionFailed", parameters, helpPopup, null);
	}

}

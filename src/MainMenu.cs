/*
 * Drives the main menu scene. On start it checks saved progress for character unlocks not yet
 * earned, starts the analytics and attribution SDKs, and syncs the sound and tilt toggle buttons
 * with saved settings. Button handlers play a click through the AudioManager found at start,
 * record analytics events, save settings through JCloudData, or load other scenes. Scene-loading
 * handlers start the device activity indicator before loading, and Start stops it again when the
 * menu comes back. The sound and tilt flags it saves are read elsewhere, for example by the menu
 * camera's tilt script.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public Camera menuCam;
	public GameObject settingsBackground;
	public GameObject resetGameWindowObj;
	public GameObject newCharWindow;
	public Canvas settingsCanvas;
	public int savedStarsAtReset; //saves player coints at reset so they dont lose them

	#region Settings Toggles
	public UnityEngine.UI.Image musicOnImage, musicOffImage;
	public UnityEngine.UI.Image acceleratorOnImage, acceleratorOffImage;
	public UnityEngine.UI.Button musicOnButton, musicOffButton;
	public UnityEngine.UI.Button acceleratorOnButton, acceleratorOffButton;
	#endregion	

	private Animator menuAnim;
	public Animator resetWindowAnim;

	#region Global Booleans
	public static bool inMenu;
	#endregion

	private bool hasPushToken;
	private GameMaster gameMaster;
	private AudioManager audioManager;
	

	
	// Use this for initialization
	void Start ()
	{
		print ("Sam <3 Alex");
		// Each level threshold pairs with its own unlock flag, and && binds tighter than ||, so
		// the window opens if any one pair matches; for example 30 levels complete with char5
		// unlocked but char2 not still shows it.
		if (JCloudData.GetInt("LevelsComplete") > 9 && JCloudData.GetInt("hasUnlockedChar5") != 1 ||
		   JCloudData.GetInt("LevelsComplete") > 24 && JCloudData.GetInt("hasUnlockedChar2") != 1 ||
		    JCloudData.GetInt("LevelsComplete") > 49 && JCloudData.GetInt("hasUnlockedChar4") != 1 ||
		    JCloudData.GetInt("LevelsComplete") > 74 && JCloudData.GetInt("hasUnlockedChar3") != 1) {
			newCharWindow.SetActive(true);
		}
		// This runs on every menu start, so the counter starts again from zero on each visit.
		JCloudData.SetInt("timesTutShown", 0);
		GameBillingManagerExample.init();
		// Every handler below plays its click through this reference, so the scene must hold an
		// object with this exact name when the menu starts.
		audioManager = GameObject.Find("AudioManagerObj").GetComponent<AudioManager>();
		// Stops the spinner that the scene-loading handlers start before they call LoadLevel.
		Handheld.StopActivityIndicator ();
		JCloudData.Save ();
		
		CheckToggles ();
		resetGameWindowObj.SetActive(false);
		MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
		MATBinding.MeasureSession();

        DeltaDNA.SDK.Instance.StartSDK("YOUR_DELTADNA_ENVIRONMENT_KEY",
                                       "YOUR_DELTADNA_COLLECT_URL",
                                       "YOUR_DELTADNA_ENGAGE_URL", DeltaDNA.SDK.AUTO_GENERATED_USER_ID);

		inMenu = true;
		// Replaces any inspector reference with the object tagged Settings; if none is found, the
		// canvas reference set in the inspector is left as it was.
		settingsBackground = GameObject.FindWithTag("Settings");

		if (settingsBackground != null) {
			settingsCanvas = settingsBackground.GetComponentInChildren<Canvas>();
			settingsCanvas.enabled = false; //turn off canvas that was put on when the inspector was populated with the game object
		}
	}

	/// <summary>
	/// For each setting, exactly one of the on and off image and button pairs is enabled; any
	/// stored value other than 1 counts as off.
	/// </summary>
	public void CheckToggles()
	{
		if (JCloudData.GetInt ("SoundOn") == 1) { //sound on
			musicOnImage.enabled = true;
			musicOnButton.enabled = true;
			musicOffImage.enabled = false;
			musicOffButton.enabled = false;
		} else{
			musicOnImage.enabled = false;
			musicOnButton.enabled = false;
			musicOffImage.enabled = true;
			musicOffButton.enabled = true;
		}

		if (JCloudData.GetInt ("CamRotateOn") == 1) { //tilt on
			acceleratorOnImage.enabled = true;
			acceleratorOnButton.enabled = true;
			acceleratorOffImage.enabled = false;
			acceleratorOffButton.enabled = false;
		} else{
			acceleratorOnImage.enabled = false;
			acceleratorOnButton.enabled = false;
			acceleratorOffImage.enabled = true;
			acceleratorOffButton.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// The direction comes from the live mute state of the music source, not from the saved flag,
	/// and the new state is saved before the buttons are redrawn with the same logic as
	/// CheckToggles.
	/// </summary>
	public void MuteAudio()
	{
		if (audioManager.musicAudioSource.mute) {
			DeltaDNA.SDK.Instance.RecordEvent("soundOn");
			audioManager.UnMuteMusic();
			JCloudData.SetInt("SoundOn", 1);
			JCloudData.Save ();
		}else{
			DeltaDNA.SDK.Instance.RecordEvent("soundOff");
			audioManager.MuteMusic();
			JCloudData.SetInt("SoundOn", 0);
			JCloudData.Save();
		}	

		audioManager.PlayButtonSound();
		if (JCloudData.GetInt ("SoundOn") == 1) { //sound on
			musicOnImage.enabled = true;
			musicOnButton.enabled = true;
			musicOffImage.enabled = false;
			musicOffButton.enabled = false;
		} else{
			musicOnImage.enabled = false;
			musicOnButton.enabled = false;
			musicOffImage.enabled = true;
			musicOffButton.enabled = true;
		}
	}
		

	/// <summary>
	/// Flips the static GameMaster.camCanRotate and saves it as CamRotateOn, which
	/// MainMenuCamRotateScript polls every frame, so the menu tilt reacts on the next frame.
	/// </summary>
	public void CamRotateToggle()
	{
		if (GameMaster.camCanRotate == true) {
			GameMaster.camCanRotate = false;
			DeltaDNA.SDK.Instance.RecordEvent("tiltOff");
			JCloudData.SetInt("CamRotateOn", 0);
			JCloudData.Save ();
		}else if(GameMaster.camCanRotate == false) {
		GameMaster.camCanRotate = true;
			DeltaDNA.SDK.Instance.RecordEvent("tiltOn");
			JCloudData.SetInt("CamRotateOn", 1);
			JCloudData.Save();
		}
		audioManager.PlayButtonSound();
		if (JCloudData.GetInt ("CamRotateOn") == 1) { //tilt on
			acceleratorOnImage.enabled = true;
			acceleratorOnButton.enabled = true;
			acceleratorOffImage.enabled = false;
			acceleratorOffButton.enabled = false;
		} else{
			acceleratorOnImage.enabled = false;
			acceleratorOnButton.enabled = false;
			acceleratorOffImage.enabled = true;
			acceleratorOffButton.enabled = true;
		}
	}

	public void SettingsPressed()
	{
		audioManager.PlayButtonSound();
		settingsCanvas.enabled = true;

        DeltaDNA.EventBuilder eventBuilder = new DeltaDNA.EventBuilder()
            .AddParam("option", "From main menu")
            .AddParam("action", "Entered");

        DeltaDNA.SDK.Instance.RecordEvent("options", eventBuilder);

		Debug.Log ("settings menu active");
	}

	//Destroys the current audio manager instance.
	public void DeleteAudioManager()
	{
		GameObject audioMangerInstanceListening;
		// The object is looked up by name again rather than through the cached field, so whatever
		// object currently has that name is destroyed.
		audioMangerInstanceListening = GameObject.Find("AudioManagerObj");
		Destroy (audioMangerInstanceListening);
	}		
	
	public void WatchIntro()
	{		
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel ("Opening");
	}

	/// <summary>
	/// The scene index is read from the saved LastLevelLoaded value; any value of 2 or less is
	/// raised to 3, so a saved 2 loads scene 3 while a saved 7 loads scene 7.
	/// </summary>
	public void ChangeScene(int sceneToChangeTo)
	{
			Handheld.StartActivityIndicator ();
			audioManager.PlayButtonSound();
			print (JCloudData.GetInt ("hasWatchedTutorial") + "hasWatchedTut");
			sceneToChangeTo = JCloudData.GetInt("LastLevelLoaded");
			if (sceneToChangeTo <= 2)
				{
					sceneToChangeTo = 3;
					Application.LoadLevel(sceneToChangeTo);
					print("loadingScene");
				}
			else
				{
					Application.LoadLevel(sceneToChangeTo);
				}
	}

	public void ResetGamePrompt()
	{
		audioManager.PlayButtonSound();
		resetGameWindowObj.SetActive(true);
		resetWindowAnim.SetTrigger("PopUp");
	}

	/// <summary>
	/// The star total is read before both stores are wiped and written back afterwards, so 120
	/// stars before a reset are still 120 after it; sound and tilt are then set back to on, both in
	/// memory and in storage, and CheckToggles redraws the buttons.
	/// </summary>
	public void ResetGame()
	{
		audioManager.PlayButtonSound();
		DeltaDNA.SDK.Instance.RecordEvent("gameReset");
		savedStarsAtReset = JCloudData.GetInt("totalStarScore");
		JCloudData.DeleteAll();
		PlayerPrefs.DeleteAll();
		
		JCloudData.SetInt("totalStarScore", savedStarsAtReset);
		resetGameWindowObj.SetActive(false);
		GameMaster.camCanRotate = true;
		audioManager.musicAudioSource.mute = false;
		JCloudData.SetInt("SoundOn",1);
		JCloudData.SetInt("CamRotateOn",1);
		JCloudData.Save ();
		CheckToggles();
	}

	/// <summary>
	/// Marks the rate prompt as used, then opens one of two store links depending on whether the
	/// device model string contains the checked text.
	/// </summary>
	public void Rate()
	{
		JCloudData.SetInt("HasClickedRate", 1);
		audioManager.PlayButtonSound();
		if (SystemInfo.deviceModel.Contains ("Amazon")) {
			Application.OpenURL("amzn://apps/android?p=com.CookiesVsMonster.Ixbetec");
			
		} else {
			Application.OpenURL("market://details?id=com.ixbetec.OrbitsOdyssey");			
		}
			
		print ("RATE ME! 5 Stars!");
	}
	
	public void LeaderBoard()
	{
		audioManager.PlayButtonSound();
		SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById ("YOUR_LEADERBOARD_ID");
		print ("Sam, Take me to the leaderboard");
	}

	public void LikeOnFaceBook()
	{
		DeltaDNA.SDK.Instance.RecordEvent("sharedFB");
		Application.OpenURL("https://www.facebook.com/pages/Example-Game/0000000000000000?ref=hl");
		audioManager.PlayButtonSound();
		print ("Facebook Likey");
	}

	public void TwitterFollow()
	{
		DeltaDNA.SDK.Instance.RecordEvent("sharedTwitter");
		Application.OpenURL ("https://twitter.com/ExampleGame");
		audioManager.PlayButtonSound();
		print ("TweetTweet");
	}

	public void GoToCharacter()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel ("Character");
	}

	public void GoToMainMenu()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel ("MainMenu");
	}

	public void GoToStore()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel("Store");
	}

	public void GoToCredits()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel ("Credits");
	}
	
	/// <summary>
	/// Loads build index 3, the same index that ChangeScene falls back to.
	/// </summary>
	public void GoToTutorial()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel (3);
	}

	public void GoTOLevelSelect()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel("LevelSelectMenu");
		
	}
	
	public void GoToSeasonSelect()
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();
		Application.LoadLevel("SeasonSelectMenu");
		
	}

	/// <summary>
	/// Asks the iOS purchase manager to restore earlier purchases while the activity indicator
	/// shows.
	/// </summary>
	public void RestorePurchases()
	{
		audioManager.PlayButtonSound();
		Handheld.StartActivityIndicator ();
		IOSInAppPurchaseManager.instance.restorePurchases ();
	}
}

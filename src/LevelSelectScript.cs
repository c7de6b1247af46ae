/*
 * Runs the level-select menu. Each frame it shows the stored total star score. Start finds the
 * scene objects and the audio manager, then opens the unlock pop-up if GameMaster.hasEnoughStars
 * is not true or the stored showPrompt flag is 1. The button handlers play a click sound and load
 * a scene, and SelectScene also records a missionStarted analytics event. audioManager is assigned
 * in Start, so every handler needs Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DeltaDNA;

public class LevelSelectScript : MonoBehaviour
{

    public Text starText;
    public Text doughText;

    public GameObject userMustUnlockPromptObj;
    public Animator anim;

    //Audio
    private AudioManager audioManager;

    public GameObject panel;
    public RectTransform panelTransform;

    public GameObject starsNeededObj;
    public Text  starsNeededForNextLevel;




    // Update is called once per frame
    void Update()
    {
        if (starText != null)
        {
            // The value is read again every frame, so the label follows changes made elsewhere
            // without any notification.
            starText.text = JCloudData.GetInt("totalStarScore") + "";

        }
    }



    void Start()
    {
        starsNeededObj = GameObject.FindWithTag("StarsNeededForNextLevel");
        if (starsNeededObj != null)
        {
            starsNeededForNextLevel = starsNeededObj.GetComponent<Text>();
        }


        panel = GameObject.Find("Panel");
        panelTransform = panel.GetComponent<RectTransform>();

        // This stops the spinner started by the screen that loaded this one, such as the handlers
        // below or the loading scene.
        Handheld.StopActivityIndicator();

        audioManager = GameObject.Find("AudioManagerObj").GetComponent<AudioManager>();

        if (userMustUnlockPromptObj != null)
        {
            // The prompt is hidden first, so it only appears if one of the checks below opens it
            // again.
            userMustUnlockPromptObj.SetActive(false);
        }

        if (GameMaster.hasEnoughStars != true)
        {
            PromtUserToUnlockTheLevelFuntion();
        }

        // If both checks pass, the pop-up function runs twice and the trigger is set again. The
        // flag is cleared and saved so the prompt does not reappear on the next visit.
        if (JCloudData.GetInt("showPrompt") == 1)
        {
            PromtUserToUnlockTheLevelFuntion();
            JCloudData.SetInt("showPrompt", 0);
            JCloudData.Save();
        }
    }


    //Will Setup to load the scene from the buttons, with a number
    public void SelectScene(int sceneToSelect)
    {
        print("scene" + sceneToSelect);
        Handheld.StartActivityIndicator();
        audioManager.PlayButtonSound();
        Application.LoadLevel(sceneToSelect);

         // missionName is the build index as text, so 3 becomes "3".
         var eventParams =new EventBuilder ()
            .AddParam ("missionName", sceneToSelect + "")
            .AddParam ("isTutorial", false);
        SDK.Instance.RecordEvent ("missionStarted", eventParams);
        
    
    }

    public void GotoStore()
    {
        Handheld.StartActivityIndicator();
        audioManager.PlayButtonSound();
        Application.LoadLevel("Store");
    }

    public void GoToCharacter()
    {
        Handheld.StartActivityIndicator();
        audioManager.PlayButtonSound();
        Application.LoadLevel("Character");
    }


    public void GotoMenu()
    {
        Handheld.StartActivityIndicator();
        audioManager.PlayButtonSound();
        Application.LoadLevel("MainMenu");
    }

    public void GoToLevelSelect()
    {
        // Unlike the other navigation handlers, this one and GoToSeasonSelect do not start the
        // spinner.
        audioManager.PlayButtonSound();
        Application.LoadLevel("LevelSelectMenu");
    }

    public void GoToSeasonSelect()
    {
        audioManager.PlayButtonSound();
        Application.LoadLevel("SeasonSelectMenu");
    }

    public void PromtUserToUnlockTheLevelFuntion()
    {
        audioManager.PlayButtonSound();

        // The speed is set to 1 so the pop-up plays at normal speed, whatever speed the animator
        // was left at.
        anim.speed = 1;
        userMustUnlockPromptObj.SetActive(true);
        anim.SetTrigger("MustUnlockLevelPopUp");

    }

    public void PlayVideoAd()
    {
        audioManager.PlayButtonSound();

    }

    /// <summary>
    /// This coroutine must be started with StartCoroutine. It also hides the stars-needed label,
    /// and closes the prompt again after 10 seconds.
    /// </summary>
    public IEnumerator PromtUserToUnlockTheLevel()
    {
        starsNeededObj.SetActive(false);
        anim.speed = 1;
        userMustUnlockPromptObj.SetActive(true);
        anim.SetTrigger("MustUnlockLevelPopUp");
        yield return new WaitForSeconds(10);
        userMustUnlockPromptObj.SetActive(false);
    }




}

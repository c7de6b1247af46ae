/*
 * Runs a numbered tutorial whose current step lives in the static tutorialStep. Start resets the
 * step to 0 and, when limitPopups is set, counts this load. Update then pauses the game with the
 * first popup after two seconds. Holding the mouse during step 1 moves the step to 2. Once the
 * stored count passes popupLimit, Update does nothing. When a "player"-tagged collider enters this
 * object's trigger, the popup for the current step is shown and time freezes; each
 * DismissTutorialStepN resumes time, advances the step, enables the next trigger and hides the
 * current trigger and popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewTutorialScript : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it, and Start resets it to 0. 0 waits for the opening
	/// popup, 1 waits for the mouse hold, 2 to 10 select trigger popups, and 11 selects none.
	/// </summary>
	public static int tutorialStep;

	/// <summary>
	/// Seconds of scaled time before the first popup; Start sets it to 2.
	/// </summary>
	private float tutorialTimer;
	/// <summary>
	/// Hold time still needed during step 1, summed over frames; starts at 0.1 seconds.
	/// </summary>
	private float rollTimer;
	/// <summary>
	/// One-second delay before blinkingArrow1 begins to pulse.
	/// </summary>
	private float fadeTimer;
	private bool hasPlayedSound;

	public GameObject pauseButton;
	public GameObject canvasHelp;

	public GameObject tutButton1;
	public GameObject tutButton2;
	public GameObject tutButton3;
	public GameObject tutButton4;
	public GameObject tutButton5;
	public GameObject tutButton6;
	public GameObject tutButton7;
	public GameObject tutButton8;
	public GameObject tutButton9;
	public GameObject tutButton10;

	public GameObject tutTrigger1;
	public GameObject tutTrigger2;
	public GameObject tutTrigger3;
	public GameObject tutTrigger4;
	public GameObject tutTrigger5;
	public GameObject tutTrigger6;
	public GameObject tutTrigger7;
	public GameObject tutTrigger8;
	public GameObject tutTrigger9;
	public GameObject tutTrigger10;

	public GameObject helperIconsAnim;
	public GameObject doughGroup;
	public GameObject ring;
	public GameObject gem;

	public GameObject blinkingArrow1;
	public GameObject blinkingArrow2;
	public GameObject blinkingArrow3;

	public GameObject audioManagerObj;

	/// <summary>
	/// When set, stopPopups latches true once the stored load count exceeds popupLimit, and nothing
	/// in this class clears it.
	/// </summary>
	public bool limitPopups;
	public int popupLimit;
	private bool stopPopups;

	private AudioManager audioShare;

	private void Start ()
	{
		if (limitPopups)
		{
			print ("seen one more time");
			// Counted under "timesTutShown", the key that MainMenu resets.
			JCloudData.SetInt ("timesTutShown", JCloudData.GetInt ("timesTutShown") + 1);
		}

		fadeTimer = 1;
		tutorialTimer = 2;
		tutorialStep = 0;
		rollTimer = 0.1f;

		if (doughGroup != null)
		{
			doughGroup.SetActive (false);
		}

		// Overwrites any Inspector value, so an object tagged "AudioManagerObj" must exist for the
		// sound calls below.
		audioManagerObj = GameObject.FindWithTag ("AudioManagerObj");
		audioShare = audioManagerObj.GetComponent<AudioManager> ();
	}

	private void Update ()
	{
		// Start has already counted this load, so a popupLimit of 3 shows the popups on three loads.
		if (limitPopups && JCloudData.GetInt ("timesTutShown") > popupLimit)
		{
			stopPopups = true;
		}

		if (stopPopups)
		{
			return;
		}

		// Unscaled time keeps the arrows blinking while Time.timeScale is 0; arrows 2 and 3 are
		// only touched when arrow 1 is set, so they must be assigned with it.
		if (blinkingArrow1 != null)
		{
			if (fadeTimer > 0)
			{
				fadeTimer -= Time.deltaTime;
			}
			else
			{
				// The one-second shift is half of PingPong's two-second cycle, so this arrow is
				// the inverse of the others: at an unscaled time of 3 it reads PingPong(2, 1) = 0
				// while they read PingPong(3, 1) = 1.
				blinkingArrow1.GetComponent<Image> ().color = new Color (1, 1, 1, Mathf.PingPong (Time.unscaledTime - 1, 1));
			}

			blinkingArrow2.GetComponent<Image> ().color = new Color (1, 1, 1, Mathf.PingPong (Time.unscaledTime, 1));
			blinkingArrow3.GetComponent<Image> ().color = new Color (1, 1, 1, Mathf.PingPong (Time.unscaledTime, 1));
		}

		// Time.deltaTime is 0 while paused, so only unpaused held frames count; at 60 fps roughly
		// six frames use up the 0.1 seconds.
		if (Input.GetKey (KeyCode.Mouse0) && tutorialStep == 1)
		{
			rollTimer -= Time.deltaTime;
		}

		// Setting rollTimer to 2 stops this check from firing again, since the timer only falls
		// during step 1.
		if (rollTimer <= 0)
		{
			tutorialStep = 2;
			rollTimer = 2;
		}

		if (tutorialTimer > 0)
		{
			tutorialTimer -= Time.deltaTime;
		}

		// With time frozen the countdown stays at 0, so this block repeats every frame until
		// DismissTutorialStep1 sets step 1; hasPlayedSound limits the popup sound to one play.
		if (tutorialTimer <= 0 && tutorialStep == 0)
		{
			if (!hasPlayedSound)
			{
				audioShare.PlayPopUpSound ();
				hasPlayedSound = true;
			}

			audioShare.playerAudioSource.Stop ();
			audioShare.StopAllSounds ();

			pauseButton.SetActive (false);

			if (canvasHelp != null)
			{
				canvasHelp.SetActive (false);
			}

			if (helperIconsAnim != null)
			{
				helperIconsAnim.SetActive (true);
			}

			tutButton1.SetActive (true);
			Time.timeScale = 0;
			tutorialTimer = 0;
		}
	}

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag != "player")
		{
			return;
		}

		// Sounds stop on every player contact, before it is known whether any popup applies.
		audioShare.playerAudioSource.Stop ();
		audioShare.StopAllSounds ();

		GameObject popUp = null;
		bool showDough = false;

		if (tutorialStep == 2)
		{
			popUp = tutButton2;
		}
		else if (tutorialStep == 3)
		{
			popUp = tutButton3;
		}
		else if (tutorialStep == 4)
		{
			popUp = tutButton4;
		}
		else if (tutorialStep == 5)
		{
			popUp = tutButton5;
		}
		else if (tutorialStep == 7)
		{
			// Step 7 is taken here, before the array branch below.
			popUp = tutButton7;
			showDough = true;
		}
		else if (tutorialStep == 6 || (tutorialStep >= 8 && tutorialStep <= 10))
		{
			// The index is the step minus 6: step 6 gives 0 (tutButton6), and steps 8, 9 and 10
			// give 2, 3 and 4 (tutButton8, 9, 10). Index 1 is never used because step 7 is handled
			// above.
			popUp = new[] { tutButton6, tutButton7, tutButton8, tutButton9, tutButton10 }[tutorialStep - 6];
			showDough = true;
		}

		// Steps 0, 1, 11 and any other value have no popup here.
		if (popUp == null)
		{
			return;
		}

		audioShare.PlayPopUpSound ();

		if (canvasHelp != null)
		{
			canvasHelp.SetActive (false);
		}

		pauseButton.SetActive (false);

		if (showDough)
		{
			doughGroup.SetActive (true);
		}

		popUp.SetActive (true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Reverses the pause: restores the pause button, sets the help canvas to showHelp and sets the
	/// time scale back to 1.
	/// </summary>
	private void ResumeFromPopUp (bool showHelp)
	{
		pauseButton.SetActive (true);

		if (canvasHelp != null)
		{
			canvasHelp.SetActive (showHelp);
		}

		Time.timeScale = 1;
	}

	private void ActivateTrigger (GameObject trigger)
	{
		if (trigger != null)
		{
			trigger.SetActive (true);
		}
	}

	/// <summary>
	/// Step 0 has no trigger to hide; the step then stays at 1 until Update sees the mouse hold.
	/// </summary>
	public void DismissTutorialStep1 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 1;
		ActivateTrigger (tutTrigger2);
		tutButton1.SetActive (false);
	}

	public void DismissTutorialStep2 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 3;
		ActivateTrigger (tutTrigger3);
		// The trigger being hidden is not null-checked like the one being enabled, so each of
		// these fields must be assigned.
		tutTrigger2.SetActive (false);
		tutButton2.SetActive (false);
	}

	public void DismissTutorialStep3 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 4;
		ActivateTrigger (tutTrigger4);
		tutTrigger3.SetActive (false);
		tutButton3.SetActive (false);
	}

	public void DismissTutorialStep4 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 5;
		ActivateTrigger (tutTrigger5);
		tutTrigger4.SetActive (false);
		tutButton4.SetActive (false);
	}

	public void DismissTutorialStep5 ()
	{
		// The only dismissal that leaves the help canvas hidden.
		ResumeFromPopUp (false);
		tutorialStep = 6;
		ActivateTrigger (tutTrigger6);
		tutTrigger5.SetActive (false);
		tutButton5.SetActive (false);
	}

	public void DismissTutorialStep6 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 7;
		ActivateTrigger (tutTrigger7);
		tutTrigger6.SetActive (false);
		tutButton6.SetActive (false);
	}

	public void DismissTutorialStep7 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 8;
		ActivateTrigger (tutTrigger8);
		tutTrigger7.SetActive (false);
		tutButton7.SetActive (false);
	}

	public void DismissTutorialStep8 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 9;
		ActivateTrigger (tutTrigger9);
		tutTrigger8.SetActive (false);
		tutButton8.SetActive (false);
	}

	public void DismissTutorialStep9 ()
	{
		ResumeFromPopUp (true);
		tutorialStep = 10;
		ActivateTrigger (tutTrigger10);
		tutTrigger9.SetActive (false);
		tutButton9.SetActive (false);
	}

	public void DismissTutorialStep10 ()
	{
		ResumeFromPopUp (true);
		// No branch in OnTriggerEnter2D matches 11, so later contacts stop all sounds but show no
		// popup.
		tutorialStep = 11;
		tutTrigger10.SetActive (false);
		tutButton10.SetActive (false);
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Character-select button; one instance per character, told apart by thisCharNumber (0 to 5).
/// Selection and unlock state live in JCloudData under "CharSelected", "LevelsComplete" and
/// "hasUnlockedCharN", where N is thisCharNumber + 1.
/// </summary>
public class CharButtonScript : MonoBehaviour {

	//usefull vars
	public int thisCharNumber;
	/// <summary>
	/// Compared with "LevelsComplete" using &gt;=, so a value of 0 or below lets the first click on
	/// a locked character unlock it.
	/// </summary>
	public int starsNeededForThis;
	public string myName;

	//Reference to the SFX and Music Manager object
	AudioManager audioManager;

	//reference to this buttons animator
	public Animator anim;
	public Animator starAnim;

	//reference to some objects

	//These objects will pop up when you dont have enough stars for the level you want to play
	public GameObject starsNeededObj;
	/// <summary>
	/// Switched on by PromtUserToUnlockTheLevel; nothing in this class switches it off again.
	/// </summary>
	public GameObject userMustUnlockPromptObj;
	
	/// <summary>
	/// Reassigned in Start from starsNeededObj when that object is set, replacing any value given
	/// in the Inspector.
	/// </summary>
	public Text starsNeededForNextLevel;

	public Text starText;

	public Text nameText;

	/// <summary>
	/// This button's own ring and back. They are set after the four shared ones are reset, so they
	/// keep the highlighted look.
	/// </summary>
	public Image myButtonRing;
	public Image myButtonBack;
	
	/// <summary>
	/// The four buttonBackN/buttonRingN pairs are reset to the unselected look on every selection,
	/// so they should point at the other character buttons, not at this one.
	/// </summary>
	public Image buttonBack1;
	public Image buttonRing1;
	public Image buttonBack2;
	public Image buttonRing2;
	public Image buttonBack3;
	public Image buttonRing3;
	public Image buttonBack4;
	public Image buttonRing4;

	public Image buttonImg ;

	public Image buttonStarImg;
	public Text buttonStarText;

	// Use this for initialization
	void Start () {
		print (JCloudData.GetInt("hasUnlockedChar2"));
	
		//Stop the activity indicator, if it is running from Iintro scene
		Handheld.StopActivityIndicator ();

		//Find Audio Manager Object and take it's "AudioManager" script
		audioManager = GameObject.Find("AudioManagerObj").GetComponent<AudioManager>() ;

		// Coz the character buttons stay active over different scenes, so when this character is selected
		if (JCloudData.GetInt("CharSelected") == thisCharNumber)
		{
			//update the name
			nameText.text = myName;

			//make the back of this image disabled
			myButtonBack.gameObject.SetActive(false);

			//update the rings of all buttons
			myButtonRing.color = new Color32(0,255,255,217);
			buttonRing1.color = new Color32(255,255,255,175);
			buttonRing2.color = new Color32(255,255,255,175);
			buttonRing3.color = new Color32(255,255,255,175);
			buttonRing4.color = new Color32(255,255,255,175);

			//update the disabling of the backs of all buttons
			buttonBack1.gameObject.SetActive(true);
			buttonBack2.gameObject.SetActive(true);
			buttonBack3.gameObject.SetActive(true);
			buttonBack4.gameObject.SetActive(true);

		}
		if (starsNeededObj != null)
			starsNeededForNextLevel = starsNeededObj.GetComponent<Text>();

	}

	/// <summary>
	/// Runs every frame, so a character unlocked elsewhere is revealed without reloading the scene.
	/// It only ever reveals and never blacks a button out again.
	/// </summary>
	void Update () {
				
		// Coz the character buttons stay active over different scenes, so when this character is selected
		// Update the name
		if (JCloudData.GetInt("CharSelected") == thisCharNumber)
			nameText.text = myName;
		

		//cause the character button to reveal the character once it is unlocked
		if (thisCharNumber == 0) {
			// The key is the character number plus one. Character 0 also keeps its star image and
			// text, because this branch does not hide them.
			if (JCloudData.GetInt ("hasUnlockedChar1") == 1) {
				buttonImg.color = new Color32 (255, 255, 255, 255);
			}
		} else if (thisCharNumber == 1) {
			// Once the character is unlocked, its star cost badge is hidden.
			if (JCloudData.GetInt ("hasUnlockedChar2") == 1) {
				buttonImg.color = new Color32 (255, 255, 255, 255);
				buttonStarImg.gameObject.SetActive(false);
				buttonStarText.gameObject.SetActive(false);
			}
		} else if (thisCharNumber == 2) {
			if (JCloudData.GetInt ("hasUnlockedChar3") == 1) {
				buttonImg.color = new Color32 (255, 255, 255, 255);
				buttonStarImg.gameObject.SetActive(false);
				buttonStarText.gameObject.SetActive(false);
			}
		} else if (thisCharNumber == 3) {
			if (JCloudData.GetInt ("hasUnlockedChar4") == 1) {
				buttonImg.color = new Color32 (255, 255, 255, 255);
				buttonStarImg.gameObject.SetActive(false);
				buttonStarText.gameObject.SetActive(false);
			}
		} else if (thisCharNumber == 4) {
			if (JCloudData.GetInt ("hasUnlockedChar5") == 1) {
				buttonImg.color = new Color32 (255, 255, 255, 255);
				buttonStarImg.gameObject.SetActive(false);
				buttonStarText.gameObject.SetActive(false);
			}
		} else if (thisCharNumber == 5) {
			if (JCloudData.GetInt ("hasUnlockedChar6") == 1) {
				buttonImg.color = new Color32 (255, 255, 255, 255);
				buttonStarImg.gameObject.SetActive(false);
				buttonStarText.gameObject.SetActive(false);
			}
		} 

        // Shows completed levels as the star count, the same value the unlock checks read.
        if (starText != null)
            starText.text = JCloudData.GetInt("LevelsComplete") + "";
	}

	//this is the method when a user clicks a character he wants
	public void ChangeChars(){

		// Character 0 needs no unlock check, so a click always selects it.
		if (thisCharNumber == 0) {
			audioManager.PlayButtonSound ();

			//save the char selected number
			JCloudData.SetInt("CharSelected",thisCharNumber);
			
			//make the back of this image disabled
			myButtonBack.gameObject.SetActive(false);
			// Analytics events pass thisCharNumber as the value to sum, and the description tells
			// the events apart.
			FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
				{ "fb_description", "Changed to Orbit"},
			});
			
			//update the rings of all buttons
			myButtonRing.color = new Color32(0,255,255,217);
			// Resets the shared rings to white at alpha 175. The selected ring above uses cyan at
			// alpha 217.
			buttonRing1.color = new Color32(255,255,255,175);
			buttonRing2.color = new Color32(255,255,255,175);
			buttonRing3.color = new Color32(255,255,255,175);
			buttonRing4.color = new Color32(255,255,255,175);
			
			//update the disabling of the backs of all buttons
			buttonBack1.gameObject.SetActive(true);
			buttonBack2.gameObject.SetActive(true);
			buttonBack3.gameObject.SetActive(true);
			buttonBack4.gameObject.SetActive(true);
			
			// Saves only after both the selection and the visuals are updated, so the stored
			// choice matches what is on screen.
			JCloudData.Save();
		}

		else if (thisCharNumber == 1) {

			//if character is unlocked 
			if (JCloudData.GetInt("hasUnlockedChar2") == 1) {
				
				FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
					{ "fb_description", "Changed to Booger"},
				});
				
				audioManager.PlayButtonSound ();
				//save the char selected number
				JCloudData.SetInt("CharSelected",thisCharNumber);
				
				//make the back of this image disabled
				myButtonBack.gameObject.SetActive(false);
				
				//update the rings of all buttons
				myButtonRing.color = new Color32(0,255,255,217);
				buttonRing1.color = new Color32(255,255,255,175);
				buttonRing2.color = new Color32(255,255,255,175);
				buttonRing3.color = new Color32(255,255,255,175);
				buttonRing4.color = new Color32(255,255,255,175);
				
				//update the disabling of the backs of all buttons
				buttonBack1.gameObject.SetActive(true);
				buttonBack2.gameObject.SetActive(true);
				buttonBack3.gameObject.SetActive(true);
				buttonBack4.gameObject.SetActive(true);
				
				JCloudData.Save();
			} 

			//iff character isinactive
			else {

				//if conditions met for unlocking the character then unlock it
				if (JCloudData.GetInt("LevelsComplete") >= starsNeededForThis && JCloudData.GetInt("hasUnlockedChar2") == 0) {

					// The unlock path also selects the character in the same step, so one click
					// both unlocks and equips it.
					audioManager.PlayUnlockSound ();
					starAnim.SetTrigger ("blink");
					// The unlock flag is written before Save, so both keys are saved together.
					JCloudData.SetInt("hasUnlockedChar2",1);
					//save the char selected number
					JCloudData.SetInt("CharSelected",thisCharNumber);
					FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
						{ "fb_description", "Unlocked Booger"},
					});
					
					//make the back of this image disabled
					myButtonBack.gameObject.SetActive(false);
					
					//update the rings of all buttons
					myButtonRing.color = new Color32(0,255,255,217);
					buttonRing1.color = new Color32(255,255,255,175);
					buttonRing2.color = new Color32(255,255,255,175);
					buttonRing3.color = new Color32(255,255,255,175);
					buttonRing4.color = new Color32(255,255,255,175);
					
					//update the disabling of the backs of all buttons
					buttonBack1.gameObject.SetActive(true);
					buttonBack2.gameObject.SetActive(true);
					buttonBack3.gameObject.SetActive(true);
					buttonBack4.gameObject.SetActive(true);
					
					JCloudData.Save();
				} 
				
				
				else {
					audioManager.PlayButtonSound ();
					
					//set the number of stars you need to unlock this character
					starsNeededForNextLevel.text = string.Empty + starsNeededForThis;
					// The coroutine is started by its name as a string, so renaming
					// PromtUserToUnlockTheLevel stops this call from finding it.
					StartCoroutine ("PromtUserToUnlockTheLevel");
				}

			}
		}

		else if (thisCharNumber == 2) {
			
			//if character is unlocked 
			if (JCloudData.GetInt("hasUnlockedChar3") == 1) {

				FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
					{ "fb_description", "Changed to Space Kitty"},
				});

				audioManager.PlayButtonSound ();
				//save the char selected number
				JCloudData.SetInt("CharSelected",thisCharNumber);
				
				//make the back of this image disabled
				myButtonBack.gameObject.SetActive(false);
				
				//update the rings of all buttons
				myButtonRing.color = new Color32(0,255,255,217);
				buttonRing1.color = new Color32(255,255,255,175);
				buttonRing2.color = new Color32(255,255,255,175);
				buttonRing3.color = new Color32(255,255,255,175);
				buttonRing4.color = new Color32(255,255,255,175);
				
				//update the disabling of the backs of all buttons
				buttonBack1.gameObject.SetActive(true);
				buttonBack2.gameObject.SetActive(true);
				buttonBack3.gameObject.SetActive(true);
				buttonBack4.gameObject.SetActive(true);
				
				JCloudData.Save();
			} 
			
			//iff character isinactive
			else {
				
				//if conditions met for unlocking the character then unlock it
				if (JCloudData.GetInt("LevelsComplete") >= starsNeededForThis && JCloudData.GetInt("hasUnlockedChar3") == 0) {
					
					FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
						{ "fb_description", "Unlocked Space Kitty"},
					});

					audioManager.PlayUnlockSound ();
					starAnim.SetTrigger ("blink");
					JCloudData.SetInt("hasUnlockedChar3",1);
					//save the char selected number
					JCloudData.SetInt("CharSelected",thisCharNumber);
					
					//make the back of this image disabled
					myButtonBack.gameObject.SetActive(false);
					
					//update the rings of all buttons
					myButtonRing.color = new Color32(0,255,255,217);
					buttonRing1.color = new Color32(255,255,255,175);
					buttonRing2.color = new Color32(255,255,255,175);
					buttonRing3.color = new Color32(255,255,255,175);
					buttonRing4.color = new Color32(255,255,255,175);
					
					//update the disabling of the backs of all buttons
					buttonBack1.gameObject.SetActive(true);
					buttonBack2.gameObject.SetActive(true);
					buttonBack3.gameObject.SetActive(true);
					buttonBack4.gameObject.SetActive(true);
					
					JCloudData.Save();
				} 
				
				
				else {
					audioManager.PlayButtonSound ();
					
					//set the number of stars you need to unlock this character
					starsNeededForNextLevel.text = string.Empty + starsNeededForThis;
					StartCoroutine ("PromtUserToUnlockTheLevel");
				}
			}
		}

		else if (thisCharNumber == 3) {
			
			//if character is unlocked 
			if (JCloudData.GetInt("hasUnlockedChar4") == 1) {

				FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
					{ "fb_description", "Changed to Purps"},
				});

				audioManager.PlayButtonSound ();
				//save the char selected number
				JCloudData.SetInt("CharSelected",thisCharNumber);
				
				//make the back of this image disabled
				myButtonBack.gameObject.SetActive(false);
				
				//update the rings of all buttons
				myButtonRing.color = new Color32(0,255,255,217);
				buttonRing1.color = new Color32(255,255,255,175);
				buttonRing2.color = new Color32(255,255,255,175);
				buttonRing3.color = new Color32(255,255,255,175);
				buttonRing4.color = new Color32(255,255,255,175);
				
				//update the disabling of the backs of all buttons
				buttonBack1.gameObject.SetActive(true);
				buttonBack2.gameObject.SetActive(true);
				buttonBack3.gameObject.SetActive(true);
				buttonBack4.gameObject.SetActive(true);
				
				JCloudData.Save();
			} 
			
			//iff character isinactive
			else {
				
				//if conditions met for unlocking the character then unlock it
				if (JCloudData.GetInt("LevelsComplete") >= starsNeededForThis && JCloudData.GetInt("hasUnlockedChar4") == 0) {
					audioManager.PlayUnlockSound ();
					starAnim.SetTrigger ("blink");
					JCloudData.SetInt("hasUnlockedChar4",1);
					//save the char selected number
					JCloudData.SetInt("CharSelected",thisCharNumber);
					
					//make the back of this image disabled
					myButtonBack.gameObject.SetActive(false);
					
					//update the rings of all buttons
					myButtonRing.color = new Color32(0,255,255,217);
					buttonRing1.color = new Color32(255,255,255,175);
					buttonRing2.color = new Color32(255,255,255,175);
					buttonRing3.color = new Color32(255,255,255,175);
					buttonRing4.color = new Color32(255,255,255,175);
					
					//update the disabling of the backs of all buttons
					buttonBack1.gameObject.SetActive(true);
					buttonBack2.gameObject.SetActive(true);
					buttonBack3.gameObject.SetActive(true);
					buttonBack4.gameObject.SetActive(true);
					
					JCloudData.Save();
				} 
				
				
				else {
					audioManager.PlayButtonSound ();
					
					//set the number of stars you need to unlock this character
					starsNeededForNextLevel.text = string.Empty + starsNeededForThis;
					StartCoroutine ("PromtUserToUnlockTheLevel");
				}
			}
		}

		else if (thisCharNumber == 4) {
			
			//if character is unlocked 
			if (JCloudData.GetInt("hasUnlockedChar5") == 1) {

				// Characters 4 and 5 log no analytics event when they are selected or unlocked.
				audioManager.PlayButtonSound ();
				//save the char selected number
				JCloudData.SetInt("CharSelected",thisCharNumber);
				
				//make the back of this image disabled
				myButtonBack.gameObject.SetActive(false);
				
				//update the rings of all buttons
				myButtonRing.color = new Color32(0,255,255,217);
				buttonRing1.color = new Color32(255,255,255,175);
				buttonRing2.color = new Color32(255,255,255,175);
				buttonRing3.color = new Color32(255,255,255,175);
				buttonRing4.color = new Color32(255,255,255,175);
				
				//update the disabling of the backs of all buttons
				buttonBack1.gameObject.SetActive(true);
				buttonBack2.gameObject.SetActive(true);
				buttonBack3.gameObject.SetActive(true);
				buttonBack4.gameObject.SetActive(true);
				
				JCloudData.Save();
			} 
			
			//iff character isinactive
			else {
				
				//if conditions met for unlocking the character then unlock it
				if (JCloudData.GetInt("LevelsComplete") >= starsNeededForThis && JCloudData.GetInt("hasUnlockedChar5") == 0) {
					audioManager.PlayUnlockSound ();
					starAnim.SetTrigger ("blink");
					JCloudData.SetInt("hasUnlockedChar5",1);
					//save the char selected number
					JCloudData.SetInt("CharSelected",thisCharNumber);
					
					//make the back of this image disabled
					myButtonBack.gameObject.SetActive(false);
					
					//update the rings of all buttons
					myButtonRing.color = new Color32(0,255,255,217);
					buttonRing1.color = new Color32(255,255,255,175);
					buttonRing2.color = new Color32(255,255,255,175);
					buttonRing3.color = new Color32(255,255,255,175);
					buttonRing4.color = new Color32(255,255,255,175);
					
					//update the disabling of the backs of all buttons
					buttonBack1.gameObject.SetActive(true);
					buttonBack2.gameObject.SetActive(true);
					buttonBack3.gameObject.SetActive(true);
					buttonBack4.gameObject.SetActive(true);
					
					JCloudData.Save();
				} 
				
				
				else {
					audioManager.PlayButtonSound ();
					
					//set the number of stars you need to unlock this character
					starsNeededForNextLevel.text = string.Empty + starsNeededForThis;
					StartCoroutine ("PromtUserToUnlockTheLevel");
				}
			}
		}

		else if (thisCharNumber == 5) {
			
			//if character is unlocked 
			if (JCloudData.GetInt("hasUnlockedChar6") == 1) {
				
				audioManager.PlayButtonSound ();
				//save the char selected number
				JCloudData.SetInt("CharSelected",thisCharNumber);
				
				//make the back of this image disabled
				myButtonBack.gameObject.SetActive(false);
				
				//update the rings of all buttons
				myButtonRing.color = new Color32(0,255,255,217);
				buttonRing1.color = new Color32(255,255,255,175);
				buttonRing2.color = new Color32(255,255,255,175);
				buttonRing3.color = new Color32(255,255,255,175);
				buttonRing4.color = new Color32(255,255,255,175);
				
				//update the disabling of the backs of all buttons
				buttonBack1.gameObject.SetActive(true);
				buttonBack2.gameObject.SetActive(true);
				buttonBack3.gameObject.SetActive(true);
				buttonBack4.gameObject.SetActive(true);
				
				JCloudData.Save();
			} 
			
			//iff character isinactive
			else {
				
				//if conditions met for unlocking the character then unlock it
				if (JCloudData.GetInt("LevelsComplete") >= starsNeededForThis && JCloudData.GetInt("hasUnlockedChar6") == 0) {
					audioManager.PlayUnlockSound ();
					starAnim.SetTrigger ("blink");
					JCloudData.SetInt("hasUnlockedChar6",1);
					//save the char selected number
					JCloudData.SetInt("CharSelected",thisCharNumber);
					
					//make the back of this image disabled
					myButtonBack.gameObject.SetActive(false);
					
					//update the rings of all buttons
					myButtonRing.color = new Color32(0,255,255,217);
					buttonRing1.color = new Color32(255,255,255,175);
					buttonRing2.color = new Color32(255,255,255,175);
					buttonRing3.color = new Color32(255,255,255,175);
					buttonRing4.color = new Color32(255,255,255,175);
					
					//update the disabling of the backs of all buttons
					buttonBack1.gameObject.SetActive(true);
					buttonBack2.gameObject.SetActive(true);
					buttonBack3.gameObject.SetActive(true);
					buttonBack4.gameObject.SetActive(true);
					
					JCloudData.Save();
				} 
				
				
				else {
					audioManager.PlayButtonSound ();
					
					//set the number of stars you need to unlock this character
					starsNeededForNextLevel.text = string.Empty + starsNeededForThis;
					StartCoroutine ("PromtUserToUnlockTheLevel");
				}
			}
		}


	}

	//this method blacks out the button image
	public void BlackItOut(){
		
		// Update sets the color back to white on any frame where the character is unlocked, so
		// this only lasts for locked ones.
		buttonImg.color = new Color32 (0, 0, 0, 255);
	}
	
	// this is the method that tells the user that these stars are required
	public IEnumerator PromtUserToUnlockTheLevel()
	{

	  // Resets the animator speed so the prompt animation plays at normal speed.
	  anim.speed = 1.0f;

	   userMustUnlockPromptObj.SetActive(true);

	   FB.AppEvents.LogEvent ("fb_mobile_content_view", thisCharNumber, new Dictionary<string, object> {
		   { "fb_description", "Clicked a locked character button"},
	   });

	   // Shows the locked character's image at full color while the prompt is up. Update does not
	   // black it out again afterwards.
	   buttonImg.color = new Color32 (255, 255, 255, 255);
	   
	    // Everything above runs on the same frame as the call. The single yield only ends the
	    // coroutine on the next frame.
	    yield return null;
	}
}

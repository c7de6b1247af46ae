/*
 * Keeps one selectable character on screen that matches the saved selection. When the CharSelected
 * value read from JCloudData differs from charNumber, Update activates the mapped character object
 * and its electricity effect, then deactivates this object, so the newly active object takes over
 * the check. Each frame it also copies positions from the tag-marked limb objects onto the limb
 * objects found by name in Awake. The three public navigation methods start the platform activity
 * indicator and play a button sound before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharSwapScript : MonoBehaviour {

	/// <summary>
	/// Compared each frame with the saved CharSelected value; a mismatch triggers the swap in
	/// Update.
	/// </summary>
	public int charNumber;
	AudioManager audioManager;

	public GameObject char1;
	public GameObject char2;
	public GameObject char3;
	public GameObject char4;
	public GameObject char5;

	public GameObject char1el;
	public GameObject char2el;
	public GameObject char3el;
	public GameObject char4el;
	public GameObject char5el;

	GameObject LHand;
	GameObject RHand;
	GameObject LFoot;
	GameObject RFoot;

	public static bool showElectricity;

	/// <summary>
	/// These lookups run here, before Start hides the effects, because GameObject.Find returns only
	/// active objects.
	/// </summary>
	void Awake(){
		char1el = GameObject.Find("CookieElectricity");
		char2el = GameObject.Find("BoogerElectricity");
		char3el = GameObject.Find("KittyElectricity");
		char4el = GameObject.Find("PurpleElectricity");
		char5el = GameObject.Find("OrbitElectricity");




		LFoot = GameObject.Find("LFoot");
		RFoot = GameObject.Find("RFoot");
		LHand = GameObject.Find("LWrist");
		RHand = GameObject.Find("RWrist");
	}

	void Start(){
		audioManager = GameObject.Find("AudioManagerObj").GetComponent<AudioManager>();

		if(char1el != null){
			char1el.SetActive(false);
		}
		
		if(char2el != null){
			char2el.SetActive(false);
		}

		if(char3el != null){
			char3el.SetActive(false);
		}

		if(char4el != null){
			char4el.SetActive(false);
		}

		if(char5el != null){
			char5el.SetActive(false);
		}
	}

	public void GotoMenu()
	{
		Handheld.StartActivityIndicator();
		print(1);
		audioManager.PlayButtonSound();
		Application.LoadLevel("MainMenu");
	}

	public void GotoSeasonSelect()
	{
		Handheld.StartActivityIndicator();
		audioManager.PlayButtonSound();
		print(2);
		Application.LoadLevel("SeasonSelectMenu");
	}
	
	public void ChangeScene(int sceneToChangeTo)
	{
		Handheld.StartActivityIndicator ();
		audioManager.PlayButtonSound();

		print(JCloudData.GetInt("hasWatchedTutorial") + "hasWatchedTut");

		// The loaded index comes from the saved LastLevelLoaded value, which replaces the
		// argument. Values of 2 or less become 3, so a saved 0 loads scene 3 and a saved 7 loads
		// scene 7.
		sceneToChangeTo = JCloudData.GetInt("LastLevelLoaded");
		
		if(sceneToChangeTo <= 2)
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

	void Update(){

		// Each tagged limb is checked for null first, because reading the transform of a missing
		// object would throw.
		if(GameObject.FindWithTag("LFoot") != null){
			LFoot.transform.position = GameObject.FindWithTag("LFoot").transform.position;
		}
		if(GameObject.FindWithTag("RFoot") != null){
			RFoot.transform.position = GameObject.FindWithTag("RFoot").transform.position;
		}
		if(GameObject.FindWithTag("LHand") != null){
			LHand.transform.position = GameObject.FindWithTag("LHand").transform.position;
		}
		if(GameObject.FindWithTag("RHand") != null){
			RHand.transform.position = GameObject.FindWithTag("RHand").transform.position;
		}


		if(JCloudData.GetInt ("CharSelected") != charNumber)
		{
			// Saved values map 4 to char1, 1 to char2, 2 to char3, 3 to char4 and 0 to char5; any
			// other value leaves this object active. Deactivating this object stops its Update, so
			// each swap happens once.
			if(JCloudData.GetInt("CharSelected") == 4){
				char1.SetActive(true);
				if(char1el != null){
					char1el.SetActive(true);
				}			
				this.gameObject.SetActive (false);
			}
			else if (JCloudData.GetInt("CharSelected") == 1){
				char2.SetActive(true);
				if(char2el != null){
					char2el.SetActive(true);
				}
				this.gameObject.SetActive (false);
			}
			else if (JCloudData.GetInt("CharSelected") == 2){
				char3.SetActive(true);
				if(char3el != null){
					char3el.SetActive(true);
				}
				this.gameObject.SetActive (false);
			}
			else if (JCloudData.GetInt("CharSelected") == 3){
				char4.SetActive(true);
				if(char4el != null){
					char4el.SetActive(true);
				}			
				this.gameObject.SetActive (false);
			}
			else if (JCloudData.GetInt("CharSelected") == 0){
				char5.SetActive(true);
				if(char5el != null){
					char5el.SetActive(true);
				}
				this.gameObject.SetActive (false);
			}
		}
	}
}

/*
 * Boot scene that sets up audio and a large spinner, seeds saved settings and starts the DeltaDNA
 * SDK. After 0.3 seconds it loads MainMenu, or Opening on a first launch, depending on
 * HasWatchedIntro. StartIntro sets that flag to 1, so later launches skip the intro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DeltaDNA;

public class LoadingSceneScript : MonoBehaviour
{

	//Audio

	private AudioManager audioManager;



	void Start () 
	{
		audioManager = GameObject.Find ("AudioManagerObj").GetComponent<AudioManager>();

		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();

		// These values are reset on every launch, so saved choices for sound and camera rotation
		// become 1 again.
		GameMaster.hasEnoughStars = true;
		JCloudData.SetInt ("SoundOn", 1);
		JCloudData.SetInt ("CamRotateOn", 1);
		JCloudData.Save ();
		
		SDK.Instance.Settings.DebugMode = true;
		SDK.Instance.ClientVersion = "1.0.0"; // Update this with your game version
		SDK.Instance.StartSDK("YOUR_ENVIRONMENT_KEY", "http://collect.example/collect/api", "http://engage.example", SDK.AUTO_GENERATED_USER_ID);


		if (PlayerPrefs.GetInt ("HasWatchedIntro") == 1) 
		{

			StartCoroutine ("StartAfterLoad");
			audioManager.musicAudioSource.Play ();
		} 
 else if( PlayerPrefs.GetInt ("HasWatchedIntro") == 0) 
		{
			StartCoroutine ("StartIntro");

		}
	}





	IEnumerator StartAfterLoad()
	{

		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (.3f);
		Application.LoadLevel ("MainMenu");
	}

	IEnumerator StartIntro()
	{
		Handheld.StartActivityIndicator ();

		yield return new WaitForSeconds (.3f);
		PlayerPrefs.SetInt ("HasWatchedIntro",1);
		Application.LoadLevel ("Opening");

	}


}

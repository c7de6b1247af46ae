using UnityEngine;
using UnityEngine.UI;

public class IntroVideoScript : MonoBehaviour 
{ 
	AudioManager audioManager;
	public AudioSource audioSrc;
	
	void Start()
	{
		//Turn off loading "spinning wheel" if one exists.
		Handheld.StopActivityIndicator(); 
		
		audioManager = GameObject.Find("AudioManagerObj").GetComponent<AudioManager>();
		
		audioManager.musicAudioSource.Stop();			//Stop Main Menu Music... Not the main music Controller yet.

		audioSrc.Play(); //play the intro video
		
	}
	
	public void LoadMainMenu() //  This is on the Skip button.
	{ 
		audioManager.PlayButtonSound();
		// Restarted here because Start stopped it while the intro plays.
		audioManager.musicAudioSource.Play();	//start playing Main Menu Music
		
		//move to main menu
		Application.LoadLevel("MainMenu");
	}
	
	public void Restart()
	{ 
		audioManager.PlayButtonSound();
		// Reloads the current scene, so Start runs again and replays the intro.
		Application.LoadLevel( Application.loadedLevel );
	}
	
}//class end

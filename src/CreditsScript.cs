/*
 * Credits screen handlers: Start stops the platform activity indicator that scene-change buttons
 * start. Rate stores a saved flag, logs an FB rate event and opens the store page.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Handheld.StopActivityIndicator();
	}
	
	public void GoToMainMenu () {
		Application.LoadLevel ("MainMenu");
	}

	public void Rate(){
		JCloudData.SetInt("HasClickedRate", 1);
		FB.AppEvents.LogEvent(FBEventName.Rate, null, null);
		GameMaster.audioShare.PlayButtonSound();
		Application.OpenURL("market://details?id=com.CookiesVsMonster.Ixbetec");
		print ("RATE ME! 5 Stars!");
	}
}

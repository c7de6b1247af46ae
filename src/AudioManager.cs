using UnityEngine;

/// <summary>
/// Plays the music, the player sound and the sound effects; its object is kept across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour
{
	// Set by CameraLerpScript once the opening pan is done.
	public static bool hasLerped;

	public AudioSource musicAudioSource;
	public AudioSource playerAudioSource;
	public AudioSource buttonAudioSource;
	public AudioSource unlockAudioSource;
	public AudioSource deathAudioSource;
	public AudioSource enemyWalkAudioSource;
	public AudioSource popUpAudioSource;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		GameMaster.audioShare = this;
	}

	public void PlayButtonSound ()
	{
		buttonAudioSource.Play ();
	}

	public void PlayUnlockSound ()
	{
		unlockAudioSource.Play ();
	}

	public void PlayDeathSound ()
	{
		deathAudioSource.Play ();
	}

	public void PlayEnemyWalkSound ()
	{
		enemyWalkAudioSource.Play ();
	}

	public void PlayPopUpSound ()
	{
		popUpAudioSource.Play ();
	}

	// Stops the effects but the popup sound, and the player sound; the music plays on.
	public void StopAllSounds ()
	{
		buttonAudioSource.Stop ();
		unlockAudioSource.Stop ();
		deathAudioSource.Stop ();
		enemyWalkAudioSource.Stop ();
		StopPlayerSound ();
	}

	public void StopPlayerSound ()
	{
		playerAudioSource.Stop ();
	}

	public void MuteMusic ()
	{
		musicAudioSource.mute = true;
	}

	public void UnMuteMusic ()
	{
		musicAudioSource.mute = false;
	}
}

/*
 * Tests the loading scene and the intro video. On a first launch, loading waits a few frames, then
 * saves the intro as watched and sound and tilt as on, marks hasEnoughStars, starts the SDK and
 * opens the intro without music. A later launch opens the main menu with music. The intro stops
 * the menu music while its own audio plays. Its buttons reload it or return to the menu with the
 * music back on.
 */
using DeltaDNA;
using UnityEngine;
using Xunit;

public class LaunchTests : SceneTest
{
	[Fact]
	public void FirstLaunchPlaysTheIntroAndLaterOnesTheMenu ()
	{
		// These are the values the first launch is expected to overwrite.
		JCloudData.SetInt ("SoundOn", 0);
		GameMaster.hasEnoughStars = false;
		SDK.Instance.started = false;
		AudioManager audio = Audio ();
		Add<LoadingSceneScript> ("LoadingScene");
		// After 0.2 s no scene has loaded, but by 0.5 s one has, so loading waits before picking
		// the next scene.
		Frames (2);
		Assert.Equal ("", Application.loadedLevelName);
		Frames (3);
		Assert.Equal ("Opening", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("HasWatchedIntro"));
		Assert.Equal (1, JCloudData.GetInt ("SoundOn"));
		Assert.Equal (1, JCloudData.GetInt ("CamRotateOn"));
		Assert.True (GameMaster.hasEnoughStars);
		Assert.True (SDK.Instance.started);
		Assert.False (audio.musicAudioSource.isPlaying);

		// Engine.Clear drops the scene objects while PlayerPrefs keep HasWatchedIntro, so this
		// second launch takes the menu path.
		Engine.Clear ();
		audio = Audio ();
		Add<LoadingSceneScript> ("LoadingScene");
		Frames (5);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.True (audio.musicAudioSource.isPlaying);
	}
}

public class IntroTests : SceneTest
{
	[Fact]
	public void IntroStopsTheMusicAndSkipRestartsItAndLoadsTheMenu ()
	{
		// Index 1 is "Opening" in the scene list SceneTest sets.
		Application.LoadLevel (1);
		AudioManager audio = Audio ();
		audio.musicAudioSource.Play ();
		IntroVideoScript intro = Fill (Add<IntroVideoScript> ("Intro"));
		Frames (1);
		Assert.False (audio.musicAudioSource.isPlaying);
		Assert.True (intro.audioSrc.isPlaying);

		intro.Restart ();
		// Engine.seen records engine calls as text lines, and Restart reloads index 1.
		Assert.Equal ("LoadLevel 1 Opening", Engine.seen[^1]);
		intro.LoadMainMenu ();
		Assert.True (audio.buttonAudioSource.isPlaying);
		Assert.True (audio.musicAudioSource.isPlaying);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}

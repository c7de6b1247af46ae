using DeltaDNA;
using UnityEngine;
using Xunit;

public class LaunchTests : SceneTest
{
	[Fact]
	public void FirstLaunchPlaysTheIntroAndLaterOnesTheMenu ()
	{
		JCloudData.SetInt ("SoundOn", 0);
		GameMaster.hasEnoughStars = false;
		SDK.Instance.started = false;
		AudioManager audio = Audio ();
		Add<LoadingSceneScript> ("LoadingScene");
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

		Engine.Clear ();
		audio = Audio ();
		Add<LoadingSceneScript> ("LoadingScene");
		Frames (5);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.True (audio.musicAudioSource.isPlaying);
	}
}

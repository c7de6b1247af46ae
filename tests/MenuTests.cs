/*
 * Tests the main menu as SceneTest.Menu builds it. The tests cover the sound and tilt toggles and
 * their saved keys and events, and when the new-character window shows. They cover the reset that
 * keeps stars, the store, leaderboard and social links, each scene button, and how ChangeScene
 * picks the level to resume.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MenuStartsWithSettingsOffAndTheTogglesSaveAndSwap ()
	{
		// LevelsComplete 10 with no unlock flags saved makes the window show.
		JCloudData.SetInt ("LevelsComplete", 10);
		JCloudData.SetInt ("SoundOn", 1);
		GameMaster.camCanRotate = true;
		MainMenu menu = Menu ();
		AudioSource music = GameMaster.audioShare.musicAudioSource;
		// Menu hides this window before the first frame, so being active here means the menu's
		// first frame turned it on.
		Assert.True (menu.newCharWindow.activeSelf);
		Assert.False (menu.settingsCanvas.enabled);
		Assert.True (menu.musicOnImage.enabled);
		Assert.True (menu.acceleratorOffImage.enabled);

		menu.SettingsPressed ();
		Assert.True (menu.settingsCanvas.enabled);
		// MuteAudio toggles: the first call mutes and saves 0, and the second unmutes.
		menu.MuteAudio ();
		Assert.True (music.mute);
		Assert.Equal (0, JCloudData.GetInt ("SoundOn"));
		Assert.True (menu.musicOffImage.enabled && menu.musicOffButton.enabled);
		Assert.False (menu.musicOnImage.enabled || menu.musicOnButton.enabled);
		menu.MuteAudio ();
		Assert.False (music.mute);
		Assert.True (menu.musicOnImage.enabled && menu.musicOnButton.enabled);

		menu.CamRotateToggle ();
		Assert.False (GameMaster.camCanRotate);
		Assert.Equal (0, JCloudData.GetInt ("CamRotateOn"));
		Assert.True (menu.acceleratorOffImage.enabled && menu.acceleratorOffButton.enabled);
		menu.CamRotateToggle ();
		Assert.True (GameMaster.camCanRotate);
		Assert.Equal (1, JCloudData.GetInt ("CamRotateOn"));
		Assert.True (menu.acceleratorOnImage.enabled && menu.acceleratorOnButton.enabled);
		// Each press logs one event in call order: the settings press logs "options", then one
		// event per toggle.
		Assert.Equal (new[] { "options", "soundOff", "soundOn", "tiltOff", "tiltOn" }, Events);
	}

	[Theory]
	[InlineData (9, "", false)]
	[InlineData (10, "hasUnlockedChar5", false)]
	[InlineData (25, "hasUnlockedChar5", true)]
	[InlineData (75, "hasUnlockedChar5 hasUnlockedChar2 hasUnlockedChar4", true)]
	public void NewCharacterWindowShowsPastEachThresholdWithThatCharacterLocked (int levelsComplete, string unlocked, bool shown)
	{
		JCloudData.SetInt ("LevelsComplete", levelsComplete);
		// RemoveEmptyEntries makes the empty row set no keys.
		foreach (string key in unlocked.Split (' ', StringSplitOptions.RemoveEmptyEntries))
			JCloudData.SetInt (key, 1);
		// At 9 nothing is due. At 10 the character due is already unlocked, so the window stays
		// hidden. At 25 and at 75 one character past its threshold is still locked, so it shows.
		Assert.Equal (shown, Menu ().newCharWindow.activeSelf);
	}

	[Fact]
	public void ResetGameKeepsTheStarsAndErasesTheRest ()
	{
		JCloudData.SetInt ("totalStarScore", 50);
		JCloudData.SetInt ("LevelsComplete", 7);
		MainMenu menu = Menu ();
		// Muting and turning tilt off beforehand shows that the reset turns both back on.
		GameMaster.audioShare.MuteMusic ();
		GameMaster.camCanRotate = false;

		menu.ResetGamePrompt ();
		Assert.True (menu.resetGameWindowObj.activeSelf);
		Assert.Contains ("PopUp", menu.resetWindowAnim.triggers);
		menu.ResetGame ();
		Assert.Equal (50, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (0, JCloudData.GetInt ("LevelsComplete"));
		Assert.Equal (1, JCloudData.GetInt ("SoundOn"));
		Assert.Equal (1, JCloudData.GetInt ("CamRotateOn"));
		Assert.True (GameMaster.camCanRotate);
		Assert.False (GameMaster.audioShare.musicAudioSource.mute);
		Assert.False (menu.resetGameWindowObj.activeSelf);
		Assert.True (menu.musicOnImage.enabled && menu.acceleratorOnImage.enabled);
		Assert.Equal ("gameReset", Events[^1]);
	}

	[Fact]
	public void MenuLinksOpenTheirPagesAndButtonsLoadTheirScenes ()
	{
		MainMenu menu = Menu ();
		// The device model decides which store link Rate opens. The OpenURL line is second to
		// last, so Rate records one more engine call after it.
		SystemInfo.deviceModel = "Amazon KFTT";
		menu.Rate ();
		Assert.StartsWith ("OpenURL amzn://apps/android?p=", Engine.seen[^2]);
		SystemInfo.deviceModel = "Pixel";
		menu.Rate ();
		Assert.StartsWith ("OpenURL market://details?id=", Engine.seen[^2]);
		Assert.Equal (1, JCloudData.GetInt ("HasClickedRate"));
		menu.LeaderBoard ();
		Assert.Contains ("Leaderboard YOUR_LEADERBOARD_ID", Engine.seen);
		menu.LikeOnFaceBook ();
		menu.TwitterFollow ();
		Assert.Contains ("OpenURL https://twitter.com/ExampleGame", Engine.seen);
		Assert.Equal (new[] { "sharedFB", "sharedTwitter" }, Events);
		menu.RestorePurchases ();
		Assert.Contains ("Restore purchases: nothing restored", Engine.seen);

		// Each button loads its scene by name, and the name is checked after every press.
		var buttons = new (Action press, string scene)[] { (menu.WatchIntro, "Opening"), (menu.GoToCharacter, "Character"),
			(menu.GoToMainMenu, "MainMenu"), (menu.GoToStore, "Store"), (menu.GoToCredits, "Credits"),
			(menu.GoTOLevelSelect, "LevelSelectMenu"), (menu.GoToSeasonSelect, "SeasonSelectMenu") };
		foreach (var button in buttons)
		{
			button.press ();
			Assert.Equal (button.scene, Application.loadedLevelName);
		}
		// The tutorial is scene index 3. ChangeScene(0) resumes the saved level 12 rather than
		// loading index 0.
		menu.GoToTutorial ();
		Assert.Equal (3, Application.loadedLevel);
		JCloudData.SetInt ("LastLevelLoaded", 12);
		menu.ChangeScene (0);
		Assert.Equal (12, Application.loadedLevel);

		menu.DeleteAudioManager ();
		Assert.Null (GameObject.Find ("AudioManagerObj"));
	}

	[Fact]
	public void ChangeSceneResumesTheLastLevelAndSceneThreeForTwoOrLess ()
	{
		MainMenu menu = Menu ();
		CharSwapScript swap = Fill (Add<CharSwapScript> ("Cookie"));
		Frames (1);
		// Both scripts' ChangeScene ignore the index passed. A saved 2 loads scene 3, while a
		// saved 4 resumes level 4.
		foreach (Action<int> changeScene in new Action<int>[] { menu.ChangeScene, swap.ChangeScene })
		{
			JCloudData.SetInt ("LastLevelLoaded", 2);
			changeScene (9);
			Assert.Equal (3, Application.loadedLevel);
			JCloudData.SetInt ("LastLevelLoaded", 4);
			changeScene (9);
			Assert.Equal (4, Application.loadedLevel);
		}
	}
}

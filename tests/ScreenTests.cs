/*
 * Tests the remaining screens: level select with its unlock prompt and scene buttons, and season
 * buttons that stay locked until bought or all are unlocked. It also tests the season-complete
 * screen, which pays a one-off bonus and counts the stars up, the rate-me screen that returns to
 * the current season's level select, and the credits.
 */
using DeltaDNA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
	/// <summary>
	/// The script looks up the Panel and the object tagged StarsNeededForNextLevel, so both exist
	/// before its first frame.
	/// </summary>
	static LevelSelectScript LevelSelect ()
	{
		Audio ();
		Obj ("Panel").AddComponent<RectTransform> ();
		Obj ("StarsNeeded", "StarsNeededForNextLevel").AddComponent<Text> ();
		LevelSelectScript select = Fill (Add<LevelSelectScript> ("LevelSelect"));
		Frames (1);
		return select;
	}

	[Fact]
	public void LevelSelectShowsStarsLoadsLevelsAndPromptsOnce ()
	{
		JCloudData.SetInt ("totalStarScore", 42);
		// With showPrompt saved as 1, the prompt appears even though hasEnoughStars is true, and
		// showPrompt is reset to 0 so it shows once.
		JCloudData.SetInt ("showPrompt", 1);
		GameMaster.hasEnoughStars = true;
		LevelSelectScript select = LevelSelect ();
		Assert.Equal ("42", select.starText.text);
		Assert.True (select.userMustUnlockPromptObj.activeSelf);
		Assert.Contains ("MustUnlockLevelPopUp", select.anim.triggers);
		Assert.Equal (0, JCloudData.GetInt ("showPrompt"));

		// Selecting a scene loads that index and logs missionStarted with the index as a string.
		select.SelectScene (5);
		Assert.Equal (5, Application.loadedLevel);
		Assert.Equal ("missionStarted", Events[^1]);
		Assert.Equal ("5", SDK.Instance.events[^1].parameters["missionName"]);
		select.GotoStore ();
		Assert.Equal ("Store", Application.loadedLevelName);
		select.GoToCharacter ();
		Assert.Equal ("Character", Application.loadedLevelName);
		select.GotoMenu ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		select.GoToLevelSelect ();
		Assert.Equal ("LevelSelectMenu", Application.loadedLevelName);
		select.GoToSeasonSelect ();
		Assert.Equal ("SeasonSelectMenu", Application.loadedLevelName);

		// The coroutine hides the stars-needed text at once. The prompt is still up at 9.5 s and
		// gone by 10.5 s.
		select.StartCoroutine ("PromtUserToUnlockTheLevel");
		Assert.False (select.starsNeededObj.activeSelf);
		Frames (95);
		Assert.True (select.userMustUnlockPromptObj.activeSelf);
		Frames (10);
		Assert.False (select.userMustUnlockPromptObj.activeSelf);
	}

	[Theory]
	[InlineData (false, true)]
	[InlineData (true, false)]
	public void LevelSelectPromptsWhenStarsAreShort (bool hasEnoughStars, bool shown)
	{
		GameMaster.hasEnoughStars = hasEnoughStars;
		// Without showPrompt, the prompt appears only when stars are short.
		Assert.Equal (shown, LevelSelect ().userMustUnlockPromptObj.activeSelf);
	}

	[Fact]
	public void PaidSeasonsStayLockedAndCoveredUntilBoughtOrAllUnlocked ()
	{
		SeasonButtonScript season1 = Fill (Add<SeasonButtonScript> ("Season1"));
		SeasonButtonScript season5 = Fill (Add<SeasonButtonScript> ("Season5"));
		SeasonButtonScript season6 = Fill (Add<SeasonButtonScript> ("Season6"));
		season5.season5 = true;
		season6.season6 = true;
		// Seasons 5 and 6 start locked and covered, and each later frame picks up a new purchase
		// or UnlockAll.
		Frames (1);
		Assert.True (season1.button.interactable);
		Assert.False (season1.transparentCoverButtonObj.activeSelf);
		Assert.False (season5.button.interactable || season6.button.interactable);
		Assert.True (season5.transparentCoverButtonObj.activeSelf && season6.transparentCoverButtonObj.activeSelf);

		JCloudData.SetInt ("hasPurchasedSeason5", 1);
		Frames (1);
		Assert.True (season5.button.interactable);
		Assert.False (season5.transparentCoverButtonObj.activeSelf);
		Assert.False (season6.button.interactable);
		JCloudData.SetInt ("UnlockAll", 1);
		Frames (1);
		Assert.True (season6.button.interactable);
		Assert.False (season6.transparentCoverButtonObj.activeSelf);
	}

	static SeasonCompleteScript SeasonComplete ()
	{
		Audio ();
		SeasonCompleteScript complete = Fill (Add<SeasonCompleteScript> ("SeasonComplete"));
		// Season 2's background starts hidden so the test shows the screen turns it on.
		complete.season2BG.SetActive (false);
		Frames (1);
		return complete;
	}

	[Fact]
	public void SeasonCompletePaysTheBonusShowsThePopupAndCountsUp ()
	{
		JCloudData.SetInt ("SeasonComplete", 2);
		// With season 2 done and season 3 unlocked, the bonus adds 1000 (250 becomes 1250) and
		// LastLevelLoaded becomes 33, the first level of season 3.
		JCloudData.SetInt ("hasUnlocked3", 1);
		JCloudData.SetInt ("totalStarScore", 250);
		SeasonCompleteScript complete = SeasonComplete ();
		Assert.Equal (1, JCloudData.GetInt ("JustCompletedS2"));
		Assert.Equal (33, JCloudData.GetInt ("LastLevelLoaded"));
		Assert.Equal (1250, JCloudData.GetInt ("totalStarScore"));
		Assert.True (GameMaster.audioShare.unlockAudioSource.isPlaying);
		Assert.True (complete.season2PopUp.activeSelf && complete.season2BG.activeSelf);
		Assert.False (complete.season1PopUp.activeSelf || complete.season3PopUp.activeSelf);
		Frames (5);
		// After 0.5 s the text is partway, between the old and new totals; by 11.5 s it reads the
		// full total.
		Assert.InRange (int.Parse (complete.starText.text), 251, 1249);
		Frames (110);
		Assert.Equal ("1250", complete.starText.text);

		complete.GoToSeasonSelect ();
		Assert.Equal ("SeasonSelectMenu", Application.loadedLevelName);
		complete.GoToCharSelect ();
		Assert.Equal ("Character", Application.loadedLevelName);
		complete.GoToAmazon ();
		Assert.Equal ("OpenURL http://ixbetec.example/shop/", Engine.seen[^1]);
	}

	[Fact]
	public void SeasonBonusIsPaidOnceAndTheNextSeasonLockPicksTheLastLevel ()
	{
		JCloudData.SetInt ("SeasonComplete", 2);
		JCloudData.SetInt ("totalStarScore", 250);
		SeasonComplete ();
		Engine.Clear ();
		// On the second visit the bonus is not paid again, the text shows the total at once, and
		// without hasUnlocked3 the saved level is 32, season 2's last.
		SeasonCompleteScript again = SeasonComplete ();
		Assert.Equal (1250, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (32, JCloudData.GetInt ("LastLevelLoaded"));
		Assert.False (again.bonusText2.activeSelf || again.particles.activeSelf);
		Assert.Equal ("1250", again.starText.text);
	}

	[Fact]
	public void LevelEndGoesBackToTheSeasonsLevelSelectOnceNoAwardIsShowing ()
	{
		Audio ();
		RateMeScript rate = Add<RateMeScript> ("RateMe");
		Frames (1);
		// The rate screen marks itself shown on its first frame.
		Assert.Equal (1, JCloudData.GetInt ("HasShownRate"));
		JCloudData.SetInt ("LastLevelLoaded", 20);
		// While victoryWait is set, no scene loads. Once it clears, the load goes ahead and a
		// paused timeScale of 0 is set back to 1.
		AchievementManager.victoryWait = true;
		rate.GoToLevelSelectMenu ();
		Assert.Equal ("", Application.loadedLevelName);
		AchievementManager.victoryWait = false;
		Time.timeScale = 0;
		rate.GoToLevelSelectMenu ();
		Assert.Equal ("LevelSelectMenu2", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);

		rate.Rate ();
		Assert.StartsWith ("OpenURL market://details?id=", Engine.seen[^2]);
		Assert.Equal (1, JCloudData.GetInt ("HasClickedRate"));
		rate.GoToMainMenu ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// Each season spans 15 levels, starting at 18 for season 2: season s covers 15(s−1)+3 to
	/// 15(s−1)+17. For example, 32 is season 2 and 33 season 3.
	/// </summary>
	[Theory]
	[InlineData (17, "1")]
	[InlineData (18, "2")]
	[InlineData (32, "2")]
	[InlineData (33, "3")]
	[InlineData (47, "3")]
	[InlineData (48, "4")]
	[InlineData (62, "4")]
	[InlineData (63, "5")]
	[InlineData (77, "5")]
	[InlineData (78, "6")]
	public void EachSeasonSpansItsFifteenLevels (int lastLevel, string menu)
	{
		Audio ();
		JCloudData.SetInt ("LastLevelLoaded", lastLevel);
		Add<RateMeScript> ("RateMe").GoToLevelSelectMenu ();
		Assert.Equal ("LevelSelectMenu" + menu, Application.loadedLevelName);
		// Exactly one LoadLevel call is recorded.
		Assert.Single (Engine.seen, line => line.StartsWith ("LoadLevel"));
	}

	[Fact]
	public void CreditsGoBackToTheMenuAndRateOpensTheStorePage ()
	{
		Audio ();
		CreditsScript credits = Add<CreditsScript> ("Credits");
		Frames (1);
		// Rate saves HasClickedRate, logs a Rate app event, plays the button sound and opens the
		// store page.
		credits.Rate ();
		Assert.Equal (1, JCloudData.GetInt ("HasClickedRate"));
		Assert.Equal (FBEventName.Rate, FB.AppEvents.logged[^1].name);
		Assert.True (GameMaster.audioShare.buttonAudioSource.isPlaying);
		Assert.StartsWith ("OpenURL market://details?id=", Engine.seen[^2]);
		credits.GoToMainMenu ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}

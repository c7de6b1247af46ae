/*
 * Tests the character-select buttons and the character-swap script against objects built by the
 * SceneTest helpers. The first test drives a locked character. With too few completed levels,
 * ChangeChars only shows the stars needed. At the threshold it saves the unlock, selects the
 * character, plays the unlock sound and logs an app event, and BlackItOut then draws the button as
 * unlocked. The second test checks that the saved selection turns on that character and its
 * effect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterTests : SceneTest
{
	[Fact]
	public void LockedCharacterShowsTheStarsNeededThenUnlocksAndIsSelected ()
	{
		Audio ();
		CharButtonScript button = Fill (Add<CharButtonScript> ("BoogerButton"));
		// Character numbers are zero-based against the saved keys: number 1 maps to
		// hasUnlockedChar2, and number 5 to hasUnlockedChar6 below.
		button.thisCharNumber = 1;
		button.starsNeededForThis = 25;
		button.myName = "Booger";
		// Fill gives starsNeededObj only a bare object, so a Text is added to it before the first
		// frame.
		button.starsNeededObj.AddComponent<Text> ();
		// The prompt starts hidden, so the assertion after ChangeChars shows that ChangeChars
		// turns it on.
		button.userMustUnlockPromptObj.SetActive (false);
		// 24 is one below starsNeededForThis, which is the locked case.
		JCloudData.SetInt ("LevelsComplete", 24);
		Frames (1);

		button.ChangeChars ();
		Assert.Equal ("25", button.starsNeededForNextLevel.text);
		Assert.True (button.userMustUnlockPromptObj.activeSelf);
		Assert.Equal (0, JCloudData.GetInt ("hasUnlockedChar2"));

		// Exactly 25 is enough to unlock, so the comparison counts equal as reached.
		JCloudData.SetInt ("LevelsComplete", 25);
		button.ChangeChars ();
		Assert.Equal (1, JCloudData.GetInt ("hasUnlockedChar2"));
		Assert.Equal (1, JCloudData.GetInt ("CharSelected"));
		Assert.True (GameMaster.audioShare.unlockAudioSource.isPlaying);
		// [^1] reads the most recent logged app event; its description is built from myName.
		Assert.Equal ("Unlocked Booger", FB.AppEvents.logged[^1].parameters["fb_description"]);
		Assert.False (button.myButtonBack.gameObject.activeSelf);

		button.BlackItOut ();
		Frames (1);
		Assert.Equal (new Color (1, 1, 1, 1), button.buttonImg.color);
		Assert.False (button.buttonStarImg.gameObject.activeSelf);
		Assert.Equal ("25", button.starText.text);
		Assert.Equal ("Booger", button.nameText.text);

		// The second button is unlocked only through the saved flag, so it shows that BlackItOut
		// reads the saved data rather than anything ChangeChars did.
		CharButtonScript sixth = Fill (Add<CharButtonScript> ("SixthButton"));
		sixth.thisCharNumber = 5;
		JCloudData.SetInt ("hasUnlockedChar6", 1);
		sixth.BlackItOut ();
		Frames (1);
		Assert.Equal (new Color (1, 1, 1, 1), sixth.buttonImg.color);
		Assert.False (sixth.buttonStarImg.gameObject.activeSelf);
	}

	[Fact]
	public void SavedCharacterIsTurnedOnWithItsElectricityAndTheLimbsFollow ()
	{
		Audio ();
		// CharSelected 2 turns on char3, zero-based like the buttons.
		JCloudData.SetInt ("CharSelected", 2);
		GameObject kittyElectricity = Obj ("KittyElectricity");
		// The limbs exist before the swap script's first frame so it can find them; limbs[0] is
		// LFoot.
		Transform[] limbs = new[] { "LFoot", "RFoot", "LWrist", "RWrist" }.Select (name => Obj (name).transform).ToArray ();
		CharSwapScript swap = Fill (Add<CharSwapScript> ("Orbit"));
		swap.char3.SetActive (false);
		// The KittyFoot object is tagged LFoot; after one frame the LFoot limb sits at its
		// position.
		Obj ("KittyFoot", "LFoot").transform.position = new Vector3 (1, 2, 3);
		Frames (1);
		Assert.True (swap.char3.activeSelf);
		Assert.True (kittyElectricity.activeSelf);
		// The swap object is expected to switch itself off once it has set up.
		Assert.False (swap.gameObject.activeSelf);
		Assert.Equal (new Vector3 (1, 2, 3), limbs[0].position);

		swap.GotoMenu ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		swap.GotoSeasonSelect ();
		Assert.Equal ("SeasonSelectMenu", Application.loadedLevelName);
	}
}

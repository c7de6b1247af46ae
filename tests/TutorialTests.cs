/*
 * Drives the tutorial level frame by frame. Each test checks that the step popups appear in order,
 * pause the game and hide the pause button. Dismissing a popup arms the next trigger. A second
 * test checks that a popup limit stops the first popup from showing on later loads until the menu
 * resets the count.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TutorialTests : SceneTest
{
	// The tutorial level's script with every popup and trigger off, as the scene holds them.
	static NewTutorialScript Tutorial ()
	{
		Engine.Clear ();
		Application.LoadLevel (3);
		Audio ();
		NewTutorialScript tutorial = Fill (Add<NewTutorialScript> ("Tutorial"));
		tutorial.blinkingArrow1 = null;
		foreach (FieldInfo f in typeof (NewTutorialScript).GetFields ().Where (f => f.Name.StartsWith ("tut") && f.FieldType == typeof (GameObject)))
			((GameObject)f.GetValue (tutorial)).SetActive (false);
		return tutorial;
	}

	/// <summary>
	/// Reads a public GameObject field by name, so the loops can reach the tutButtonN and
	/// tutTriggerN fields by step number.
	/// </summary>
	static GameObject Field (NewTutorialScript tutorial, string name)
	{
		return (GameObject)typeof (NewTutorialScript).GetField (name).GetValue (tutorial);
	}

	[Fact]
	public void EachStepShowsItsOwnPopupPausedUntilItsDismissArmsTheNext ()
	{
		NewTutorialScript tutorial = Tutorial ();
		Collider2D player = Obj ("Cookie", "player").AddComponent<Collider2D> ();
		// The first popup appears on frame 20 or 21 after loading.
		Frames (19);
		Assert.False (tutorial.tutButton1.activeSelf);
		Frames (2);
		Assert.True (tutorial.tutButton1.activeSelf);
		Assert.True (GameMaster.audioShare.popUpAudioSource.isPlaying);
		Assert.False (tutorial.pauseButton.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Frames (2);
		Assert.True (GameMaster.audioShare.popUpAudioSource.isPlaying);
		tutorial.DismissTutorialStep1 ();
		Assert.True (tutorial.tutTrigger2.activeSelf);
		Input.held.Add (KeyCode.Mouse0);
		Frames (2);

		// Steps 2 to 10 repeat one cycle. A trigger entry shows popup N and pauses the game, and
		// the dough group is visible from step 6 onward. Dismissing the popup hides it, restores
		// the pause button and arms trigger N+1, except after step 10.
		for (int step = 2; step <= 10; step++)
		{
			Assert.Equal (1, Time.timeScale);
			tutorial.gameObject.SendMessage ("OnTriggerEnter2D", player);
			GameObject popUp = Field (tutorial, "tutButton" + step);
			Assert.True (popUp.activeSelf);
			Assert.Equal (0, Time.timeScale);
			Assert.Equal (step >= 6, tutorial.doughGroup.activeSelf);
			typeof (NewTutorialScript).GetMethod ("DismissTutorialStep" + step).Invoke (tutorial, null);
			Assert.False (popUp.activeSelf);
			Assert.True (tutorial.pauseButton.activeSelf);
			Assert.True (step == 10 || Field (tutorial, "tutTrigger" + (step + 1)).activeSelf);
		}
		// The step counter ends one past the last popup.
		Assert.Equal (11, NewTutorialScript.tutorialStep);
	}

	[Fact]
	public void PopupLimitShowsThePopupsOnThatManyLoadsUntilTheMenuResetsTheCount ()
	{
		// With a limit of 1, the first load shows the popup and the second does not. Menu() before
		// the third load resets the count, so the popup shows again.
		for (int load = 1; load <= 3; load++)
		{
			if (load == 3)
				Menu ();
			NewTutorialScript tutorial = Tutorial ();
			tutorial.limitPopups = true;
			tutorial.popupLimit = 1;
			Frames (21);
			Assert.Equal (load != 2, tutorial.tutButton1.activeSelf);
		}
	}
}

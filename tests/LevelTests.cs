/*
 * Plays level 9 as SceneTest.Level builds it, through the simulated frame loop. Holding the mouse
 * spins the hub once the camera has lerped in. A monster collider slows the spin, a coin adds
 * dough, and the gem wins and saves stars. Other tests check that later star checks don't count
 * the level twice, that a counter stops at its target, and what happens when a monster touches the
 * cookie. In that case there is a single death, the try-again screen appears, and the Engage
 * popup's actions either skip the level or add stars.
 */
using System.Linq;
using DeltaDNA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void PlayingALevelRollsTheHubCollectsCoinsAndWinsWithTheGem ()
	{
		// With this screen the aspect script is expected to shrink the camera viewport to a
		// centred band 0.8 high starting at 0.1, leaving 0.1 above and below.
		Screen.width = 1080;
		Screen.height = 2400;
		GameMaster gameMaster = Level ();
		Rigidbody2D hub = gameMaster.playerHub.rigidbody2D;
		Camera camera = GameObject.Find ("Main Camera").AddComponent<Camera> ();
		GameObject.Find ("Main Camera").AddComponent<ControllingCameraAspectScript> ();
		gameMaster.playerHub.AddComponent<MonsterColliderScript> ();
		RingSpinScript ring = Add<RingSpinScript> ("Ring");
		Renderer ringRenderer = ring.gameObject.AddComponent<Renderer> ();
		ring.ringSpinSpeed = 10;
		ring.smooth = 20;
		Obj ("MonsterGeo", "EnemyGeo").AddComponent<Animation> ();
		EnemyScript enemy = Add<EnemyScript> ("Enemy");
		enemy.walkSpeed = 1;
		enemy.gameObject.AddComponent<Rigidbody2D> ();
		GameObject coin = Obj ("Dough");
		coin.AddComponent<Collider2D> ();
		coin.AddComponent<Animator> ();
		Fill (coin.AddComponent<DoughScript> ());
		GameObject gem = GameObject.Find ("Gem");
		CanvasHelpOff help = Fill (Add<CanvasHelpOff> ("Help"));
		HelperCanvasOff helper = Fill (Add<HelperCanvasOff> ("Helper"));
		Add<Iron05Audio> ("Iron05");
		// Touching creates an object named CookieCollider tagged "Cookie"; it stands for the
		// player entering each trigger.
		Collider2D cookie = Touching ("Cookie");

		// The mouse button counts as held down for every frame until Input.held is cleared.
		Input.held.Add (KeyCode.Mouse0);
		// At 0.3 s neither the audio lerp nor the spin has started; by 0.8 s both have.
		Frames (3);
		Assert.False (AudioManager.hasLerped);
		Assert.Equal (0, hub.angularVelocity);
		Frames (5);
		Assert.True (AudioManager.hasLerped);
		Assert.Equal (new Vector3 (0, 0, -10), camera.transform.position);
		Assert.Equal (0.8f, camera.rect.height, 3);
		Assert.Equal (0.1f, camera.rect.y, 3);
		Assert.True (hub.angularVelocity > 0);
		Assert.True (enemy.rigidbody2D.angularVelocity > 0);
		Assert.NotEqual (Quaternion.identity, ring.transform.rotation);
		Assert.True (ringRenderer.material.GetColor ("_TintColor").a > 0.5f);

		float spin = hub.angularVelocity;
		// Touching MonsterColliderLEFT takes exactly 75 off the hub's current angular velocity.
		gameMaster.playerHub.SendMessage ("OnTriggerEnter2D", Touching ("MonsterColliderLEFT"));
		Assert.Equal (spin - 75, hub.angularVelocity);

		// One coin adds 10 both to the saved total and to the level's count, and the coin object
		// is gone within 0.4 s.
		coin.SendMessage ("OnTriggerEnter2D", cookie);
		Assert.Equal (10, JCloudData.GetInt ("totalDoughScore"));
		Assert.Equal (10, gameMaster.doughFromCurrentLevel);
		Frames (4);
		Assert.Null (GameObject.Find ("Dough"));

		// The win saves the star keys under the loaded level, 9, and marks one level complete.
		gem.SendMessage ("OnTriggerEnter2D", cookie);
		Frames (1);
		Assert.True (GameMaster.hasWon);
		Assert.Equal (100, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (3, JCloudData.GetInt ("level9totalStarScore"));
		Assert.Equal (1, JCloudData.GetInt ("LevelsComplete"));
		Assert.Equal (9, JCloudData.GetInt ("LastLevelLoaded"));
		Assert.Equal ("100", gameMaster.inGameStarScoreText.text);
		Assert.False (help.CanvasHelper.activeSelf || helper.HelperCanvas.activeSelf);
		// After the win and the release of the mouse, the spin stays unchanged for 1.5 s, so
		// winning stops input from changing it.
		Input.held.Clear ();
		spin = hub.angularVelocity;
		Frames (15);
		Assert.Equal (spin, hub.angularVelocity);
		Assert.Equal (1, gameMaster.victoryDoughCounter.counter);
		Assert.False (GameObject.Find ("AudioManagerObj").GetComponent<Animator> ().enabled);
	}

	[Fact]
	public void WonStarsAreNotCountedAgainByADeathCheckOrAPaidSkip ()
	{
		GameMaster gameMaster = Level ();
		PurchaseSkippedLevelScript skip = Fill (Add<PurchaseSkippedLevelScript> ("SkipLevel"));
		// With a 0.5 s limit passed during the 1.5 s of frames, the win pays 40 instead of 100 and
		// leaves timeWait unset.
		gameMaster.setTimeToCompleteLevel = 0.5f;
		GameMaster.doughCounterIndex = 1;
		Frames (15);
		GameObject.Find ("Gem").SendMessage ("OnTriggerEnter2D", Touching ("Cookie"));
		Frames (1);
		Assert.Equal (40, JCloudData.GetInt ("totalStarScore"));
		Assert.True (AchievementManager.victoryWait && AchievementManager.doughWait && !AchievementManager.timeWait);
		// Both later checks raise the total to 100 but leave LevelsComplete at 1, so the level is
		// counted only once.
		gameMaster.CheckForPlayersStars ();
		skip.SettingLevelStars ();
		Assert.Equal (100, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (1, JCloudData.GetInt ("LevelsComplete"));
		// Within 1.1 s more the victory and dough waits are cleared.
		Frames (11);
		Assert.False (AchievementManager.victoryWait || AchievementManager.doughWait);
	}

	[Fact]
	public void VictoryCounterStopsAtItsTarget ()
	{
		CounterScript counter = Add<CounterScript> ("Counter");
		counter.scoreTarget = 3;
		// The coroutine is started by name; on none of the ten frames does the counter pass
		// scoreTarget, and it ends exactly on 3.
		counter.StartCoroutine ("Counter");
		for (int i = 0; i < 10; i++)
		{
			Frames (1);
			Assert.True (counter.counter <= 3);
		}
		Assert.Equal (3, counter.counter);
	}

	// The monster with the death effects and the try-again screen that DeathScript looks up.
	static DeathScript Monster ()
	{
		foreach (string name in new[] { "PauseButton", "UnPauseButton", "ReplayPause" })
		{
			// Only PauseButton carries the "pause" tag, which the death test finds with
			// FindWithTag.
			GameObject button = Obj (name, name == "PauseButton" ? "pause" : "Untagged");
			button.AddComponent<Button> ();
			button.AddComponent<Image> ();
		}
		Obj ("LevelClearedBack");
		GameObject back = Obj ("TryAgainBack", "TryAgainBack", Obj ("Game"));
		back.AddComponent<Animator> ();
		GameObject canvas = Obj ("TryAgainCanvas", "Untagged", back);
		canvas.AddComponent<Canvas> ();
		Obj ("TotalDoughText", "Untagged", canvas).AddComponent<Text> ();
		// Exactly one of these four texts is expected to still be found after a death.
		for (int i = 1; i <= 4; i++)
			Obj ("EncourageText0" + i, "Untagged", canvas);
		Obj ("TryAgainBackground", "TryAgainBackground").AddComponent<Image> ();
		Obj ("MonsterElectricTransform", "MonsterElectricTransform");
		Obj ("Electricity", "Electricity");
		GameObject monster = Obj ("Monster");
		monster.AddComponent<Animation> ();
		GameObject body = Obj ("Body", "Untagged", monster);
		Obj ("Head", "Untagged", body);
		Obj ("Arm", "Untagged", body);
		// The hand's position, (2, 1, 0), is where the electricity transform is expected to move
		// on death.
		Obj ("Hand", "Untagged", Obj ("Shoulder", "Untagged", body)).transform.position = new Vector3 (2, 1, 0);
		return Fill (monster.AddComponent<DeathScript> ());
	}

	[Fact]
	public void MonsterTouchingTheCookieKillsItOnceAndShowsTheTryAgainScreen ()
	{
		GameMaster gameMaster = Level ();
		CameraLerpScript lerp = GameObject.Find ("Main Camera").GetComponent<CameraLerpScript> ();
		DeathScript death = Monster ();
		// A "missionFailed" image message gives the SDK a popup to prepare for that event.
		SDK.Instance.imageMessages.Add ("missionFailed");
		JCloudData.SetInt ("totalDoughScore", 70);
		Collider2D cookie = Touching ("Cookie");
		Frames (8);

		// Sending the trigger twice checks that a second contact neither logs again nor prepares a
		// second popup.
		death.gameObject.SendMessage ("OnTriggerEnter2D", cookie);
		death.gameObject.SendMessage ("OnTriggerEnter2D", cookie);
		Assert.True (GameMaster.isDead);
		Assert.False (gameMaster.canRoll);
		Assert.True (GameMaster.audioShare.deathAudioSource.isPlaying);
		Assert.Equal (new Vector3 (2, 1, 0), GameObject.Find ("MonsterElectricTransform").transform.position);
		Assert.NotNull (GameObject.Find ("Electricity"));
		Assert.Single (Events, "missionFailed");
		Assert.True (Assert.Single (SDK.Instance.prepared).showing);
		Assert.Equal ("70", gameMaster.userTotalDoughCounterText_tryAgain.text);
		// "30" is the setTimeToCompleteLevel set by Level.
		Assert.Equal ("30", gameMaster.timeToCompleteLevelTextField_TryAgain.text);
		Frames (2);
		Assert.Equal ("MonsterWin", death.enemyAnim.playing);
		Assert.Equal ("CookieDeath", gameMaster.cookieAnimation.playing);

		Frames (30);
		Assert.True (GameObject.Find ("TryAgainCanvas").GetComponent<Canvas> ().enabled);
		Assert.True (GameObject.FindWithTag ("TryAgainBackground").GetComponent<Image> ().enabled);
		Assert.Contains ("TryAgainPopUp", GameObject.Find ("TryAgainBack").GetComponent<Animator> ().triggers);
		Assert.Single (Enumerable.Range (1, 4), i => GameObject.Find ("EncourageText0" + i) != null);
		Assert.True (gameMaster.cameraBlur.enabled);
		Assert.False (GameObject.FindWithTag ("pause").GetComponent<Button> ().enabled);
		Assert.False (GameObject.Find ("ReplayPause").GetComponent<Button> ().enabled);
		Assert.True (CameraLerpScript.hasLerpedBack);
		Assert.Equal (new Vector3 (0, 0, -5), lerp.transform.position);

		// The "skip level" action saves 3 stars and loads level 10, the one after 9.
		SDK.Instance.prepared[0].Tap ("action", "skip level");
		Assert.Equal (3, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (10, Application.loadedLevel);
	}

	[Fact]
	public void EngagePopupActionWithANumberAddsThatManyStars ()
	{
		Level ();
		Monster ();
		SDK.Instance.imageMessages.Add ("missionFailed");
		Frames (8);
		GameObject.Find ("Monster").SendMessage ("OnTriggerEnter2D", Touching ("Cookie"));
		// A numeric action adds that many stars, stays on level 9 and vibrates.
		SDK.Instance.prepared[^1].Tap ("action", "25");
		Assert.Equal (25, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (9, Application.loadedLevel);
		Assert.Contains ("Vibrate", Engine.seen);
	}
}

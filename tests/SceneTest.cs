using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DeltaDNA;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from an empty scene and empty saved data, and builds only the objects that
// its job looks up, as the scene would hold them.
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Clear ();
		Engine.scenes = new[] { "Loading", "Opening", "MainMenu" };
		PlayerPrefs.DeleteAll ();
		SDK.Instance.events.Clear ();
		SDK.Instance.imageMessages.Clear ();
		SDK.Instance.prepared.Clear ();
		FB.AppEvents.logged.Clear ();
		AndroidInAppPurchaseManager.instance.payForPurchases = false;
	}

	protected static GameObject Obj (string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	protected static T Add<T> (string name, string tag = "Untagged") where T : Component, new()
	{
		return Obj (name, tag).AddComponent<T> ();
	}

	// "AudioManagerObj" with its AudioManager and every source set, as the loading scene holds it.
	protected static AudioManager Audio ()
	{
		GameObject go = Obj ("AudioManagerObj", "AudioManagerObj");
		AudioManager audio = go.AddComponent<AudioManager> ();
		foreach (FieldInfo f in typeof (AudioManager).GetFields ().Where (f => f.FieldType == typeof (AudioSource)))
			f.SetValue (audio, go.AddComponent<AudioSource> ());
		return audio;
	}

	// Sets each empty object and engine-component field of a script to an object of its own,
	// as the Inspector would have them.
	protected static T Fill<T> (T script)
	{
		foreach (FieldInfo f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.GetValue (script) == null))
		{
			if (f.FieldType == typeof (GameObject))
				f.SetValue (script, Obj (f.Name));
			else if (typeof (Component).IsAssignableFrom (f.FieldType) && !typeof (MonoBehaviour).IsAssignableFrom (f.FieldType))
				f.SetValue (script, typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (Obj (f.Name), null));
		}
		return script;
	}

	// The main menu as its scene holds it, after its first frame.
	protected static MainMenu Menu ()
	{
		Audio ();
		GameObject settings = Obj ("SettingsBackground", "Settings");
		Obj ("SettingsCanvas", "Untagged", settings).AddComponent<Canvas> ();
		MainMenu menu = Fill (Add<MainMenu> ("MainMenu"));
		menu.newCharWindow.SetActive (false);
		Frames (1);
		return menu;
	}

	// A level's objects as its scene holds them: the hub with its scripts, the cookie, the gem, the
	// camera.
	protected static GameMaster Level ()
	{
		Application.LoadLevel (9);
		Audio ().gameObject.AddComponent<Animator> ();
		Obj ("Cookie", "player").AddComponent<Animation> ();
		Obj ("Gem").AddComponent<VictoryScript> ();
		GameObject hub = Obj ("PlayerHub");
		hub.AddComponent<Rigidbody2D> ();
		GameMaster gameMaster = Fill (hub.AddComponent<GameMaster> ());
		hub.AddComponent<AchievementManager> ();
		gameMaster.playerHub = hub;
		gameMaster.spinSpeed = 5;
		gameMaster.doughInLevel = 1;
		gameMaster.setTimeToCompleteLevel = 30;
		gameMaster.victoryDoughCounter = Add<CounterScript> ("VictoryDoughCounter");
		gameMaster.cameraBlur.enabled = false;
		CameraLerpScript lerp = Add<CameraLerpScript> ("Main Camera");
		lerp.transform.position = new Vector3 (0, 0, -10);
		lerp.cameraZoomAmount = 5;
		lerp.speed = 10;
		return gameMaster;
	}

	protected static Collider2D Touching (string tag)
	{
		return Obj (tag + "Collider", tag).AddComponent<Collider2D> ();
	}

	protected static void Frames (int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame (seconds);
	}

	protected static List<string> Events
	{
		get { return SDK.Instance.events.Select (e => e.name).ToList (); }
	}
}

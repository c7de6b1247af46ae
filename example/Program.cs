// The start: does the engine's part for the game's first scene, the loading scene. It builds
// the scene's objects, runs frames until the scene loads another, and prints which.
using System;
using UnityEngine;

Engine.scenes = new[] { "Loading", "Opening", "MainMenu" };
Application.LoadLevel (0);

GameObject audioManagerObj = new GameObject ("AudioManagerObj");
audioManagerObj.tag = "AudioManagerObj";
audioManagerObj.AddComponent<AudioManager> ().musicAudioSource = audioManagerObj.AddComponent<AudioSource> ();
new GameObject ("LoadingScene").AddComponent<LoadingSceneScript> ();

for (int frame = 0; frame < 100 && Application.loadedLevel == 0; frame++)
	Engine.Frame (1 / 30f);

Console.WriteLine ("Loaded scene: " + Application.loadedLevelName);

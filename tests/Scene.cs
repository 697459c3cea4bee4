using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts clean and drives the start's own scenes with frames and clicks.</summary>
public abstract class Scene {
	protected StringWriter log = new StringWriter ();

	protected Scene () {
		Console.SetOut (log);
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		inappurchase.index = 0;
		gameplay.Isdead = gameplay.playerdead = false;
		eat.press = eatgameplay.end = Pick.PickAnimal = show_eatbtn.showeatbtn = water.drinkWater = false;
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Application.quit = false;
		Program.Register ();
	}

	protected static void Frames (int count = 1) {
		for (int f = 0; f < count; f++) Engine.Frame ();
	}

	protected static void Load (int scene) {
		SceneManager.LoadScene (scene);
		Frames ();
	}

	protected static void Click (string method) { Assert.Equal ("", Program.Click (method)); }

	protected static GameObject Go (string name) { return GameObject.scene.First (g => g.name == name); }

	protected static T Find<T> () where T : UnityEngine.Object { return (T) UnityEngine.Object.FindObjectOfType (typeof (T)); }

	protected static bool Up (string name) { return Go (name).activeSelf; }
}

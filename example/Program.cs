// The start: Unity can't run here, so this plays the engine's and the player's part. It lays out the
// game's four scenes for the engine stand-in and turns typed lines into button clicks and waits.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	/// <summary>
	/// Scene names by build index: Register pairs names[k] with builders[k], and Status prints
	/// names[Application.loadedLevel], so the order must match Menu, Shop, Loading, Level.
	/// </summary>
	static string[] names = { "menu", "inap", "loading", "level" };
	/// <summary>
	/// Holds the panels and buttons made through Ui and Btn in the current scene. Begin clears it
	/// on each build, and Status lists only the entries that are still active and not destroyed.
	/// </summary>
	static List<GameObject> ui = new List<GameObject> ();
	/// <summary>
	/// These five references point into the Level scene and are replaced each time Level builds.
	/// Status reads them only while loadedLevel is 3.
	/// </summary>
	public static GameObject player;
	public static Transform eyes;
	static Animation eater;
	static idleinocent companion;
	static sounds roar;

	/// <summary>
	/// LoadScene(0) only marks the menu as pending, so the first Engine.Frame is what builds it
	/// before the first status line.
	/// </summary>
	public static void Main () {
		Register ();
		SceneManager.LoadScene (0);
		Engine.Frame ();
		Console.WriteLine (Status ());
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			int frames = 1, value;
			try {
				switch (words[0]) {
				// Seconds become frames at 60 per second, so "wait 1.5" runs 90 frames. A missing
				// argument throws, which is caught below, and frames stays 1.
				case "wait": frames = (int) (float.Parse (words[1]) * 60); break;
				case "kill": gameplay.Isdead = true; break;
				case "die": gameplay.playerdead = true; break;
				// Only x is set, and y and z go back to 0. This matches the Level layout, where
				// every object stands on the x axis.
				case "move": player.transform.position = new Vector3 (float.Parse (words[1]), 0, 0); break;
				case "pref":
					// A value that parses as an int is stored as an int, as in "pref Level 3". Any
					// other value is stored as a string, as in "pref SceneSelection M2".
					if (int.TryParse (words[2], out value)) PlayerPrefs.SetInt (words[1], value);
					else PlayerPrefs.SetString (words[1], words[2]);
					break;
				// Any other word is taken as the name of a method to click.
				default: Console.Write (Click (words[0])); break;
				}
			} catch (Exception e) {
				// Click calls through reflection, which wraps a script's exception in an outer
				// one, so the inner exception is shown when there is one.
				Console.WriteLine ("error: " + (e.InnerException ?? e).GetType ().Name + ": " + (e.InnerException ?? e).Message);
			}
			// At least one frame runs after every command, so a scene load asked for by a click
			// takes effect before the status line.
			for (int f = 0; f < frames; f++) Engine.Frame ();
			Console.WriteLine (Status ());
		}
	}

	public static void Register () {
		// Array order gives each builder its build index 0 to 3, and this must agree with names.
		Action[] builders = { Menu, Shop, Loading, Level };
		for (int k = 0; k < builders.Length; k++) Engine.Register (k, names[k], builders[k]);
	}

	/// <summary>Clicks the button wired to a public method of a script in the scene; returns what
	/// the player is told when there is none, or it is not up.</summary>
	public static string Click (string method) {
		// Takes the first object that has a Button and the method's name. When there is none, the
		// method is still looked for on the scripts below.
		var button = GameObject.scene.FirstOrDefault (g => g.name == method && g.GetComponent<Button> ());
		if (button != null && (!button.activeSelf || !button.GetComponent<Button> ().enabled)) return "the button " + method + " is not up\n";
		// Takes the first active object's enabled script that declares this public instance
		// method. DeclaredOnly skips inherited members, and with several matches the order of the
		// scene list decides.
		foreach (var script in GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.GetComponents<MonoBehaviour> ())) {
			var m = script.GetType ().GetMethod (method, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
			if (m == null || !script.enabled) continue;
			// A method with one parameter gets the eyes transform, and any other gets no
			// arguments.
			m.Invoke (script, m.GetParameters ().Length == 1 ? new object[] { eyes } : null);
			return "";
		}
		return "there is no button " + method + " here\n";
	}

	/// <summary>One line of what the player sees.</summary>
	public static string Status () {
		// A disabled button is marked "(off)". The g check drops panels destroyed by a scene load.
		var up = ui.Where (g => g && g.activeSelf).Select (g => g.GetComponent<Button> () && !g.GetComponent<Button> ().enabled ? g.name + "(off)" : g.name);
		var texts = GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.GetComponents<Text> ()).Select (t => t.name + "=" + t.text);
		var s = "[" + names[Application.loadedLevel] + "] up: " + string.Join (" ", up) + " | " + string.Join (" ", texts)
			+ " | score " + PlayerPrefs.GetInt ("Totalscore") + " level " + PlayerPrefs.GetInt ("Level");
		// Scene 3 is Level, the only scene where player, eater, companion and roar are set.
		if (Application.loadedLevel == 3) {
			var status = player.GetComponent<StatusC> ();
			s += " | health " + status.health + " mana " + status.mana + " anim " + eater.playing
				+ " | skin " + player.GetComponent<Renderer> ().material.mainTexture.name + " eyes " + eyes.GetComponent<Renderer> ().material.name
				+ " | companion " + companion.GetComponent<Animation> ().playing + " AI " + (companion.enemy.GetComponent<AIsetC> ().enabled ? "on" : "off")
				+ " roar " + (companion.GetComponent<AudioSource> ().isPlaying || roar.GetComponent<AudioSource> ().isPlaying ? "on" : "off");
		}
		return s + " | time " + Time.timeScale + " volume " + AudioListener.volume;
	}

	/// <summary>
	/// The new GameObject joins the scene in its constructor, so the component is live from the
	/// next frame.
	/// </summary>
	static T Add<T> (string name, string tag = "Untagged") where T : Component, new() {
		return new GameObject (name) { tag = tag }.AddComponent<T> ();
	}

	/// <summary>
	/// Records the panel in ui so that Status reports it. A panel built with shown false starts
	/// inactive.
	/// </summary>
	static GameObject Ui (string name, bool shown = true) {
		var panel = new GameObject (name);
		panel.SetActive (shown);
		ui.Add (panel);
		return panel;
	}

	static Button Btn (string method, bool shown = true) { return Ui (method, shown).AddComponent<Button> (); }

	// Every scene has its ads object, where the scripts look it up.
	static void Begin () {
		// The previous scene's objects were destroyed by the load, so their entries are dropped
		// here.
		ui.Clear ();
		Add<ads> ("ads");
	}

	static void Menu () {
		Begin ();
		var menu = Add<guimenu> ("menu");
		menu.Mainmenu = Ui ("Mainmenu");
		menu.quitMenu = Ui ("quitMenu");
		menu.rateUs = Ui ("rateUs");
		menu.play = Btn ("PlayGame");
		menu.more = Btn ("moreApps");
		menu.rate = Btn ("rateWindow");
		menu.exit = Btn ("ExitGame");
		menu.volumeBtn = Btn ("triggerAudio");
		menu.volumeBtn.gameObject.AddComponent<Image> ();
	}

	static void Shop () {
		Begin ();
		var shop = Add<inappurchase> ("shop");
		// Three model panels start hidden and are paired by index with playerprices.
		shop.player = new[] { "model0", "model1", "model2" }.Select (n => Ui (n, false)).ToArray ();
		shop.playerprices = new[] { "0", "500", "1500" };
		shop.buyy = Btn ("buy").gameObject;
		shop.play = Btn ("playscene").gameObject;
		shop.buyPanel = Ui ("buyPanel", false);
		shop.watchVideo = Ui ("watchVideo", false);
		shop.other = new[] { Btn ("next").gameObject, Btn ("Bck").gameObject };
		shop.scoretxt = Add<Text> ("score");
		shop.price = Add<Text> ("price");
	}

	static void Loading () {
		Begin ();
		Add<loading> ("loading");
	}

	// The player stands at x = 0, the carcass at 3, the companion at 10, food at -12, water at -24.
	static void Level () {
		Begin ();
		var level = Add<gameplay> ("level");
		// Builds 22 enemies tagged "attack", all active at build, numbered 0 to 21 as the level
		// tests expect.
		level.Enemy = Enumerable.Range (0, 22).Select (k => Add<AudioSource> ("enemy" + k, "attack").gameObject).ToArray ();
		level.lvlimg = Add<Image> ("progress");
		level.lvltxt = Add<Text> ("percent");
		level.totalScoreScene = Add<Text> ("score");
		level.Success = Ui ("Success");
		level.fail = Ui ("fail");
		level.pause = Ui ("pause");
		level.Map = Ui ("Map");
		level.cfpp = Ui ("cfpp");
		level.AllCanvases = Ui ("AllCanvases");
		level.SceneCam = Ui ("SceneCam");
		level.Leaves = Ui ("Leaves", false);
		level.HealthTimerCanvas = Ui ("HealthTimerCanvas");
		// The "Player" tag is what show_eatbtn and water search for.
		var status = Add<StatusC> ("player", "Player");
		status.health = 100;
		status.mana = 50;
		player = status.gameObject;
		player.AddComponent<HealthBarC> ();
		level.Snake = new[] { player.transform };
		level.SnakeForText = new[] { player.AddComponent<Renderer> () };
		level.texture = new[] { "skin0", "skin1", "skin2" }.Select (n => new Texture2D { name = n }).ToArray ();

		var eating = Add<eatgameplay> ("eater");
		eater = eating.gameObject.AddComponent<Animation> ();
		eating.eatbtn = Btn ("eating", false).gameObject;
		eating.eatbtn.AddComponent<eat> ();
		eating.pickbtn = Btn ("pick", false).gameObject;
		eating.pickbtn.AddComponent<Pick> ();
		// The carcass, tagged "ragdol", is 3 units from the player, inside the 5-unit reach, so
		// eating is possible from the start.
		Add<Rigidbody> ("carcass", "ragdol").transform.position = new Vector3 (3, 0, 0);
		// Food at -12 and water at -24 are more than 5 units from the player, from the carcass and
		// from each other, so at most one of them is ever within reach.
		Add<show_eatbtn> ("food").transform.position = new Vector3 (-12, 0, 0);
		Add<water> ("water").transform.position = new Vector3 (-24, 0, 0);

		companion = Add<idleinocent> ("companion");
		companion.transform.position = new Vector3 (10, 0, 0);
		companion.gameObject.AddComponent<Animation> ();
		companion.gameObject.AddComponent<AudioSource> ();
		companion.anim = new AnimationClip { name = "idle" };
		companion.attackSound1 = new AudioClip { name = "roar" };
		companion.enemy = new GameObject ("companionAI");
		companion.enemy.AddComponent<AIsetC> ();
		companion.enemy.AddComponent<PatrollingAiC> ();
		roar = Add<sounds> ("sounds");
		// The roar stands where the companion stands and shares its clip, so distance checks give
		// both the same result.
		roar.transform.position = companion.transform.position;
		roar.gameObject.AddComponent<AudioSource> ();
		roar.attackSound1 = companion.attackSound1;

		var dragon = Add<DragoEyes> ("dragon");
		dragon.EyesColors = new[] { "red", "green", "blue" }.Select (n => new Material { name = n }).ToArray ();
		eyes = Add<Renderer> ("eyes").transform;
		// The eyes start with the first colour, so each ChangeColor click steps from index 0.
		eyes.GetComponent<Renderer> ().material = dragon.EyesColors[0];
	}
}

/*
 * Drives the Level scene through the Scene base: Load builds a scene, Frames runs engine frames,
 * and Click, Up, Find and Go act on the scene as Program does. LevelTests sets Level and
 * StartLevel in PlayerPrefs and counts progress through gameplay's static flags. It checks enemy
 * spawning, the fill bar, the score and the timed success and fail panels. EatingTests moves the
 * player along the x axis between the carcass at 3, the companion at 10, the food at -12 and the
 * water at -24, and watches the buttons, health, mana, sounds and animations that follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Scene {
	void Play (int level) {
		// StartLevel 2 marks a run after the first one, so the stored Level is kept rather than
		// reset to 1.
		PlayerPrefs.SetInt ("StartLevel", 2);
		PlayerPrefs.SetInt ("Level", level);
		Load (3);
	}

	/// <summary>
	/// Each kill raises the static flag and then runs one frame, so gameplay handles one kill per
	/// frame.
	/// </summary>
	static void Kill (int count = 1) {
		for (int k = 0; k < count; k++) {
			gameplay.Isdead = true;
			Frames ();
		}
	}

	static GameObject[] Enemies { get { return Find<gameplay> ().Enemy; } }

	/// <summary>
	/// Lists the indices of the active enemies, separated by spaces, for example "13 14 15 16" on
	/// level 2.
	/// </summary>
	static string Raised {
		get {
			var enemies = Enemies;
			return string.Join (" ", Enumerable.Range (0, enemies.Length).Where (k => enemies[k].activeSelf));
		}
	}

	[Fact]
	public void FirstRunStartsLevelOne () {
		PlayerPrefs.SetInt ("Totalscore", 400);
		// Time starts stopped here so the assert shows that loading the level sets timeScale back
		// to 1.
		Time.timeScale = 0;
		Load (3);
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("Chartboost", log.ToString ());
		Assert.True (Up ("Map") && Up ("SceneCam") && !Up ("Success") && !Up ("fail") && !Up ("pause"));
		Assert.Equal ("400", Find<gameplay> ().totalScoreScene.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (2, PlayerPrefs.GetInt ("StartLevel"));
		Assert.False (Enemies[0].activeSelf);
	}

	[Fact]
	public void ALaterRunKeepsTheStoredLevel () {
		Play (5);
		Assert.Equal (5, PlayerPrefs.GetInt ("Level"));
	}

	[Theory]
	[InlineData (1, "2 3 4 5 8 9 21")]
	[InlineData (2, "13 14 15 16")]
	[InlineData (3, "0 1 6 7 10 11 12")]
	[InlineData (4, "15 16 17 18 19 20")]
	[InlineData (5, "6 7 10 11 12")]
	[InlineData (6, "10 11 12 13 14 15 16 17 18 19 20 21")]
	[InlineData (7, "5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21")]
	[InlineData (8, "0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21")]
	[InlineData (9, "0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21")]
	[InlineData (10, "0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21")]
	public void EachLevelRaisesItsEnemiesOnce (int level, string up) {
		Play (level);
		Assert.Equal (up, Raised);
		// After the first enemy is switched off, it stays off a frame later, which shows enemies
		// are raised once at load and not on every frame.
		var first = Enemies.First (e => e.activeSelf);
		first.SetActive (false);
		Frames ();
		Assert.False (first.activeSelf);
	}

	[Fact]
	public void PlayerWearsTheChosenTexture () {
		PlayerPrefs.SetInt ("setTexture", 1);
		Load (3);
		Assert.Equal ("skin1", Program.player.GetComponent<Renderer> ().material.mainTexture.name);
	}

	[Fact]
	public void AKillFillsTheLevelsShareAndScores () {
		Play (1);
		Kill ();
		// On level 1, one kill of the two needed fills 0.8 and adds 300 to the score.
		Assert.Equal (0.8f, Find<gameplay> ().lvlimg.fillAmount);
		Assert.Equal ("80%", Find<gameplay> ().lvltxt.text);
		Assert.Equal (300, PlayerPrefs.GetInt ("Totalscore"));
	}

	[Theory]
	[InlineData (1, 2)]
	[InlineData (3, 4)]
	[InlineData (10, 10)]
	public void TheFillStopsAtOneOnTheRightKill (int level, int kills) {
		Play (level);
		// The kills needed are 2 on level 1, 4 on level 3 and 10 on level 10. One kill fewer
		// leaves the bar below 1.
		Kill (kills - 1);
		Assert.True (Find<gameplay> ().lvlimg.fillAmount < 1);
		Kill ();
		Assert.Equal (1, Find<gameplay> ().lvlimg.fillAmount);
		Assert.Equal ("100%", Find<gameplay> ().lvltxt.text);
	}

	[Fact]
	public void SuccessComesThreeSecondsLaterWithItsBonusOnceThenTheNextLevel () {
		Play (1);
		Kill (2);
		// 170 frames at 1/60 s is about 2.83 s, under three seconds, and 180 frames reaches 3 s.
		// Two kills at 300 each give 600, so the success panel adds 300 to reach 900.
		Frames (170);
		Assert.False (Up ("Success"));
		Frames (10);
		Assert.True (Up ("Success") && !Up ("Map") && !Up ("cfpp") && !Up ("AllCanvases"));
		Assert.Equal (900, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (0, Time.timeScale);
		// With timeScale 0, these frames add no time, and the bonus is not given a second time.
		Frames (600);
		Assert.Equal (900, PlayerPrefs.GetInt ("Totalscore"));
		Click ("CompleteMission");
		Assert.Contains ("AdMob", log.ToString ());
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.False (Up ("Success"));
		Frames ();
		Assert.Equal ("13 14 15 16", Raised);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ThePlayersDeathShowsTheFailPanelTwoSecondsLater () {
		Play (1);
		gameplay.playerdead = true;
		// 115 frames is about 1.92 s and 125 is about 2.08 s, so the fail panel appears at about
		// two seconds.
		Frames (115);
		Assert.False (Up ("fail"));
		Frames (10);
		Assert.True (Up ("fail") && !Up ("Map") && !Up ("cfpp") && !Up ("AllCanvases"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeUndoesIt () {
		Play (1);
		Click ("exit");
		Assert.True (Up ("pause") && !Up ("cfpp") && !Up ("AllCanvases") && !Up ("Map"));
		Assert.False (Program.player.GetComponent<HealthBarC> ().enabled);
		Assert.Equal (0, Time.timeScale);
		Click ("Resume");
		Assert.True (!Up ("pause") && Up ("cfpp") && Up ("AllCanvases") && Up ("Map"));
		Assert.True (Program.player.GetComponent<HealthBarC> ().enabled);
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("StartApp interstitial", log.ToString ());
	}

	[Fact]
	public void RestartReloadsTheLevelAndMainmenuLeavesIt () {
		Play (1);
		var before = Find<gameplay> ();
		Click ("Restart");
		Assert.Contains ("AppLovin", log.ToString ());
		Frames ();
		// After the reload frame a new gameplay exists, and the static restart counter has reached
		// 1.
		Assert.NotSame (before, Find<gameplay> ());
		Assert.Equal (1, gameplay.restart);
		Click ("mainmenu");
		Assert.Contains ("an interstitial", log.ToString ());
		Frames ();
		Assert.Equal (0, Application.loadedLevel);
	}
}

public class EatingTests : Scene {
	/// <summary>
	/// Each test starts on a freshly built level, with the player at x = 0.
	/// </summary>
	public EatingTests () { Load (3); }

	static void Move (float x) {
		Program.player.transform.position = new Vector3 (x, 0, 0);
		// Two frames let every Update see the new position and the flags that other scripts set
		// from it, whatever their order.
		Frames (2);
	}

	static StatusC Status { get { return Program.player.GetComponent<StatusC> (); } }

	[Fact]
	public void ButtonsFollowTheCarcassFoodAndPlayer () {
		// The pick button also needs SceneSelection "M2" and Level1 set to 1.
		Assert.True (Up ("eating") && !Up ("pick"));
		PlayerPrefs.SetString ("SceneSelection", "M2");
		PlayerPrefs.SetInt ("Level1", 1);
		Frames ();
		Assert.True (Up ("pick"));
		// At x = 9 the carcass is 6 units away, beyond the 5-unit reach.
		Move (9);
		Assert.False (Up ("eating") || Up ("pick"));
		Object.Destroy (Go ("carcass"));
		Move (-12);
		Assert.True (Up ("eating") && !Up ("pick"));
		Object.Destroy (Program.player);
		Frames ();
		Assert.False (Up ("eating") || Up ("pick"));
	}

	[Fact]
	public void EatingACarcassHealsThenRemovesIt () {
		Status.health = 100;
		Click ("eating");
		Frames ();
		Assert.True (Find<eatgameplay> ().anim.IsPlaying ("Eating"));
		// 65 frames is about 1.08 s, just past the second that eat waits before ending the meal.
		// Health goes from 100 to 140.
		Frames (65);
		Assert.True (eatgameplay.popshow && !Up ("eating"));
		Assert.True (Go ("carcass").GetComponent<Rigidbody> ().useGravity);
		Assert.Equal (140, Status.health);
		Frames (60);
		Assert.Null (GameObject.FindGameObjectWithTag ("ragdol"));
		Assert.False (eat.press || eatgameplay.end);
	}

	[Fact]
	public void DrinkingRaisesManaUpToAHundred () {
		Move (-24);
		Frames (10);
		Assert.True (Find<eatgameplay> ().anim.IsPlaying ("Eating"));
		Assert.Equal (50.66, Status.mana, 3);
		// Starting from 100, ten more frames still add a little mana, reaching 100.06.
		Status.mana = 100;
		Frames (10);
		Assert.Equal (100.06, Status.mana, 3);
	}

	[Fact]
	public void PickingRemovesTheCarcassOnce () {
		PlayerPrefs.SetString ("SceneSelection", "M2");
		PlayerPrefs.SetInt ("Level1", 1);
		Frames ();
		Click ("pick");
		Frames ();
		Assert.True (Find<eatgameplay> ().anim.IsPlaying ("Eating"));
		Frames (60);
		Assert.Null (GameObject.FindGameObjectWithTag ("ragdol"));
		Assert.True (eatgameplay.deadEnemy);
		eatgameplay.deadEnemy = false;
		Frames (120);
		Assert.False (eatgameplay.deadEnemy);
	}

	[Fact]
	public void CompanionIdlesFarAwayAndFightsNearby () {
		var companion = Find<idleinocent> ();
		Assert.True (companion.GetComponent<AudioSource> ().isPlaying);
		Assert.True (companion.enemy.GetComponent<AIsetC> ().enabled && companion.enemy.GetComponent<PatrollingAiC> ().enabled);
		// At x = 31 the companion at x = 10 is 21 units away, and at x = 29 it is 19 units away,
		// so its switch point lies between the two.
		Move (31);
		Assert.True (companion.GetComponent<Animation> ().IsPlaying ("idle"));
		Assert.False (companion.enemy.GetComponent<AIsetC> ().enabled || companion.enemy.GetComponent<PatrollingAiC> ().enabled);
		Assert.Null (companion.GetComponent<AudioSource> ().clip);
		Assert.False (companion.GetComponent<AudioSource> ().isPlaying);
		Move (29);
		Assert.True (companion.enemy.GetComponent<AIsetC> ().enabled && companion.enemy.GetComponent<PatrollingAiC> ().enabled);
		Assert.False (companion.GetComponent<AudioSource> ().isPlaying);
	}

	[Theory]
	[InlineData ("companion")]
	[InlineData ("sounds")]
	public void TheAttackSoundStopsAfterTwoSecondsAndReArmsAfterNine (string holder) {
		var sound = Go (holder).GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying);
		Frames (125);
		Assert.False (sound.isPlaying);
		Frames (400);
		Assert.False (sound.isPlaying);
		Frames (20);
		Assert.True (sound.isPlaying);
	}

	[Fact]
	public void TheSoundStopsFarAwayAndStartsAtOnceOnReturn () {
		var sound = Go ("sounds").GetComponent<AudioSource> ();
		Move (31);
		Assert.Null (sound.clip);
		Assert.False (sound.isPlaying);
		Move (0);
		Assert.True (sound.isPlaying);
	}

	[Fact]
	public void EachChangeColorPutsTheNextMaterialOnTheEyes () {
		var colors = Find<DragoEyes> ().EyesColors;
		// The colour index starts at 0 and wraps, so three clicks give 1, 2 and then 0.
		foreach (var k in new[] { 1, 2, 0 }) {
			Click ("ChangeColor");
			Assert.Same (colors[k], Program.eyes.GetComponent<Renderer> ().material);
		}
	}
}

using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene {
	public MenuTests () { Load (0); }

	[Fact]
	public void PlayLoadsTheShopAfterTheFrameAndAsksForARewardedAd () {
		// The click only marks the shop as pending, so the level changes on the next frame.
		Click ("PlayGame");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Contains ("rewarded ad", log.ToString ());
		Frames ();
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void VolumeToggleSwapsVolumeAndSprite () {
		Click ("triggerAudio");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("off", Go ("triggerAudio").GetComponent<Image> ().sprite.name);
		Click ("triggerAudio");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("on", Go ("triggerAudio").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void QuitConfirmationLocksAndFreesTheButtons () {
		var menu = Find<guimenu> ();
		Assert.False (Up ("quitMenu") || Up ("rateUs"));
		Click ("ExitGame");
		Assert.False (Up ("Mainmenu"));
		Assert.True (Up ("quitMenu"));
		Assert.DoesNotContain (new Behaviour[] { menu.play, menu.rate, menu.more, menu.exit, menu.volumeBtn }, b => b.enabled);
		// While the quit panel is up, the disabled PlayGame button makes Program.Click return a
		// message instead of calling the method.
		Assert.NotEqual ("", Program.Click ("PlayGame"));
		Click ("NoPress");
		Assert.True (Up ("Mainmenu") && !Up ("quitMenu"));
		Assert.DoesNotContain (new Behaviour[] { menu.play, menu.rate, menu.more, menu.exit, menu.volumeBtn }, b => !b.enabled);
		Click ("ExitGame");
		Click ("ok");
		Assert.True (menu.play.enabled && menu.volumeBtn.enabled);
		Go ("rateUs").SetActive (true);
		Click ("noRate");
		Assert.False (Up ("rateUs") || Up ("Mainmenu"));
		Assert.True (Up ("quitMenu"));
		Click ("YesPress");
		Assert.True (Application.quit);
	}

	[Fact]
	public void StorePagesOpenThroughOpenURL () {
		Click ("rateWindow");
		Assert.Contains ("details?id=", Application.openedURL);
		Click ("moreApps");
		Assert.Contains ("developer?id=", Application.openedURL);
		Click ("rateNow");
		Assert.Contains ("details?id=", Application.openedURL);
		// The level scene also answers rateWindow with the store page.
		Load (3);
		Application.openedURL = null;
		Click ("rateWindow");
		Assert.Contains ("details?id=", Application.openedURL);
	}
}

public class ShopTests : Scene {
	void Open (int score) {
		PlayerPrefs.SetInt ("Totalscore", score);
		Load (1);
	}

	string Price { get { return Find<inappurchase> ().price.text; } }

	[Fact]
	public void BrowsingWrapsBothWays () {
		Open (700);
		Assert.Equal ("700", Find<inappurchase> ().scoretxt.text);
		Assert.True (Up ("model0"));
		Assert.Equal ("0", Price);
		Click ("next");
		Assert.True (Up ("model1") && !Up ("model0"));
		Assert.Equal ("$:500", Price);
		Click ("next");
		Click ("next");
		Assert.True (Up ("model0") && !Up ("model2"));
		Assert.Equal ("0", Price);
		Click ("Bck");
		Assert.True (Up ("model2") && !Up ("model0"));
		Assert.Equal ("1500", Price);
		Click ("Bck");
		Assert.True (Up ("model1") && !Up ("model2"));
		Assert.Equal ("500", Price);
	}

	[Fact]
	public void OwnedModelsShowPlayAndOthersBuyAndPrice () {
		Open (0);
		Assert.True (Up ("playscene") && !Up ("buy") && !Up ("price"));
		Click ("next");
		Frames ();
		Assert.True (!Up ("playscene") && Up ("buy") && Up ("price"));
	}

	[Fact]
	public void BuyingSpendsTheScoreOrOffersAVideo () {
		Open (1200);
		Click ("next");
		Frames ();
		Click ("buy");
		Assert.True (Up ("buyPanel") && !Up ("next") && !Up ("Bck"));
		Click ("NoCarBuy");
		Assert.True (!Up ("buyPanel") && Up ("next"));
		Click ("buy");
		// Buying model1 spends its 500 of the 1200 points, leaving 700. Ownership is stored under
		// the model object's ToString, its name followed by its type.
		Click ("buyCAr");
		Assert.Equal (700, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (1, PlayerPrefs.GetInt (Go ("model1").ToString ()));
		Assert.True (!Up ("buyPanel") && Up ("next") && Up ("Bck"));
		Frames ();
		Click ("next");
		Frames ();
		// Model2 costs 1500, more than the 700 left, so the video offer appears in place of the
		// buy panel.
		Click ("buy");
		Assert.True (Up ("watchVideo") && !Up ("buyPanel") && !Up ("next"));
	}

	[Fact]
	public void APriceThatIsNotDigitsThrows () {
		Open (1200);
		Find<inappurchase> ().playerprices[0] = "$0";
		// The price is parsed as an integer, so "$0" throws FormatException.
		Assert.Throws<FormatException> (() => Find<inappurchase> ().buy ());
	}

	[Fact]
	public void AWatchedVideoGivesAThousandPoints () {
		Open (250);
		Click ("next");
		Frames ();
		Click ("buy");
		Click ("watch");
		// A finished video adds 1000 points, so 250 becomes 1250.
		Assert.Equal (1250, PlayerPrefs.GetInt ("Totalscore"));
		Assert.True (!Up ("watchVideo") && Up ("next"));
		Click ("buy");
		Click ("Nowatch");
		Assert.True (!Up ("watchVideo") && Up ("next"));
		Assert.Contains ("interstitial", log.ToString ());
	}

	[Theory]
	[InlineData (true, ShowResult.Skipped)]
	[InlineData (true, ShowResult.Failed)]
	[InlineData (false, ShowResult.Finished)]
	public void AVideoNotWatchedToTheEndGivesNothing (bool ready, ShowResult result) {
		// These settings stay in effect for the rest of the test. A video that is not ready,
		// skipped or failed leaves the score at 250.
		Advertisement.ready = ready;
		Advertisement.result = result;
		Open (250);
		Click ("watch");
		Assert.Equal (250, PlayerPrefs.GetInt ("Totalscore"));
	}

	[Fact]
	public void PlayTakesTheChosenModelToTheLevel () {
		// A temporary object named model2 gives the same key that the shop checks, so model2
		// counts as owned before the scene is built.
		PlayerPrefs.SetInt (new GameObject ("model2").ToString (), 1);
		Open (0);
		// Going back from model0 wraps to model2.
		Click ("Bck");
		Frames ();
		Click ("playscene");
		Assert.Contains ("splash", log.ToString ());
		Frames ();
		Assert.Equal (2, Application.loadedLevel);
		// The loading scene hands over to the level within two frames, and the level applies
		// skin2.
		Frames (2);
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal ("skin2", Program.player.GetComponent<Renderer> ().material.mainTexture.name);
	}
}

// A plain stand-in of the game's wrapper of its ad networks, not the real one: no ad network can be
// reached here, so each call only writes which ad it would show.
using UnityEngine;

public class ads : MonoBehaviour {

	void Show (string ad) { Debug.Log ("ads: would show " + ad); }

	public void showChartboost () { Show ("a Chartboost ad"); }
	public void unityAdsWithAdmob () { Show ("a Unity Ads or AdMob ad"); }
	public void ShowStartappInterst () { Show ("a StartApp interstitial"); }
	public void showApplovinAd () { Show ("an AppLovin ad"); }
	public void ShowInterstitial () { Show ("an interstitial"); }
	public void ShowRewardedAd () { Show ("a rewarded ad"); }
	public void ShowStartappSplash () { Show ("a StartApp splash"); }
}

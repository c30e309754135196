// Stand-in for the i-mobile ad network, which is not here: it logs which ad was asked for and shows
// nothing.
using UnityEngine;

public class IMobileAds {

	public static void ShowInterstitial() { Debug.Log("i-mobile: interstitial ad asked (stand-in, nothing shown)"); }

	public static void ShowMoreGames() { Debug.Log("i-mobile: more games wall asked (stand-in, nothing shown)"); }
}

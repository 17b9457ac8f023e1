// Stand-in for the ad networks behind AdManager: each request is logged and no ad is shown; once the
// player has removed ads, it logs that nothing is shown.
using UnityEngine;

public class AdManager
{
	public static void ShowPHContent(string placement)
	{
		request("content " + placement);
	}

	public static void loadBanner()
	{
		request("banner loaded");
	}

	public static void showAdmob()
	{
		request("banner shown");
	}

	public static void hideAdmob()
	{
		Debug.Log("AdManager: banner hidden");
	}

	public static void LoadMopubInterstitial()
	{
		request("interstitial loaded");
	}

	public static void ShowMopubInterstitial()
	{
		request("interstitial shown");
	}

	public static void initTapJoy()
	{
		request("Tapjoy started");
	}

	static void request(string ad)
	{
		Debug.Log(PreferenceManager.AdsRemoved ? "AdManager: ads removed, no " + ad : "AdManager: " + ad);
	}
}

// A plain stand-in for the Heyzap ad service: no ad network is reached. Once started, an
// interstitial is always available, and showing one prints that it was shown.
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 1;
	internal static bool started;

	public static void start(string publisherId, int flags)
	{
		started = true;
		Debug.Log("heyzap started for " + publisherId);
	}
}

public static class HZInterstitialAd
{
	public static bool isAvailable(string tag) => HeyzapAds.started;
	public static void show(string tag) => Debug.Log("interstitial shown: " + tag);
}

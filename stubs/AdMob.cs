// Stand-in for the AdMob plugin (AdMobAndroid banner and interstitial) and the GoogleMobileAds.Api namespace the scripts import.

/// <summary>Banner and interstitial calls answered with a line on standard output.</summary>
public static class AdMobAndroid
{
	static bool interstitialReady;

	public static void createBanner(string id, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		System.Console.WriteLine("[AdMob] banner created (" + type + ", " + placement + ")");
		System.Console.WriteLine("[AdMob] banner shown");
	}

	public static void hideBanner(bool hide)
	{
		System.Console.WriteLine(hide ? "[AdMob] banner hidden" : "[AdMob] banner shown");
	}

	/// <summary>The interstitial is ready from the first request on.</summary>
	public static void requestInterstital(string id)
	{
		System.Console.WriteLine("[AdMob] interstitial requested");
		interstitialReady = true;
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		System.Console.WriteLine("[AdMob] interstitial shown");
	}
}

public enum AdMobAndroidAd { phone_320x50 }

public enum AdMobAdPlacement { bottom_center }

// Only imported by the scripts; an empty declaration makes the namespace exist in this assembly.
namespace GoogleMobileAds.Api { }

// Stand-in for the Tapjoy plugin (TapjoyAndroid).
public static class TapjoyAndroid
{
	/// <summary>
	/// Ignores both keys and only prints; Tapjoy's plugin connects to its service with them.
	/// </summary>
	public static void init(string appId, string secretKey)
	{
		System.Console.WriteLine("[Tapjoy] started");
	}

	public static void showOffers()
	{
		System.Console.WriteLine("[Tapjoy] offers shown");
	}

	public static void spendTapPoints(int points)
	{
		System.Console.WriteLine("[Tapjoy] " + points + " points spent");
	}
}

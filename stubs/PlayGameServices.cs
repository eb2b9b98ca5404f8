// Stand-in for the Google Play Games plugin (PlayGameServices): sign-in, leaderboards, achievements.
public static class PlayGameServices
{
	/// <summary>Whether the local player is signed in. Tests may set it back to false to sign out.</summary>
	public static bool signedIn;

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void authenticate()
	{
		signedIn = true;
		System.Console.WriteLine("[PlayGames] signed in");
	}

	public static void attemptSilentAuthentication()
	{
		signedIn = true;
		System.Console.WriteLine("[PlayGames] signed in silently");
	}

	public static void showLeaderboards()
	{
		System.Console.WriteLine("[PlayGames] leaderboards shown");
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		System.Console.WriteLine("[PlayGames] achievement unlocked: " + achievementId);
	}

	public static void submitScore(string leaderboardId, long score)
	{
		System.Console.WriteLine("[PlayGames] score " + score + " submitted to " + leaderboardId);
	}
}

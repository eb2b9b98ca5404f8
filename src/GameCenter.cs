/*
 * Declares static bindings to native Game Center functions linked into the app binary, which is
 * what the "__Internal" library name means in Unity. Each signature must match its exported native
 * symbol, and the calls resolve only in builds that link that native code. SubmitScore and
 * reportAchievementIdentifier take the value first and the identifier second.
 */
using UnityEngine;
public class GameCenter{
	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void AuthenticateLocalUser();

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void SubmitScore(float score,string GameCenterName);

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void reportAchievementIdentifier(float percentComplete,string identifier);

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void showGameCenter();

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void showLeaderboard();

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void showAchievements();

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void showBanner(string title,string message);

	[System.Runtime.InteropServices.DllImport ("__Internal")] 
	public static extern void resetAchievements();

	[System.Runtime.InteropServices.DllImport ("__Internal")]
	public static extern bool IsLogin();
}

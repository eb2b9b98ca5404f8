/*
 * Draws a test panel of 150-pixel IMGUI buttons, and each button calls one native GameCenter
 * binding with fixed arguments when clicked. The buttons sit in a column at x 0, a column at x 200
 * and a top row reaching x 500.
 */
using UnityEngine;

public class GameCenterGUI : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(0,0,150,150),"Authenticate Local User"))
		{
			GameCenter.AuthenticateLocalUser();
		}
		
		if(GUI.Button(new Rect(0,0+150,150,150),"Submit Score"))
		{
			// The score is passed as a float to the board named CrocodileWorld.
			GameCenter.SubmitScore(12000.0f,"CrocodileWorld");
		}
		
		if(GUI.Button(new Rect(0,0+300,150,150),"Report Achievement"))
		{
			GameCenter.reportAchievementIdentifier(100.0f,"Terminator");
		}
		
		if(GUI.Button(new Rect(0+200,0+150,150,150),"Show Banner"))
		{
			GameCenter.showBanner("Your Title","Your Message");
		}
		
		if(GUI.Button(new Rect(0+200,0+300,150,150),"Show GameCenter"))
		{
			GameCenter.showGameCenter();
		}
		
		if(GUI.Button(new Rect(0+200,0+450,150,150),"Reset Achievements"))
		{
			GameCenter.resetAchievements();
		}
		if(GUI.Button(new Rect(0+200,0+0,150,150),"IsLogin"))
		{
			// The login state is only printed to the console.
			print ( "IS login " + GameCenter.IsLogin());
		}
		if(GUI.Button(new Rect(0+350,0+0,150,150),"showLeaderboard"))
		{
			GameCenter.showLeaderboard();
		}
		if(GUI.Button(new Rect(0+500,0+0,150,150),"showAchievements"))
		{
			GameCenter.showAchievements();
		}
	}
}

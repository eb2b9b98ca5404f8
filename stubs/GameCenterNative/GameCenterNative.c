/* Stand-in for the iOS Game Center native side that GameCenter.cs reaches through DllImport("__Internal"). */
#include <stdio.h>

/* Each call is answered with a line on standard output. */

static int logged_in = 0;

static void say(const char *line)
{
	printf("[GameCenter] %s\n", line);
	fflush(stdout);
}

void AuthenticateLocalUser(void)
{
	logged_in = 1;
	say("local user authenticated");
}

void SubmitScore(float score, const char *gameCenterName)
{
	printf("[GameCenter] score %g submitted to %s\n", (double)score, gameCenterName ? gameCenterName : "");
	fflush(stdout);
}

void reportAchievementIdentifier(float percentComplete, const char *identifier)
{
	printf("[GameCenter] achievement %s reported at %g%%\n", identifier ? identifier : "", (double)percentComplete);
	fflush(stdout);
}

void showGameCenter(void)
{
	say("Game Center shown");
}

void showLeaderboard(void)
{
	say("leaderboard shown");
}

void showAchievements(void)
{
	say("achievements shown");
}

void showBanner(const char *title, const char *message)
{
	printf("[GameCenter] banner shown: %s - %s\n", title ? title : "", message ? message : "");
	fflush(stdout);
}

void resetAchievements(void)
{
	say("achievements reset");
}

/* .NET marshals a bool return as a 4-byte Win32 BOOL by default, so this returns int (0 or 1). */
int IsLogin(void)
{
	say(logged_in ? "logged in: true" : "logged in: false");
	return logged_in;
}

// READY is the four seconds before a stage starts.
public enum GAME_STATE
{
	READY,
	PLAY,
	PAUSE,
	OVER,
	MISSIONCLEAR
}

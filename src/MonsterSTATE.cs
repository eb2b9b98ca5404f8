/// <summary>
/// The state a monster is in: idle, moving, attacking or dying.
/// </summary>
public enum MonsterSTATE
{
	IDLE,
	MOVE,
	ATTACK,
	DIE
}

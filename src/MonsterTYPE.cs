// NONE is the melee monster.
public enum MonsterTYPE
{
	NONE,
	RANGE,
	BOSS,
	BOSS_RANGE
}

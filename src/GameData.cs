/// <summary>
/// The saved game. Weapon arrays are indexed by weapon number, MAT_Have by the block number of "m0" to "m20",
/// the stage arrays by stage number.
/// </summary>
public class GameData
{
	public int GOLD;
	public int GEM;
	public int USER_KILLEDMONSTER;
	public int USER_PLAYTIME;

	public bool[] Char_Have = new bool[4];

	public bool[] W1_Have = new bool[11];
	public int[] W1_Lv = new int[11];
	public bool[] W2_Have = new bool[7];
	public int[] W2_Lv = new int[7];
	public bool[] W3_Have = new bool[6];
	public int[] W3_Lv = new int[6];
	public bool[] W4_Have = new bool[4];
	public int[] W4_Lv = new int[4];

	// The equipped weapon number of each slot: primary, secondary, melee, grenade.
	public int[] Weapon_Inven = new int[4];

	public int[] MAT_Have = new int[21];

	public bool[] easy = new bool[8];
	public bool[] normal = new bool[8];
	public bool[] hard = new bool[8];
	// 1 where the stage is open.
	public int[] StageClear = new int[8];

	/// <summary>
	/// A new save owns the first skin and the first weapon of each slot, with the first stage and the
	/// endless stage 5 open.
	/// </summary>
	public static GameData NewGame()
	{
		GameData data = new GameData();
		data.Char_Have[0] = true;
		data.W1_Have[0] = true;
		data.W2_Have[0] = true;
		data.W3_Have[0] = true;
		data.W4_Have[0] = true;
		data.StageClear[0] = 1;
		data.StageClear[5] = 1;
		return data;
	}
}

/// <summary>
/// The gem mine's state.
/// </summary>
public class MineManager
{
	public static MineManager Instance
	{
		get { return Singleton<MineManager>.Instance; }
	}

	public bool Mine_Active;
	public int GetGem;
}

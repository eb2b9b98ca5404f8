using UnityEngine;

/// <summary>
/// Map select: an open stage (StageClear 1) and a difficulty are chosen, then the stage starts with the saved
/// S_STAGE and Difficulty, in the tutorial while it is not done.
/// </summary>
public class SelectMap_Script : MonoBehaviour {

	public string[] StageNames;
	public string[] DifficultyNames;

	public UILabel Label_Stage;
	public UILabel Label_Difficulty;
	public GameObject DoubleGoldMark;

	// One of each per stage: the lock while it is closed and the marks of the difficulties cleared.
	public GameObject[] StageLock;
	public GameObject[] ClearEasy;
	public GameObject[] ClearNormal;
	public GameObject[] ClearHard;

	public AudioClip SFX_CLICK;
	public AudioClip SFX_ERROR;

	private int SelectStage;
	private int SelectDifficulty;

	void Start () {
		SelectStage = 0;
		SelectDifficulty = PlayerPrefs.GetInt("Difficulty");
		// The last stage played stays chosen while it is open.
		if (Singleton<DataManagers>.Instance.gameData.StageClear[PlayerPrefs.GetInt("S_STAGE")] == 1) {
			SelectStage = PlayerPrefs.GetInt("S_STAGE");
		}

		for (int i = 0; i < StageLock.Length; i++) {
			StageLock[i].SetActive(Singleton<DataManagers>.Instance.gameData.StageClear[i] != 1);
			ClearEasy[i].SetActive(Singleton<DataManagers>.Instance.gameData.easy[i]);
			ClearNormal[i].SetActive(Singleton<DataManagers>.Instance.gameData.normal[i]);
			ClearHard[i].SetActive(Singleton<DataManagers>.Instance.gameData.hard[i]);
		}
		checkSelectedMap();
	}

	/// <summary>
	/// A closed stage is refused and the choice stays as it was.
	/// </summary>
	void SelectMap(int stage)
	{
		if (Singleton<DataManagers>.Instance.gameData.StageClear[stage] != 1) {
			audio.PlayOneShot(SFX_ERROR);
			return;
		}
		SelectStage = stage;
		audio.PlayOneShot(SFX_CLICK);
		checkSelectedMap();
	}

	void SetDifficulty(int difficulty)
	{
		SelectDifficulty = difficulty;
		audio.PlayOneShot(SFX_CLICK);
		checkSelectedMap();
	}

	public void checkSelectedMap()
	{
		Label_Stage.text = StageNames[SelectStage];
		Label_Difficulty.text = DifficultyNames[SelectDifficulty];
		DoubleGoldMark.SetActive(PlayerPrefs.GetInt("DOUBLEGOLDBYAD") == 1);
	}

	void togame()
	{
		PlayerPrefs.SetInt("S_STAGE", SelectStage);
		PlayerPrefs.SetInt("Difficulty", SelectDifficulty);
		PlayerPrefs.Save();
		if (PlayerPrefs.GetInt("Tutorial") == 0) {
			Application.LoadLevel("Tutorial");
		} else {
			Application.LoadLevel("Game");
		}
	}

	void tolobby()
	{
		Application.LoadLevel("Lobby");
	}
}

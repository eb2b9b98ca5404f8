using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Keeps the saved game as JSON in PlayerPrefs. It loads on first use, so gameData is ready wherever it is read.
/// </summary>
public class DataManagers
{
	private const string SaveKey = "GameData";

	public GameData gameData;

	public DataManagers()
	{
		LoadData();
	}

	public void LoadData()
	{
		string json = PlayerPrefs.GetString(SaveKey);
		if (string.IsNullOrEmpty(json))
			gameData = GameData.NewGame();
		else
			gameData = JsonReader.Deserialize<GameData>(json);
	}

	public void SaveData()
	{
		PlayerPrefs.SetString(SaveKey, JsonWriter.Serialize(gameData));
		PlayerPrefs.Save();
	}
}

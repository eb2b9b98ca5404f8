/*
 * Keeps one character slot's lock and selection markers in step with saved data, refreshing every
 * half second through InvokeRepeating. The lock shows while Char_Have lacks this character, and
 * the select marker shows while the Skin preference names it.
 */
using UnityEngine;

public class CharacterInven : MonoBehaviour {

	public int CharacterNumber;

	public GameObject lockObject;
	public GameObject selectObject;

	// Use this for initialization
	void Start () {
		// Polling picks up changes to ownership or the chosen skin without needing an event; the
		// first call runs at once.
		InvokeRepeating ("SetUI", 0f, 0.5f);
	}
	
	void SetUI()
	{
		// The four cases run the same code; a CharacterNumber outside 0 to 3 leaves both objects
		// as they are.
		switch(CharacterNumber)
		{
		case 0:
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber])
			{
				lockObject.SetActive( false);
			}
			else
			{
				lockObject.SetActive(true);
			}
			
			if (PlayerPrefs.GetInt ("Skin") == CharacterNumber) {
				selectObject.SetActive (true);
			} else {
				selectObject.SetActive (false);
			}
			break;
		case 1:
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber])
			{
				lockObject.SetActive( false);
			}
			else
			{
				lockObject.SetActive(true);
			}
			
			if (PlayerPrefs.GetInt ("Skin") == CharacterNumber) {
				selectObject.SetActive (true);
			} else {
				selectObject.SetActive (false);
			}
			break;
		case 2:
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber])
			{
				lockObject.SetActive( false);
			}
			else
			{
				lockObject.SetActive(true);
			}
			
			if (PlayerPrefs.GetInt ("Skin") == CharacterNumber) {
				selectObject.SetActive (true);
			} else {
				selectObject.SetActive (false);
			}
			break;
		case 3:
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber])
			{
				lockObject.SetActive( false);
			}
			else
			{
				lockObject.SetActive(true);
			}
			
			if (PlayerPrefs.GetInt ("Skin") == CharacterNumber) {
				selectObject.SetActive (true);
			} else {
				selectObject.SetActive (false);
			}
			break;
		}

	}
}

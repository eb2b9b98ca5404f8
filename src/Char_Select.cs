/*
 * At start, shows only the player model at the index saved under Skin and hides every other model.
 */
using UnityEngine;

public class Char_Select : MonoBehaviour {

	public GameObject[] PlayerOb;

	// Use this for initialization
	void Start () {
	
		int select = PlayerPrefs.GetInt ("Skin");

		for(int i = 0 ; i<PlayerOb.Length; i++)
		{
			PlayerOb[i].SetActive(false);
		}

		PlayerOb[select].SetActive(true);
		
	}
	

}

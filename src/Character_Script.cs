/*
 * Runs a character shop screen around SelectChar, the character being viewed, which starts as the
 * saved Skin. SelectCharacter, tobuy and toselect each change state and then call SetUI to redraw
 * the model, description, price and buttons. Buying spends GOLD, marks the character owned in
 * Char_Have and saves; selecting writes the Skin preference.
 */
using UnityEngine;

public class Character_Script : MonoBehaviour {

	private int SelectChar;
	private int CharacterState;

	public GameObject[] PlayerOb;
	public GameObject[] CharDesc;

	public GameObject BTN_BUY;
	public GameObject BTN_SELECT;

	public int[] Price_Char;
	public UILabel Label_Price;

	public AudioClip SFX_CLICK;
	public AudioClip SFX_ERROR;
	public AudioClip SFX_BUY;

	public Gold_Form GoldUI;


	// Use this for initialization
	void Start () {
		CharacterState = 0;
		SelectChar = PlayerPrefs.GetInt ("Skin");

		SetUI ();
	}
	void CheckCharacterHave()
	{
		bool checkhave = false;
		switch(CharacterState)
		{
		case 0 :
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterState]) 
			{
				checkhave = true;
			}
			break;
		case 1 :
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterState])
			{
				checkhave = true;
			}
			break;
		case 2 :
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterState]) 
			{
				checkhave = true;
			}
			break;
		case 3 :
			if(Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterState]) 
			{
				checkhave = true;
			}
			break;
		}

		if(checkhave)
		{
		}

	}
	void SetUI()
	{
		// PlayerOb and CharDesc are indexed together, so CharDesc needs at least as many entries
		// as PlayerOb.
		for(int i = 0; i< PlayerOb.Length; i++)
		{
			PlayerOb[i].SetActive(false);
			CharDesc[i].SetActive(false);
		}

		PlayerOb [SelectChar].SetActive (true);
		CharDesc[SelectChar].SetActive(true);

		// An owned character shows Select only when it is not already the saved skin; an unowned
		// one shows only Buy.
		if (Singleton<DataManagers>.Instance.gameData.Char_Have [SelectChar]) 
		{
			BTN_BUY.SetActive(false);

			if(PlayerPrefs.GetInt("Skin") == SelectChar)
			{
				BTN_SELECT.SetActive(false);
			}
			else
			{
				BTN_SELECT.SetActive(true);
			}
			
		} 
		else 
		{
			BTN_BUY.SetActive(true);
			BTN_SELECT.SetActive(false);
		}


		Label_Price.text = string.Empty + Price_Char [SelectChar];
	}
	void SelectCharacter(int i)
	{
		SelectChar = i;

		SetUI ();
	}

	void tolobby()
	{
		Application.LoadLevel ("Lobby");
	}
	void tobuy()
	{
		// Gold exactly equal to the price is enough: 100 gold buys a character priced 100 and
		// leaves 0.
		if(Singleton<DataManagers>.Instance.gameData.GOLD >= Price_Char[SelectChar])
		{
			Singleton<DataManagers>.Instance.gameData.GOLD -= Price_Char[SelectChar];
			Singleton<DataManagers>.Instance.gameData.Char_Have[SelectChar] = true;
			
			Singleton<DataManagers>.Instance.SaveData();
			GoldUI.SetUI();
			SetUI();
			audio.PlayOneShot(SFX_BUY);
			
		}
		else
		{
			audio.PlayOneShot(SFX_ERROR);
		}
	}
	void toselect()
	{
		// Written straight to PlayerPrefs, which SetUI reads back to hide the Select button.
		PlayerPrefs.SetInt ("Skin", SelectChar);
		SetUI ();
		
		audio.PlayOneShot(SFX_CLICK);
	}
}

using UnityEngine;

public class Button_toshop : MonoBehaviour {

	public enum TYPE_SHOP
	{
		GOLD,
		GEM,
		MATERIAL,
		FREE,
		MINE,
		STARTERPACK
	}

	public TYPE_SHOP ThisType;


	void OnClick()
	{
		// The stored values are the Shop scene's states: 3 opens the mine panel and 4 the free one.
		switch(ThisType)
		{
		case TYPE_SHOP.GOLD:
			PlayerPrefs.SetInt("SHOPTYPE",0);
			break;
		case TYPE_SHOP.GEM:
			PlayerPrefs.SetInt("SHOPTYPE",1);
			break;
		case TYPE_SHOP.MATERIAL:
			PlayerPrefs.SetInt("SHOPTYPE",2);
			break;
		case TYPE_SHOP.FREE:
			PlayerPrefs.SetInt("SHOPTYPE",4);
			break;
		case TYPE_SHOP.MINE:
			PlayerPrefs.SetInt("SHOPTYPE",3);
			break;
		case TYPE_SHOP.STARTERPACK:
			PlayerPrefs.SetInt("SHOPTYPE",5);
			break;
		}

		// SHOPTYPE is written before loading, so it is already set when the Shop scene starts.
		Application.LoadLevel("Shop");
	}
}

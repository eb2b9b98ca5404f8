/*
 * Runs the lobby screen: on Start it restores time, loads saved sensitivity, sound and language
 * settings into the widgets, fills the kill-count, play-time and rank display, shows the saved
 * skin with the equipped weapon on the player's finger, and may jump to the shop. A state number
 * picks which overlay is visible, and Update redraws it every frame from that number. The other
 * handlers change the state, write PlayerPrefs or load scenes.
 */
using UnityEngine;

public class Lobby_Script : MonoBehaviour {

	/// <summary>
	/// 0 is the plain lobby, 1 adds the options panel, 2 the exit prompt, 3 the review prompt;
	/// SetUI maps other values to no change.
	/// </summary>
	private int Lobby_State;
	
	public GameObject UI_NORMAL;
	public GameObject UI_OPTION;
	public GameObject UI_EXIT;
	public GameObject UI_REVIEW;
	public GameObject PLAYEROB;
	
	public UISprite Sprite_BGMON;
	public UISprite Sprite_BGMOFF;
	public UISprite Sprite_EFFECTON;
	public UISprite Sprite_EFFECTOFF;
	
	public string MoreGameURL;
	public string CommuURL;
	public string ReviewURL;
	
	public UILabel Label_KilledMonster;
	public UILabel Label_PlayTime;
	
	public UISprite Sprite_Rank;
	
	public UISprite EN_Selected;
	public UISprite KR_Selected;
	public UISprite JP_Selected;
	public UISprite CN_Selected;
	public UISprite TL_Selected;
	
	public GameObject[] playerOb;
	
	public GameObject selectedGun;
	public GameObject UI_GOLDUP;
	public GameObject Gold_Form;
	
	public UILabel sensitivityLabel;
	public UISlider sensitivitySlider;
	public float sensitivityValue;
	private float maximumSensitivityValue;
	
	public GameObject starterPackButton;

	// Use this for initialization
	void Start () {
		
		if (Time.timeScale == 0.0f) {
			Time.timeScale = 1.0f;
		}
		
		Lobby_State = 0;
		
		if (PlayerPrefs.GetInt("INAPP_STARTERKIT") == 1) {
			starterPackButton.SetActive(false);
		}
		//Sensitivity
		maximumSensitivityValue = 20.0f;
			
		// GetFloat returns 0 for a missing key, so zero or below counts as never set and the
		// default 10 is saved.
		float sensi = PlayerPrefs.GetFloat("SENSITIVITY");
		if (sensi <= 0.0f) {
			sensi = 10.0f;
			PlayerPrefs.SetFloat("SENSITIVITY", sensi);
			PlayerPrefs.Save();
			sensitivityValue = sensi;
		}
		else {
			sensitivityValue = PlayerPrefs.GetFloat("SENSITIVITY");
		}
		
		// The slider works in 0 to 1, so the stored 10 shows as 0.5 of the maximum 20.
		sensitivitySlider.value = sensitivityValue / maximumSensitivityValue;
		
		setSprite();
		
		SetUI_Once();
		
		CheckReview();
		
		//CharacterSkin
		int skin = PlayerPrefs.GetInt("Skin");
		// Hides every skin model, then shows the one at the saved Skin index; that index must lie
		// inside playerOb.
		for(int i =0;i<playerOb.Length;i++)
		{
			playerOb[i].SetActive(false);
		}
		playerOb[skin].SetActive(true);
		
		GameObject finger = GameObject.Find("Finger");
		GameObject gun = Instantiate(selectedGun) as GameObject;
		gun.transform.parent = finger.transform;
		gun.transform.localPosition = Vector3.zero;
		gun.transform.rotation = Quaternion.identity;
		
		var list = new System.Collections.Generic.List<GameObject>();
		// Children are first collected and hidden, then only the child at the index in
		// Weapon_Inven[0] is shown, so that index must be a valid child position.
		foreach (Transform child in gun.transform) 
		{
			child.gameObject.SetActive(false);
			list.Add(child.gameObject);
		}
		for (int i = 0; i < list.Count; i++)
		{
			list[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[0]].SetActive(true);
		}
		
		SetStarterPack();
	}
	
	private void SetStarterPack()
	{
		// The first lobby visit only marks the tutorial flag; later, if the kit is not owned, a
		// pending starter-kit offer opens the Shop scene with SHOPTYPE 5 and clears the pending
		// flag.
		if (PlayerPrefs.GetInt("TutorialMode") == 0) {
			PlayerPrefs.SetInt("TutorialMode", 1);
		}
		else {
			if (PlayerPrefs.GetInt("INAPP_STARTERKIT") == 0) {
				if (PlayerPrefs.GetInt("INAPP_STARTERKIT1")==1) {
					PlayerPrefs.SetInt("SHOPTYPE",5);
					Application.LoadLevel("Shop");
					PlayerPrefs.SetInt("INAPP_STARTERKIT1", 0);
				}
			}
		}
	}
	
	public void OnValueChanged()
    {
		// Stored value is the slider position times 20 rounded to a whole number, e.g. 0.47 gives
		// 9.4 and saves 9; the label formats the same product with no decimals.
		float getValue = Mathf.Round( sensitivitySlider.value * maximumSensitivityValue);
		sensitivityValue = getValue;
		sensitivityLabel.text = (sensitivitySlider.value * maximumSensitivityValue).ToString ("f0");
		PlayerPrefs.SetFloat("SENSITIVITY", getValue);
		PlayerPrefs.Save();
	}

	// Update is called once per frame
	void Update () {
	
		//ESC
		if (Input.GetKeyDown(KeyCode.Escape) ) {
			// Escape closes options or the exit prompt back to the plain lobby; from the plain
			// lobby or the review prompt it opens the exit prompt.
			if( Lobby_State == 1 || Lobby_State == 2) {
				tox();
					
			}
			else {
				Lobby_State = 2;
			}
				
		}
		
		SetUI();
	}
	
	private void CheckReview()
	{
		// Shown after more than 50 kills until tox_review or toreview sets REVIEW to 1; it is
		// checked only on Start, so the prompt appears when the lobby opens.
		if (PlayerPrefs.GetInt("REVIEW") == 0 && Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER > 50) {
			Lobby_State = 3;
		}
	}
	
	private void setSprite()
	{
		// Sound
		if (PlayerPrefs.GetInt("bgmoff") == 0) {
			Sprite_BGMON.gameObject.SetActive(true);
			Sprite_BGMOFF.gameObject.SetActive(false);
		} 
		else {
			Sprite_BGMON.gameObject.SetActive(false);
			Sprite_BGMOFF.gameObject.SetActive(true);
		}
		
		// Effect
		if (PlayerPrefs.GetInt("effectoff") == 0) {
			Sprite_EFFECTON.gameObject.SetActive(true);
			Sprite_EFFECTOFF.gameObject.SetActive(false);
		} else {
			Sprite_EFFECTON.gameObject.SetActive(false);
			Sprite_EFFECTOFF.gameObject.SetActive(true);
		}
		
		switch (PlayerPrefs.GetInt("Language"))
		{
		case 0:
			EN_Selected.gameObject.SetActive(true);
			KR_Selected.gameObject.SetActive(false);
			JP_Selected.gameObject.SetActive(false);
			CN_Selected.gameObject.SetActive(false);
			TL_Selected.gameObject.SetActive(false);
			break;
		case 1:
			EN_Selected.gameObject.SetActive(false);
			KR_Selected.gameObject.SetActive(true);
			JP_Selected.gameObject.SetActive(false);
			CN_Selected.gameObject.SetActive(false);
			TL_Selected.gameObject.SetActive(false);
			break;
		case 2:
			EN_Selected.gameObject.SetActive(false);
			KR_Selected.gameObject.SetActive(false);
			JP_Selected.gameObject.SetActive(true);
			CN_Selected.gameObject.SetActive(false);
			TL_Selected.gameObject.SetActive(false);
			break;
		case 3:
			EN_Selected.gameObject.SetActive(false);
			KR_Selected.gameObject.SetActive(false);
			JP_Selected.gameObject.SetActive(false);
			CN_Selected.gameObject.SetActive(true);
			TL_Selected.gameObject.SetActive(false);
			break;
		case 4:
			EN_Selected.gameObject.SetActive(false);
			KR_Selected.gameObject.SetActive(false);
			JP_Selected.gameObject.SetActive(false);
			CN_Selected.gameObject.SetActive(false);
			TL_Selected.gameObject.SetActive(true);
			break;
		}
	}
	
	private void SetUI_Once()
	{
		int m_PlayTime =  Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME;
		// Splits total seconds into hours, minutes and seconds, e.g. 3725 gives 1, 2 and 5 and is
		// shown as 01:02:05; hours above 99 print more digits.
		int m_hour = m_PlayTime /3600;
		int m_minute = (m_PlayTime - m_hour*3600)/60;
		int m_second = m_PlayTime - m_hour*3600 - m_minute*60;
		
		string ResultHour = string.Empty;
		string ResultMinute = string.Empty;
		string ResultSecond = string.Empty;
		
		if (m_hour<10) {
			ResultHour = "0" + m_hour.ToString();
		}
		else {
			ResultHour = m_hour.ToString();
		}
		if (m_minute<10) {
			ResultMinute = "0" + m_minute.ToString();
		}
		else {
			ResultMinute = m_minute.ToString();
		}
		if (m_second<10) {
			ResultSecond = "0" + m_second.ToString();
		}
		else {
			ResultSecond = m_second.ToString();
		}
		
		Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER;
		Label_PlayTime.text = ResultHour+":"+ResultMinute+":"+ResultSecond;
		
		int m_killmonster = Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER;
		int result = 0;
		// Rank rises from 1 to 6 at 100, 200, 300, 500 and 800 kills, and ranks 2 to 6 unlock
		// their achievement each time the lobby opens in that band; 1300 or more shows rank 6 but
		// unlocks nothing here.
		if (m_killmonster <100) {
			result = 1;
		}
		else if (m_killmonster >= 100 && m_killmonster <200) {
			result = 2;
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_2", true);
		}
		else if (m_killmonster >= 200 && m_killmonster <300) {
			result = 3;
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_3", true);
		}
		else if (m_killmonster >= 300 && m_killmonster <500) {
			result = 4;
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_4", true);
		}
		else if (m_killmonster >= 500 && m_killmonster <800) {
			result = 5;
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_5", true);
		}
		else if (m_killmonster >= 800 && m_killmonster <1300) {
			result = 6;
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_6", true);
		}
		else {
			result = 6;
		}
		
		Sprite_Rank.spriteName = string.Empty+result.ToString();
	}
	
	private void SetUI()
	{
		// Every state keeps the main UI and player model visible and differs only in which overlay
		// is on.
		switch (Lobby_State)
		{
		case 0:	// default
			UI_NORMAL.SetActive(true);
			UI_OPTION.SetActive(false);
			UI_EXIT.SetActive(false);
			PLAYEROB.SetActive(true);
			UI_REVIEW.SetActive(false);
			break;
			
		case 1:	// option
			UI_NORMAL.SetActive(true);
			UI_OPTION.SetActive(true);
			UI_EXIT.SetActive(false);
			PLAYEROB.SetActive(true);
			UI_REVIEW.SetActive(false);
			break;
			
		case 2:
			UI_NORMAL.SetActive(true);
			UI_OPTION.SetActive(false);
			UI_EXIT.SetActive(true);
			PLAYEROB.SetActive(true);
			UI_REVIEW.SetActive(false);
			break;
			
		case 3:
			UI_NORMAL.SetActive(true);
			UI_OPTION.SetActive(false);
			UI_EXIT.SetActive(false);
			PLAYEROB.SetActive(true);
			UI_REVIEW.SetActive(true);
			break;
			
		default:
			break;
		}
	}
	
	
	void tox () {
		Lobby_State = 0;
	}
	
	void tox_review ()
	{
		PlayerPrefs.SetInt("REVIEW", 1);
		Lobby_State = 0;
	}
	
	void toweapon () {
		Application.LoadLevel("Weapon");
		
	}
	void tomine () {
		// The first entry into the mine is recorded in FirstMine_In and reported once as a
		// first-time event before the scene loads.
		if (PlayerPrefs.GetInt("FirstMine_In") == 0) {
			PlayerPrefs.SetInt("FirstMine_In", 1);
			IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Mine_In");
		}
		Application.LoadLevel("Mine");
	}
	void togameplay () {
		Application.LoadLevel("Mapselect");
	}
	void tochar () {
		Application.LoadLevel("Character");
	}
	void tooption () {
		Lobby_State = 1;
	}
	
	void toexit () {
		// The plugin session is ended before the application quits.
		IgaworksUnityPluginAOS.Common.endSession();
		Application.Quit();
	}
	
	void toShop ()
	{
	}
	
	/// <summary>
	/// setSprite re-reads bgmoff, so the on and off icons follow the value just written.
	/// </summary>
	void BgmBtnOn () {
		PlayerPrefs.SetInt("bgmoff", 0);
		bgm.instance.SetBgm();
		
		setSprite();
	}
	void BgmBtnOff () {
		PlayerPrefs.SetInt("bgmoff", 1);
		
		bgm.instance.SetBgm();
		
		setSprite();
	}
	void EffectBtnOn () {
		PlayerPrefs.SetInt("effectoff", 0);
		setSprite();
	}
	void EffectBtnOff () {
		PlayerPrefs.SetInt("effectoff", 1);
		setSprite();
	}
	
	void SetLanguage(int langnum)
	{
		// language set
		PlayerPrefs.SetInt("Language",langnum);
		Application.LoadLevel("Lobby");
	}
	
	void tomoregames(){
		Lobby_State = 0;
	}
	
	void tocomu (){
		Application.OpenURL (CommuURL);
	}
	
	/// <summary>
	/// Marking REVIEW before opening the link keeps the review prompt from reappearing on later
	/// visits.
	/// </summary>
	void toreview() {
		PlayerPrefs.SetInt("REVIEW", 1);
		Application.OpenURL(ReviewURL);
		Lobby_State = 0;
	}
}

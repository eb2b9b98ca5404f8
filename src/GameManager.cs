/*
 * Runs one play session. Awake reads PlayerPrefs to choose between the tutorial, infinity mode
 * (stage 5), defence mode (stage 6) or a kill-count mission, and sets the mission text, reward and
 * countdown. Start then applies auto-fire, sensitivity and the score or timer label. Each frame,
 * Update advances the tutorial, checks mission conditions, runs the defence countdown and acts on
 * `state`. The GameOver coroutine tallies the material blocks collected, credits them, shows the
 * result panel and freezes time. Quit, GameOverQuit and Restart add kills, play time and gold to
 * the shared DataManagers save before loading another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Cached scene instance behind the Instance property. It is cleared when this object is
	/// destroyed or the app quits, so a reloaded scene looks up the new object instead of keeping a
	/// destroyed one.
	/// </summary>
	private static GameManager instance;
	public bool testMode = false;

	[HideInInspector]
	public bool stop = true;

	/// <summary>
	/// Update dispatches on this value every frame. SetStartMessage switches it to PLAY four
	/// seconds after Start. ClearMission and DefenceModeMissionClear set MISSIONCLEAR, and Pause
	/// and PauseTutorial set PAUSE.
	/// </summary>
	public GAME_STATE state;

	public UnityAds_CymelixInGame UNITYAD;
	public GameObject ADButton;
	public GameObject doubleGoldSprite;
	public GameObject adBulletButton;

	[HideInInspector]
	public bool adBulletFlag = false;
	[HideInInspector]
	private bool getBulletAD = false;
	
	public UIPanel tutorialPanel;
	public UIPanel miniGunUI;
	public UILabel beaconHealth;
	public UIPanel pausePanel;
	public UISprite fireButton;
	public bool defenceMode = false;
	
	/// <summary>
	/// Seconds left on the defence-mode countdown. Awake sets it per difficulty, StartTimer resets
	/// it, and Update decrements it and derives minutes and seconds from it for the label
	/// coroutine.
	/// </summary>
	float timeLeft = 0.0f;
	float minutes;
	float seconds;

	public UISlider sensitivitySlider = null;
	public UILabel sensitivityLabel = null;
	public float sensitivityValue = 0;
	/// <summary>
	/// Upper end of the sensitivity scale. The slider's 0..1 value maps linearly onto 0..this
	/// value, which Awake sets to 20.
	/// </summary>
	private float maximumSensitivityValue = 0;

	public GunHandler gunHandler;

	public UILabel coinLabel;
	public UISprite coinSprite;

	public UILabel scoreLabel;
	private int clipCount = 0;
	private int allBulletCount = 0;
	public UILabel bulletLabel;
	public UISprite bulletSprite;

	/// <summary>
	/// Kills this session. It feeds the score label, the mission and boss thresholds, the
	/// leaderboard score and the saved lifetime kill total.
	/// </summary>
	public int killCount = 0;
	public int goldCount = 0;
	/// <summary>
	/// Whole seconds since the level loaded. It is captured when results are computed or when
	/// leaving mid-game, then added to the saved play-time total.
	/// </summary>
	public long playTime = 0;

	public UIPanel resultPanel;
	public UILabel monsterCountLabel;
	public UILabel goldCountLabel;
	public UILabel rewardLabel;
	public UILabel rewardGoldLabel;
	public UILabel playTimeLabel;

	private float timer = 0.0f;

	/// <summary>
	/// Once set by the OVER case, Update returns at its first line, so the result logic runs only
	/// once.
	/// </summary>
	public bool gameOverFlag = false;

	/// <summary>
	/// Lazily finds the component on the scene object named "GameManager". If no object has that
	/// name, GameObject.Find returns null and the GetComponent call throws.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = GameObject.Find( "GameManager" ).GetComponent<GameManager>();
			}
			return instance;				
		}					
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	void OnDestroy()
	{
		instance = null;
	}

	//////////////////////////////////////////////
	//FPS CONTROLLER
	//////////////////////////////////////////////
	
	public FPTController fptController;
	public FPTMouseLook fptMouseLookX ;
	public FPTMouseLook fptMouseLookY ;
	public PlayerHealth playerHealth;
	public Animator playerAnim ;
	public bool checkGround = false;
	public bool addGrenade;
	public bool throwGrenade;
	public float grenadeTime = 0.0f;
	public AudioClip changeWeaponClip = null;

	/// <summary>
	/// Copy of the S_STAGE preference used to pick the leaderboard and the result-panel sprites.
	/// Unlike stageNumber, testMode does not override it.
	/// </summary>
	public int stage = 0;
	public bool autoFire = false;

	private float myValue;

	//////////////////////////////////////////////
	//Result View 
	//////////////////////////////////////////////
	
	public UISprite missionClearSprite;
	public UISprite gameOverSprite;
	public AudioClip gameOverClip ;
	
	// Achievement
	public GameObject kill20Zombies = null;
	public GameObject killBoss = null;

	//SOUNDS
	private AudioSource gameManageAudio = null;

	//Shadow
	public GameObject shadowLight;
	public UILabel shadowLabel;
	public UISprite shadowOnButton;
	public UISprite shadowOffButton;
	
	//BGM
	public AudioSource mainBgm = null;
	public UISprite bgmOnButton;
	public UISprite bgmOffButton;
	
	//FX
	public UISprite effectOnButton;
	public UISprite effectOffButton;

	//block
	private int m0 = 0, m1 = 0, m2 = 0, m3 = 0 , m4 = 0, m5 = 0 , m6 = 0, m10 = 0, m15 = 0 , m20 = 0;
	/// <summary>
	/// Names of the material blocks picked up this session, such as "m3". The digits after the
	/// first character index MAT_Have when the blocks are credited.
	/// </summary>
	public List<string> blocks = new List<string>();
	public Vector3 damagePos;

	public UISprite m2Blcok;
	public UISprite m4Blcok;
	public UISprite m6Blcok;
	public UILabel m1Label;
	public UILabel m2Label;
	public UILabel m3Label;
	public UILabel m4Label;
	public UILabel m5Label;
	public UILabel m6Label;

	//////////////////////////////////////////////
	//Tutorial
	//////////////////////////////////////////////

	[HideInInspector]
	public bool tutorialMode = false; 

	public GameObject pauseUI;
	public GameObject topUI;
	public GameObject healthUI;
	public GameObject goldUI;
	public GameObject bulletUI;
	public GameObject buttonUI;
	public GameObject itemSelectUI;
	public GameObject autoTargetUI;
	public GameObject scoreUI;
	[HideInInspector]
	public bool firstTutorial = false;
	[HideInInspector]
	public bool secondTutorial = false;
	[HideInInspector]
	public bool thirdTutorial = false;
	[HideInInspector]
	public bool fourthTutorial = false;
	[HideInInspector]
	public bool fifthTutorial = false;

	//first
	public GameObject gate1;
	public GameObject gate2;
	/// <summary>
	/// One-shot latches like this one and the ones that follow make each tutorial transition in
	/// CheckTutorialDone fire once, even though the Done flags stay true.
	/// </summary>
	bool first = false;
	public GameObject sensitivityWarningLabel;
	public GameObject firstLabel;
	public GameObject checkLeft;
	public GameObject checkRight;
	[HideInInspector]
	public bool firstTutorialDone = false;
	[HideInInspector]
	public bool leftCheck = false;
	[HideInInspector]
	public bool rightCheck = false;

	//second
	bool second1 = false;
	bool second2 = false;
	public GameObject second1Label;
	public GameObject second2Label;
	[HideInInspector]
	public bool second1TutorialDone = false;
	[HideInInspector]
	public bool second2TutorialDone = false;
	[HideInInspector]
	public bool moving1Check = false;
	[HideInInspector]
	public bool moving2Check = false;
	public GameObject second1CheckBox;
	public GameObject second2CheckBox;

	//third
	bool third1 = false;
	bool third2 = false;
	public GameObject thirdLabel;
	public GameObject third2Label;
	public GameObject third2_1Sprite;
	public GameObject third2_2Sprite;
	public GameObject third3Label;
	public GameObject third3_1Sprite;
	[HideInInspector]
	public bool third1TutorialDone = false;
	[HideInInspector]
	public bool third2TutorialDone = false;
	[HideInInspector]
	public bool getBullet = false;
	[HideInInspector]
	public bool getMainGun = false;
	[HideInInspector]
	public bool getSecondaryGun = false;
	[HideInInspector]
	public bool getMeleeWeapon = false;
	[HideInInspector]
	public bool getGrenade = false;
	[HideInInspector]
	public bool firstReload = false;

	//fourth
	bool fourth = false;
	public GameObject fourthLabel;
	public GameObject autoTargetLabel;
	public GameObject autoTargetArrow;
	[HideInInspector]
	public bool fourthTutorialStart = false;
	[HideInInspector]
	public bool fourthTutorialDone = false;
	[HideInInspector]
	public int waveCount = 0;
	public GameObject getGemLabel;

	//////////////////////////////////////////////
	//Mission Mode
	//////////////////////////////////////////////

	public GameObject missionPopUp;
	public UILabel missionLabel;
	public MissionManager missionMgr;
	public int stageNumber = 0;
	public int stageLevel = 0;
	public int stageMission = 0;
	public int stageReward = 0;
	/// <summary>
	/// Set when Update handles MISSIONCLEAR. It stops further Updates, shows the reward on the
	/// result panel, and adds stageReward to gold on exit.
	/// </summary>
	private bool missionClearFlag = false;

	//////////////////////////////////////////////
	//Boss Mode
	//////////////////////////////////////////////

	[HideInInspector]
	public bool bossModeOn = false;
	[HideInInspector]
	public bool extremeModeOn = false;
	[HideInInspector]
	public bool bossAlertFlag = false;
	public GameObject bossAlertLabel = null;
	/// <summary>
	/// Raised by one each time the kill threshold is reached in extreme or infinity play.
	/// </summary>
	public int bossLevelForExtremeMode = 1;
	/// <summary>
	/// Kill interval for periodic boss waves. With 20, the kill counts 20, 40, 60 and so on trigger
	/// a wave.
	/// </summary>
	public int extremeModeKillCount = 20;
	public int bossDropItemCount = 0;
	public AudioClip bossAlertSound = null;

	//////////////////////////////////////////////
	//Infinity Mode
	//////////////////////////////////////////////
	public bool infinityMode = false;

	//////////////////////////////////////////////
	//Defence Mode
	//////////////////////////////////////////////
	[HideInInspector]
	public bool defenceModeBossOn = false;
	[HideInInspector]
	public int defenceModeBossCount = 0;

	/// <summary>
	/// Set when easy defence mode is cleared while weapon slot 10 is not yet owned. GameOver then
	/// opens the mini-gun panel.
	/// </summary>
	private bool miniGunFlag = false;

	/// <summary>
	/// Picks the game mode from PlayerPrefs before any Start runs. The mode flags, stageNumber,
	/// stageMission and timeLeft set here are read by Start and Update.
	/// </summary>
	void Awake() {
		//////////////////////////////////////////////
		//Tutorial UI SETTINGS  
		//////////////////////////////////////////////

		if(PlayerPrefs.GetInt("Tutorial") == 0 && testMode == false){
			tutorialMode = true;

			pauseUI.SetActive(false);
			topUI.SetActive(false);
			healthUI.SetActive(false);
			goldUI.SetActive(false);
			bulletUI.SetActive(false);
			buttonUI.SetActive(false);
			itemSelectUI.SetActive(false);

			PlayerPrefs.SetFloat("SENSITIVITY", 10.0f);
			PlayerPrefs.Save();
			if(PlayerPrefs.GetInt("autoFire") == 1) {
				PlayerPrefs.SetInt("autoFire", 0);
			}
			Debug.Log("Tutorial Mode");
		}
		else{
			bossAlertFlag = false;

			// Values 5 and 6 select infinity and defence mode. Any other value is used as an index
			// into missionMgr.missionManager.
			stageNumber = PlayerPrefs.GetInt("S_STAGE");
			Debug.Log("Stage Number = " + stageNumber);
			stageLevel = PlayerPrefs.GetInt("Difficulty");

			// testMode forces easy defence mode, whatever the saved stage.
			if(testMode){
			stageNumber = 6;
			stageLevel = 0;
			}

			//Spawn Mode
			if(stageNumber == 5){
				infinityMode = true;
				missionLabel.text = "Kill Zombies And Survive!";
			}
				
			else if(stageNumber == 6){
				defenceMode = true;
				
				// Difficulty sets the reward and countdown length. For example, level 2 gives 600
				// s, shown as 10:00. Only level 0 picks its text from the Language preference (0
				// to 4); any other language value leaves the label text unchanged.
				switch (stageLevel) {
				case 0:
					//EasyPlayer
					stageReward = 5000;
					timeLeft = 480.0f;
					switch(PlayerPrefs.GetInt("Language")){
					case 0:
						missionLabel.text = "Protect Beacon during 8 minutes And Survive!";
						break;
					case 1:
						missionLabel.text = "정화기를 8분동안 보호하고 살아남으시오!";
						break;
					case 2:
						missionLabel.text = "8分の間、浄化器を守って生き残ろう!";
						break;
					case 3:
						missionLabel.text = "防守净化器8分钟, 要生存到最后时刻!";
						break;
					case 4:
						missionLabel.text = "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!";
						break;
					}
					break;
				case 1:
					//EasyPlayer
					stageReward = 7500;
					timeLeft = 480.0f;
					missionLabel.text = "Protect Beacon And Survive!";
					break;
				case 2:
					//NormalPlayer
					stageReward = 9000;
					timeLeft = 600.0f;
					missionLabel.text = "Protect Beacon And Survive!";
					break;
				case 3:
					//HardPlayer
					stageReward = 10500;
					timeLeft = 540.0f;
					missionLabel.text = "Protect Beacon And Survive!";
					break;
				case 4:
					//LastPlayer
					stageReward = 15000;
					timeLeft = 600.0f;
					missionLabel.text = "Protect Beacon And Survive!";
					break;
				}
		}
		else{
			infinityMode = false;
			defenceMode = false;

			// Levels 0 to 2 take the kill target and reward from the mission table for this stage.
			// Level 3 sets no kill target, so stageMission stays 0, and relies on the periodic
			// boss waves in CheckMission.
			switch (stageLevel) {
				case 0:
					//Boss Drop Item(AMMOBOX)
					bossDropItemCount = 2;
					//EasyPlayer
					stageMission = missionMgr.missionManager[stageNumber].easy.mission;
					stageReward = missionMgr.missionManager[stageNumber].easy.reward;
					Debug.Log("Easy Mode - " + missionMgr.missionManager[stageNumber].stageName + ", Reward - " + stageReward);
					missionLabel.text = "Kill " + stageMission + " Zombies And Survive!";
					break;
				case 1:
					//Boss Drop Item(AMMOBOX)
					bossDropItemCount = 2;
					//NormalPlayer
					stageMission = missionMgr.missionManager[stageNumber].noraml.mission;
					stageReward = missionMgr.missionManager[stageNumber].noraml.reward;
					Debug.Log("Normal Mode - " + missionMgr.missionManager[stageNumber].stageName + ", Reward - " + stageReward);
					missionLabel.text = "Kill " + stageMission + " Zombies And Survive!";
					break;
				case 2:
					//Boss Drop Item(AMMOBOX)
					bossDropItemCount = 3;
					//HardPlayer
					stageMission = missionMgr.missionManager[stageNumber].hard.mission;
					stageReward = missionMgr.missionManager[stageNumber].hard.reward;
					Debug.Log("Hard Mode - " + missionMgr.missionManager[stageNumber].stageName + ", Reward - " + stageReward);
					missionLabel.text = "Kill " + stageMission + " Zombies And Survive!";
					break;
				case 3:
						Debug.Log("Extreme Mode");
						//Boss Drop Item(AMMOBOX)
						bossDropItemCount = 3;
						//LastPlayer
						missionLabel.text = "Kill Zombies And Survive!";
						break;
				}
			}
		}
		
		//SOUND
		if (PlayerPrefs.GetInt("bgmoff") == 0) {
			BGMOn ();
		} else {
			BGMOff ();
		}
		
		if (PlayerPrefs.GetInt("effectoff") == 0) {
			EffectOn();
		}else {
			EffectOff();
		}
		
		// A missing Shadow key reads 0, so shadows are off unless they were switched on before.
		if (PlayerPrefs.GetInt("Shadow") == 0) {
			ShadowOff();
		} else {
			ShadowOn();
		}
		
		stage = PlayerPrefs.GetInt("S_STAGE");
		
		gameManageAudio = GetComponent<AudioSource>();

		// Sensitivity is stored on a 0..20 scale. A missing or non-positive value is reset to 10,
		// which puts the slider at 10 / 20 = 0.5.
		maximumSensitivityValue = 20.0f;
		float sensitivity = PlayerPrefs.GetFloat("SENSITIVITY");
		if(sensitivity <=0 )
		{
			sensitivity = 10.0f;
			PlayerPrefs.SetFloat("SENSITIVITY",sensitivity);
			PlayerPrefs.Save();
			sensitivityValue = sensitivity;
		}
		else
		{
			sensitivityValue = PlayerPrefs.GetFloat("SENSITIVITY");
		}


		sensitivitySlider.value = sensitivityValue / maximumSensitivityValue;

		PlayerPrefs.Save();

		// Only the first step is started here. Later steps are chained by CheckTutorialDone.
		if(tutorialMode == true){
			StartCoroutine(FirstTutorial());
		}
	}
					
	/// <summary>
	/// Called every Update. Other components set the *Done flags; each satisfied flag hides its
	/// step's UI, starts the next step and sets its latch. The chain runs first, second1, second2
	/// (opens gate1), third1, third2 (opens gate2), fourth, then the well-done message. If several
	/// flags become true together, several steps advance in the same frame.
	/// </summary>
	private void CheckTutorialDone()
	{
		if (tutorialMode == true) {
						//tutorial 1
						if(firstTutorialDone == true && first == false){
							firstLabel.SetActive(false);
							Destroy(checkLeft);
							Destroy(checkRight);
							StartCoroutine(Second1Tutorial());
							first = true;
						}
						//tutorial 2
						if(second1TutorialDone == true && second1 == false){
							second1Label.SetActive(false);
							Destroy(second1CheckBox);
							StartCoroutine(Second2Tutorial());
							second1 = true;
						}
						if(second2TutorialDone == true && second2 == false){
							second2Label.SetActive(false);
							Destroy(second2CheckBox);
							gate1.GetComponent<Animation>().Play("Open");
							sensitivityWarningLabel.SetActive(false);
							StartCoroutine(ThirdTutorial());
							second2 = true;
						}
						//tutorial 3
						if(third1TutorialDone == true && third1 == false){
							third2Label.SetActive(false);
							third2_1Sprite.SetActive(false);
							third2_2Sprite.SetActive(false);
							StartCoroutine(Third2Tutorial());
							third1 = true;
						}
						if(third2TutorialDone == true && third2 == false){
							third3Label.SetActive(false);
							third3_1Sprite.SetActive(false);
							gate2.GetComponent<Animation>().Play("Open");
							StartCoroutine(FourthTutorial());
							third2 = true;
						}
						if(fourthTutorialDone == true && fourth == false){
							autoTargetLabel.SetActive(false);
							autoTargetArrow.SetActive(false);
							fourth = true;
							StartCoroutine(ShowWellDone());
						}
			}
	}

	/// <summary>
	/// Shows the gem message, waits 1 s in scaled time, then finishes the tutorial.
	/// </summary>
	IEnumerator ShowWellDone()
	{
		if (fourth == true) {
						getGemLabel.SetActive(true);
						yield return new WaitForSeconds (1.0f);
						StartCoroutine (TutorialDone ());
				}
	}

	/// <summary>
	/// Grants 20 gems, saves, and marks the tutorial finished so the next Awake skips it. After 1.5
	/// s it loads the lobby scene.
	/// </summary>
	IEnumerator TutorialDone()
	{
		Singleton<DataManagers>.Instance.gameData.GEM += 20;
		Singleton<DataManagers>.Instance.SaveData ();
		PlayerPrefs.SetInt ("Tutorial", 1);
		PlayerPrefs.SetInt ("autoFire", 0);
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("Lobby");
	}

	/// <summary>
	/// Each step coroutine only shows its label and yields once. Completing the step depends on the
	/// flags checked in CheckTutorialDone.
	/// </summary>
	IEnumerator FirstTutorial()
	{
		firstLabel.SetActive(true);
		yield return null;
	}

	IEnumerator Second1Tutorial()
	{
		second1Label.SetActive(true);
		yield return null;
	}

	IEnumerator Second2Tutorial()
	{
		second2Label.SetActive(true);
		yield return null;
	}

	IEnumerator ThirdTutorial()
	{
		thirdLabel.SetActive(true);
		yield return null;
	}

	IEnumerator Third1Tutorial()
	{
		Debug.Log("3-2");
		third3Label.SetActive(true);
		yield return null;
	}

	IEnumerator Third2Tutorial()
	{
		third3Label.SetActive(true);
		third3_1Sprite.SetActive(true);
		yield return null;
	}
	
	IEnumerator FourthTutorial()
	{
		fourthLabel.SetActive(true);
		// Lets other components know the auto-target step has begun.
		fourthTutorialStart = true;
		yield return null;
	}

	/// <summary>
	/// Sets the countdown and starts the label refresher. The countdown itself is decremented in
	/// Update.
	/// </summary>
	public void StartTimer(float from){
		stop = false;
		timeLeft = from;
		StartCoroutine(updateCoroutine());
	}
	
	/// <summary>
	/// Redraws the label every 0.2 s from the minutes and seconds computed in Update. For example,
	/// 125.4 s left gives minutes 2 and seconds 5.4, displayed as "2:05". The loop ends once stop
	/// is set.
	/// </summary>
	IEnumerator updateCoroutine(){
		while(!stop) {
			scoreLabel.text = string.Format("{0:0}:{1:00}",minutes,seconds);
			yield return new WaitForSeconds(0.2f);
		} 
	}
	
	/// <summary>
	/// Runs after every Awake, so the mode chosen there is already known. It resets per-session
	/// counters, applies auto fire and sensitivity, and sets up the score display.
	/// </summary>
	void Start() 
	{
		Application.targetFrameRate = 60; 
		blocks.Clear();

		m0 = 0;
		m1 = 0;
		m2 = 0;
		m3 = 0;
		m4 = 0;
		m5 = 0;
		m6 = 0;
		m10 = 0;
		m15 = 0;
		m20 = 0;

		//AutoFire
		if(PlayerPrefs.GetInt("autoFire") == 0){
			autoFire = false;
		}
		else{
			autoFire = true;
		}

		// The auto-fire indicator is looked up by the object name "Auto_Background". The manual
		// fire button is hidden while auto fire is on. In tutorial mode these HUD elements were
		// already hidden by Awake.
		if(tutorialMode == false){
			if (autoFire == true)
			{
				GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_On1";
				fireButton.gameObject.SetActive(false);
			}else{
				GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_Off1";
				fireButton.gameObject.SetActive(true);
			}
			adBulletButton.SetActive(false);
		}

		// The same sensitivity is applied to both touch-look axes.
		FPTouchControllerNGUI.instance.Sensitivity = new Vector2(sensitivityValue, sensitivityValue);

		// Infinity and extreme modes show the plain kill count, defence mode starts the countdown
		// instead, and mission modes show kills against the target, for example "0/30".
		if(stageNumber == 5){
			scoreLabel.text = killCount.ToString();
		}
		else if(stageNumber == 6){
			StartTimer(timeLeft);
		}
		else if(stageLevel == 3){
			scoreLabel.text = killCount.ToString();
		}
		else{
			scoreLabel.text = killCount.ToString() + "/" + stageMission.ToString();
		}

		SetShadowUI();
		StartCoroutine("SetStartMessage");
	}
	
	/// <summary>
	/// Keeps the intro sprites up for 4 s before switching to PLAY. Until then, Update's switch
	/// runs with whatever state the inspector set.
	/// </summary>
	IEnumerator SetStartMessage()
	{
		yield return new WaitForSeconds(4.0f);
		gameOverSprite.gameObject.SetActive(false);
		if(tutorialMode == false){
			missionClearSprite.gameObject.SetActive(false);
		}
		state = GAME_STATE.PLAY;
	}
	
	public void FinishiKillLabel()
	{
		StartCoroutine(SetKillLabel());
	}
	
	/// <summary>
	/// After 1 s it rewinds the fade tween and hides the banner, so the next activation replays the
	/// fade from the start.
	/// </summary>
	IEnumerator SetKillLabel()
	{
		yield return new WaitForSeconds(1.0f);
		kill20Zombies.GetComponent<TweenAlpha>().ResetToBeginning();
		kill20Zombies.GetComponent<TweenAlpha>().enabled = true;
		kill20Zombies.SetActive(false);
	}
	
	public void FinishiBossKillLabel()
	{
		StartCoroutine(SetBossKillLabel());
	}
	
	IEnumerator SetBossKillLabel()
	{
		yield return new WaitForSeconds(1.0f);
		killBoss.GetComponent<TweenAlpha>().ResetToBeginning();
		killBoss.GetComponent<TweenAlpha>().enabled = true;
		killBoss.SetActive(false);
	}
	
	public void FinishPopUp()
	{
		StartCoroutine(MissionPopUp());
	}
	
	/// <summary>
	/// Hides the mission popup after 1 s and refreshes the gold and score labels.
	/// </summary>
	IEnumerator MissionPopUp()
	{
		yield return new WaitForSeconds(1.0f);
		missionPopUp.SetActive(false);
		UpdateStatusLabel();
	}
	
	/// <summary>
	/// Fires when killCount is a nonzero multiple of extremeModeKillCount, but only while
	/// extremeModeOn is false. The flag keeps it from firing on every frame the count stays at that
	/// multiple.
	/// </summary>
	private void CheckInfinityModeMission()
	{
		if(killCount > 0 && killCount % extremeModeKillCount == 0 && extremeModeOn == false){
			Debug.Log("Kill_Count - " + killCount);
			bossLevelForExtremeMode++;
			Debug.Log("bossLevelForExtremeMode - " + bossLevelForExtremeMode);
			extremeModeOn = true;
			
			kill20Zombies.SetActive(true);
		}
	}
	
	/// <summary>
	/// Update calls this only while bossModeOn is false, so setting bossModeOn here stops repeated
	/// alerts. Levels 0 to 2 trigger once killCount reaches stageMission, for example on the kill
	/// that makes 30 of 30. Level 3 triggers at each nonzero multiple of extremeModeKillCount.
	/// </summary>
	private void CheckMission()
	{
		if(infinityMode || defenceMode){
			return;
		}
		switch(stageLevel){
		case 0:
			if( killCount >= stageMission)
			{
				bossAlertLabel.SetActive(true);
				// An AudioSource priority of 0 is the most important in Unity, so the alert is not
				// dropped when many voices play.
				audio.priority = 0;
				audio.PlayOneShot(bossAlertSound, 1.0f);
				bossAlertFlag = true;
				bossModeOn = true;
			}
			break;
		case 1:
			if( killCount >= stageMission)
			{
				bossAlertLabel.SetActive(true);
				audio.priority = 0;
				audio.PlayOneShot(bossAlertSound, 1.0f);
				bossAlertFlag = true;
				bossModeOn = true;
			}
			break;
		case 2:
			if( killCount >= stageMission)
			{
				bossAlertLabel.SetActive(true);
				audio.priority = 0;
				audio.PlayOneShot(bossAlertSound, 1.0f);
				bossAlertFlag = true;
				bossModeOn = true;
			}
			break;
		case 3:
			if(killCount > 0 && killCount % extremeModeKillCount == 0){
				bossAlertLabel.SetActive(true);
				audio.PlayOneShot(bossAlertSound, 1.0f);
				bossAlertFlag = true;
				bossModeOn = true;
				bossLevelForExtremeMode++;

				kill20Zombies.SetActive(true);
			}
			break;
		}
	}
	
	/// <summary>
	/// Called from Update when the countdown reaches zero. It records the cleared difficulty in
	/// save data, except level 3, which uses its own preference key, and level 4, which records
	/// nothing. The MISSIONCLEAR case later in the same Update sets missionClearFlag, so this runs
	/// once.
	/// </summary>
	public void DefenceModeMissionClear()
	{
		state = GAME_STATE.MISSIONCLEAR;
		switch(stageLevel){
			case 0:
				Singleton<DataManagers>.Instance.gameData.easy[stageNumber] = true;
				if (!Singleton<DataManagers>.Instance.gameData.W1_Have [10]) {
					miniGunFlag = true;
				}
				break;
			case 1:
				Singleton<DataManagers>.Instance.gameData.normal[stageNumber] = true;
				break;
			case 2:
				Singleton<DataManagers>.Instance.gameData.hard[stageNumber] = true;
				break;
			case 3:
				PlayerPrefs.SetInt("DefenceModeLevel5",1);
				break;
		}
		
		Singleton<DataManagers>.Instance.SaveData();
	}
	
	
	/// <summary>
	/// Records a cleared difficulty and saves. On easy, stages 0 to 4 unlock the StageClear entries
	/// 1, 2, 3, 4 and 7 in that order. On hard, stage 7 also sets StageClear[6]. Level 3 records
	/// nothing but still moves to MISSIONCLEAR.
	/// </summary>
	public void ClearMission()
	{
		bossAlertLabel.SetActive(false);
		
		switch(stageLevel){
		case 0:
			Debug.Log("StageNumober - " + stageNumber);
			Singleton<DataManagers>.Instance.gameData.easy[stageNumber] = true;
			switch(stageNumber){
			case 0:
				Singleton<DataManagers>.Instance.gameData.StageClear[1] = 1;
				Debug.Log("Military Open");
				break;
			case 1:
				Singleton<DataManagers>.Instance.gameData.StageClear[2] = 1;
				Debug.Log("Desert Open");
				break;
			case 2:
				Singleton<DataManagers>.Instance.gameData.StageClear[3] = 1;
				Debug.Log("Warehouse Open");
				break;
			case 3:
				Singleton<DataManagers>.Instance.gameData.StageClear[4] = 1;
				Debug.Log("Factory Open");
				break;
			case 4:
				Singleton<DataManagers>.Instance.gameData.StageClear[7] = 1;
				Debug.Log("BlockadeCity Open");
				break;
			}
			Debug.Log("Saved");
			Singleton<DataManagers>.Instance.SaveData();
			
			break;
		case 1:
			Singleton<DataManagers>.Instance.gameData.normal[stageNumber] = true;
			Singleton<DataManagers>.Instance.SaveData();
			break;
		case 2:
			if(stageNumber == 7){
				Debug.Log("Clear Factory Hard Mode");
				Singleton<DataManagers>.Instance.gameData.StageClear[6] = 1;
				Debug.Log("Line of Defence ");
			}
			Singleton<DataManagers>.Instance.gameData.hard[stageNumber] = true;
			Singleton<DataManagers>.Instance.SaveData();
			break;
		}
		
		state = GAME_STATE.MISSIONCLEAR;
	}
	
	/// <summary>
	/// A GameEFFECT value of 0 means effects are on. The same clip and the same GameOver coroutine
	/// are used for both winning and losing.
	/// </summary>
	public void showMissionClearMessage()
	{
		missionClearSprite.gameObject.SetActive(true);
		if(PlayerPrefs.GetInt("GameEFFECT") == 0) {
			gameManageAudio.PlayOneShot(gameOverClip);
		}
		StartCoroutine("GameOver");
	}
	
	/// <summary>
	/// The order of work matters: exit after a result, advance the tutorial, check missions, run
	/// the defence countdown, act on state, then handle the back key.
	/// </summary>
	void Update () {

		if(gameOverFlag || missionClearFlag) 
		return;

		CheckTutorialDone ();

		// Infinity and defence modes have no kill target, so they skip CheckMission.
		if(infinityMode || defenceMode){
		}
		else{
			if(tutorialMode == false && bossModeOn == false)
			{
				CheckMission();
			}
		}
		
		if(infinityMode == true && tutorialMode == false){
			CheckInfinityModeMission();
		}
		
		if(defenceMode == true)
		{
			if(stop)
				return;
			
			// While paused, Time.timeScale is 0, so deltaTime is 0 and the countdown holds.
			timeLeft -= Time.deltaTime;
			
			minutes = Mathf.Floor(timeLeft / 60);
			seconds = timeLeft % 60; 

			// Without this clamp, a remainder such as 59.7 would round to "60" in the label's
			// {1:00} format.
			if(seconds > 59) 
				seconds = 59;
			
			// minutes goes negative once timeLeft drops below zero. The display is zeroed and the
			// label loop stops.
			if(minutes < 0){
				stop = true;
				minutes = 0;
				seconds = 0;
			}
			
			// Every nonzero multiple of 20 in defenceModeBossCount raises the boss flag. Nothing
			// in this class lowers it again.
			if(defenceModeBossCount > 0 && defenceModeBossCount % 20 == 0)
			{
				defenceModeBossOn = true;
			}
			
			if(timeLeft <= 0f)
			{
				DefenceModeMissionClear();
				Debug.Log("Defence Mode Success");
			}
		}
		
		// PLAY re-enables movement and look on every frame and refreshes the ammo HUD. Outside the
		// tutorial, PAUSE reapplies Pause on every frame, keeping time frozen. OVER and
		// MISSIONCLEAR build the results once, because the flag they set makes the next Update
		// exit early.
		switch(state)
		{
		case GAME_STATE.PLAY:
			fptController.enabled = true;
			fptMouseLookX.enabled = true;
			fptMouseLookY.enabled = true;
			AmmoCountGUI ();
			break;
		case GAME_STATE.PAUSE:
			
			fptController.enabled = false;
			fptMouseLookX.enabled = false;
			fptMouseLookY.enabled = false;
			if(tutorialMode == false){
				Pause();
			}
			break;
		case GAME_STATE.OVER:
			UpdateResultLabel();
			gameOverFlag = true;
			break;
		case GAME_STATE.MISSIONCLEAR:
			missionClearFlag = true;
			UpdateResultLabel();
			showMissionClearMessage();
			break;
		}
		
		// On Android, KeyCode.Escape is the back button. In the tutorial it opens the tutorial
		// panel; otherwise it toggles between pause and play.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(tutorialMode == true){
				PauseTutorial();
				Debug.Log("TutorialPause");
			}
			else if(state == GAME_STATE.PAUSE){
				Resume();
				Debug.Log("Resume");
			}
			
			else if(state == GAME_STATE.PLAY){
				Pause();
				Debug.Log("pause");
			}
		}
	}

	/// <summary>
	/// One latch for each width step of the gold number, so each coin-icon shift happens only once.
	/// </summary>
	private bool flag1 = false;
	private bool flag2 = false;
	private bool flag3 = false;
	private bool flag4 = false;


	/// <summary>
	/// Refreshes the gold and score labels. The coin icon moves left as the gold text gains digits:
	/// 20 units at two digits, 25 at three, 25 at four and 30 at five. A count that climbs step by
	/// step to 1000 has moved it 70 units in total.
	/// </summary>
	public void UpdateStatusLabel()
	{
		string goldText = goldCount.ToString();
		coinLabel.text = goldText;

		if(goldText.Length > 1 && goldText.Length < 3 && flag1 == false){
			coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -20.0f, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
			flag1 = true;
			Debug.Log("!");
		}
		else if(goldText.Length > 2 && goldText.Length < 4 && flag2 == false){
			coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -25.0f, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
			flag2 = true;
			Debug.Log("!!");
		}

		else if(goldText.Length > 3 && goldText.Length < 5 && flag3 == false){
			coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -25.0f, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
			flag3 = true;
			Debug.Log("!!!");
		}

		else if(goldText.Length > 4 && goldText.Length < 6 && flag4 == false){
			coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -30.0f, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
			flag4 = true;
			Debug.Log("!!!!");
		}

		if(stageNumber == 5)
		{
			scoreLabel.text = killCount.ToString();
		}
		else if(stageNumber == 6)
		{
			// In defence mode the score label shows the timer and is owned by updateCoroutine.
			return;
		}
		else if(stageLevel == 3){
			scoreLabel.text = killCount.ToString();
		}
		else{
			scoreLabel.text = killCount.ToString() + "/" + stageMission.ToString();
		}
	}

	/// <summary>
	/// Fills the result panel and captures playTime. The stage reward is shown only after a clear.
	/// The kill count is also submitted to the leaderboard.
	/// </summary>
	void UpdateResultLabel()
	{
		monsterCountLabel.text = killCount.ToString();
		goldCountLabel.text = goldCount.ToString();

		if(missionClearFlag){
			rewardGoldLabel.text = stageReward.ToString();
		}

		playTime = (long)Time.timeSinceLevelLoad;
		playTimeLabel.text = ConvertTime(playTime);
		SendGameResult ();
	}



	/// <summary>
	/// Submits only when the player is signed in. Stages 0 to 7 each have their own leaderboard;
	/// any other stage submits nothing.
	/// </summary>
	void SendGameResult()
	{
		if(PlayGameServices.isSignedIn())
		{
			switch(stage)
			{
			case 0:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_0", killCount);
				break;
			case 1:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_1", killCount);
				break;
			case 2:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_2", killCount);
				break;
			case 3:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_3", killCount);
				break;
			case 4:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_4", killCount);
				break;	
			case 5:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_5", killCount);
				break;
			case 6:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_6", killCount);
				break;
			case 7:
				PlayGameServices.submitScore("LEADERBOARD_ID_STAGE_7", killCount);
				break;
			}
		}
	}
	

	/// <summary>
	/// Formats seconds as hh:mm:ss. For example, 3725 gives hour 1, 125 % 3600 / 60 = 2 and 5,
	/// producing "01:02:05".
	/// </summary>
	string ConvertTime(long time)
	{
		long hour = 0;
		long min = 0;
		long sec = 0;
		
		hour = time/3600;
		min = (time%3600)/60;
		sec = (time%3600)%60;
		
		string timeString = hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
		
		return timeString;
	}

	/// <summary>
	/// Marks weapon slot 10 as owned and saves, so later easy defence clears no longer set
	/// miniGunFlag.
	/// </summary>
	public void CloseMiniGunUI()
	{
		Debug.Log("Close Minigun Panel");
		Singleton<DataManagers>.Instance.gameData.W1_Have [10] = true;
		Singleton<DataManagers>.Instance.SaveData ();
		miniGunUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Toggles auto fire, swaps the indicator sprite and fire button, and stores 1 or 0 so Start
	/// restores the setting next session.
	/// </summary>
	public void AutoFire() {
		
		autoFire = !autoFire;
		if (autoFire == true)
		{
			GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_On1";
			fireButton.gameObject.SetActive(false);
		}else{
			GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_Off1";
			fireButton.gameObject.SetActive(true);
		}
		
		int num;
		if(autoFire == true){
			num = 1;
		}else{
			num = 0;
		}
		
		PlayerPrefs.SetInt("autoFire",num);
	}

	/// <summary>
	/// Runs on every PLAY frame. A negative reserve is clamped to 0, and the label shows clip and
	/// reserve, for example "12/60". The ad ammo button appears only for a non-melee weapon whose
	/// clip and reserve are both empty, before the ad refill has been used, and only when an ad is
	/// ready. If no ad is ready, the button is left as it is.
	/// </summary>
	public void AmmoCountGUI() {
		if(gunHandler.wType == WEAPON_TYPE.PRIMARY_WEAPON || gunHandler.wType == WEAPON_TYPE.SECONDARY_WEAPON || gunHandler.wType == WEAPON_TYPE.MELEE_WEAPON) {
			if(gunHandler.GetCurrentWeapon().allBulletCount <= 0) {
				gunHandler.GetCurrentWeapon().allBulletCount = 0;
			}
			
			bulletLabel.text   = gunHandler.GetCurrentWeapon().bulletCount.ToString() + "/" + gunHandler.GetCurrentWeapon().allBulletCount.ToString();

			if(tutorialMode == false) {
				if(gunHandler.GetCurrentWeapon().wType != WEAPON_TYPE.MELEE_WEAPON && gunHandler.GetCurrentWeapon().allBulletCount <= 0 &&  gunHandler.GetCurrentWeapon().bulletCount <= 0 && getBulletAD == false)
				{
					if(UNITYAD.isADReady())
					{
						adBulletButton.SetActive(true);
					}
					
				}
				else
				{
					adBulletButton.SetActive(false);
				}
			}
		}
	}

	public void SetHeadShotLabel()
	{
		Debug.Log("!");
	}
	
	/// <summary>
	/// Maps the slider onto 0..20 and rounds. For example, 0.63 gives 12.6, which is stored as 13.
	/// The "f0" label format shows the same whole number.
	/// </summary>
	public void OnValueChanged()
	{
		float sensitivity = Mathf.Round (sensitivitySlider.value * maximumSensitivityValue);
		sensitivityValue = sensitivity;
		sensitivityLabel.text = (sensitivitySlider.value * maximumSensitivityValue).ToString("f0");

		PlayerPrefs.SetFloat("SENSITIVITY",sensitivity);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Tutorial pause uses its own panel. Update's PAUSE case skips Pause in tutorial mode, so the
	/// regular pause panel does not cover it.
	/// </summary>
	public void PauseTutorial()
	{
		state = GAME_STATE.PAUSE;
		tutorialPanel.gameObject.SetActive(true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Marks the tutorial finished without the gem reward given by TutorialDone.
	/// </summary>
	public void ExitTutorial()
	{
		PlayerPrefs.SetInt("Tutorial",1);
		PlayerPrefs.SetInt("autoFire",0);
		
		Application.LoadLevel("Lobby");
	}

	public void ResumeTutorial()
	{
		tutorialPanel.gameObject.SetActive(false);
		state = GAME_STATE.PLAY;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Shows the pause panel and syncs its toggles; stage 5 hides the shadow option. A timeScale of
	/// 0 also stalls every WaitForSeconds coroutine, because they count scaled time.
	/// </summary>
	public void Pause()
	{
		state = GAME_STATE.PAUSE;
		
		pausePanel.gameObject.SetActive(true);
		if(PlayerPrefs.GetInt("S_STAGE") == 5){
			shadowLabel.gameObject.SetActive(false);
		}else{
			SetShadowUI();
		}
		SetBgmUI();
		SetEffectUI();
		
		Time.timeScale = 0;
	}

	public void Resume()
	{
		pausePanel.gameObject.SetActive(false);
		state = GAME_STATE.PLAY;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Leaving mid-game credits collected materials here, since GameOver did not run. A name such
	/// as "m15" gives Substring(1) = "15", so MAT_Have[15] gains one. A name that fails to parse
	/// credits index 0.
	/// </summary>
	public void Quit()
	{
		if(testMode == false)
		{
			foreach(string blockName in blocks){
				int blockNum;
				int.TryParse(blockName.Substring(1), out blockNum);
				
				Singleton<DataManagers>.Instance.gameData.MAT_Have[blockNum]++;
			}
			
			//saveData
			playTime = (long)Time.timeSinceLevelLoad;
			Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER += killCount;
			Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME += (int)playTime;
			Singleton<DataManagers>.Instance.gameData.GOLD += goldCount;
			Singleton<DataManagers>.Instance.SaveData();
		}
		
		// Quitting from the pause panel leaves time stopped; the next stage must not start frozen.
		Time.timeScale = 1.0f;
		Application.LoadLevel("Loading_tomapselect");
	}

	/// <summary>
	/// Leaving from the result panel: GameOver has already credited the materials and
	/// UpdateResultLabel has set playTime, so only the totals and gold are added. The stage reward
	/// is added only after a clear.
	/// </summary>
	public void GameOverQuit()
	{
		//saveData
		Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER += killCount;
		Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME += (int)playTime;
		Singleton<DataManagers>.Instance.gameData.GOLD += goldCount;
		if(missionClearFlag){
			Singleton<DataManagers>.Instance.gameData.GOLD += stageReward;
		}
		Singleton<DataManagers>.Instance.SaveData();
		
		Time.timeScale = 1.0f;
		Application.LoadLevel("Loading_tomapselect");
	}
	
	public void Restart()
	{
		if(testMode == false)
		{
			// From the result, GameOver has already credited the materials and set playTime.
			if(resultPanel.gameObject.activeSelf)
				blocks.Clear();
			else
				playTime = (long)Time.timeSinceLevelLoad;
			foreach(string blockName in blocks){
				int blockNum;
				int.TryParse(blockName.Substring(1), out blockNum);
				
				Singleton<DataManagers>.Instance.gameData.MAT_Have[blockNum]++;
			}
		
			//saveData
			Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER += killCount;
			Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME += (int)playTime;
			Singleton<DataManagers>.Instance.gameData.GOLD += goldCount;
			if(missionClearFlag){
				Singleton<DataManagers>.Instance.gameData.GOLD += stageReward;
			}
			Singleton<DataManagers>.Instance.SaveData();
		}
		// The double-gold state is reset so the reloaded scene starts without it.
		doubleGoldSprite.SetActive(false);
		PlayerPrefs.SetInt("DOUBLEGOLDBYAD",0);
		resultPanel.gameObject.SetActive(false);
		Application.LoadLevel(Application.loadedLevel);
		if(Time.timeScale == 0f)
		{
			Time.timeScale = 1.0f;
		}
	}
	
	/// <summary>
	/// Shared end-of-game path with showMissionClearMessage. This version shows the game-over
	/// sprite instead.
	/// </summary>
	public void showGameOverMessage()
	{
		gameOverSprite.gameObject.SetActive(true);
		if(PlayerPrefs.GetInt("GameEFFECT") == 0) {
			gameManageAudio.PlayOneShot(gameOverClip);
		}
		StartCoroutine("GameOver");
	}
	
	/// <summary>
	/// Shows the result view. The stage chooses which material icons fill the result slots. Each
	/// collected block is tallied onto its label and, outside testMode, credited to MAT_Have and
	/// saved. After a 4 s scaled-time delay it applies the death or clear presentation and the
	/// gold-ad options, then opens the result panel and freezes time.
	/// </summary>
	IEnumerator GameOver()
	{
		
		switch(stage)
		{
		case 0:
			m2Blcok.spriteName = "m1";
			m4Blcok.spriteName = "m5";
			m6Blcok.gameObject.SetActive(false);
			break;
		case 1:
			m2Blcok.spriteName = "m15";
			m4Blcok.spriteName = "m5";
			m6Blcok.gameObject.SetActive(false);
			break;
		case 2:
			m2Blcok.spriteName = "m1";
			m4Blcok.spriteName = "m2";
			m6Blcok.gameObject.SetActive(false);
			break;
		case 3:
			m2Blcok.spriteName = "m3";
			m4Blcok.spriteName = "m2";
			m6Blcok.gameObject.SetActive(false);
			break;
		case 4:
			m2Blcok.spriteName = "m3";
			m4Blcok.spriteName = "m6";
			m6Blcok.gameObject.SetActive(false);
			break;
		case 5:
			m2Blcok.gameObject.SetActive(false);
			m4Blcok.gameObject.SetActive(false);
			m6Blcok.gameObject.SetActive(false);
			m2Label.gameObject.SetActive(false);
			m4Label.gameObject.SetActive(false);
			m6Label.gameObject.SetActive(false);
			break;
		case 6:
			m2Blcok.gameObject.SetActive(false);
			m4Blcok.gameObject.SetActive(false);
			m6Blcok.gameObject.SetActive(false);
			m2Label.gameObject.SetActive(false);
			m4Label.gameObject.SetActive(false);
			m6Label.gameObject.SetActive(false);
			break;
		case 7:
			m2Blcok.spriteName = "m1";
			m4Blcok.spriteName = "m2";
			m6Blcok.gameObject.SetActive(true);
			m6Blcok.spriteName = "m4";
			break;
		}

		// For example, blocks ["m1","m1","m10"] leave m1 = 2 in m2Label and m10 = 1 in m3Label,
		// and credit MAT_Have[1] twice and MAT_Have[10] once.
		foreach(string blockName in blocks){
			if(blockName == "m0")
			{
				m0++;
				m1Label.text = m0.ToString();
			}
			else if(blockName == "m1")
			{
				m1++;
				m2Label.text = m1.ToString();
			}
			else if(blockName == "m2")
			{
				m2++;
				m4Label.text = m2.ToString();		
			}
			else if(blockName == "m3")
			{
				m3++;
				m2Label.text = m3.ToString();
			}
			else if(blockName == "m4")
			{
				m4++;
				m6Label.text = m4.ToString();
			}
			else if(blockName == "m5")
			{
				m5++;
				m4Label.text = m5.ToString();
			}
			else if(blockName == "m6")
			{
				m6++;
				m4Label.text = m6.ToString();
			}
			else if(blockName == "m10")
			{
				m10++;
				m3Label.text = m10.ToString();
			}
			else if(blockName == "m15")
			{
				m15++;
				m2Label.text  = m15.ToString();
			}
			else if(blockName == "m20")
			{
				m20++;
				m5Label.text = m20.ToString();
			}
			int blockNum;
			int.TryParse(blockName.Substring(1), out blockNum);
			if(testMode == false)
			{
				Singleton<DataManagers>.Instance.gameData.MAT_Have[blockNum]++;
			}
		}
		
		if(testMode == false)
		{
			Singleton<DataManagers>.Instance.SaveData();
		}
		
		yield return new WaitForSeconds(4.0f);

		// Only a death result shows the blood overlay and hides the reward labels. A mission clear
		// keeps them.
		if(gameOverFlag == true && state != GAME_STATE.MISSIONCLEAR){
			playerHealth.SetBloodImage();
			rewardLabel.gameObject.SetActive(false);
			rewardGoldLabel.gameObject.SetActive(false);
		}
		
		//doubleCoin
		if(PlayerPrefs.GetInt("DOUBLEGOLDBYAD") == 1)
		{
			ADButton.SetActive(false);
			goldCount = goldCount * 2;
			goldCountLabel.text = goldCount.ToString();
			doubleGoldSprite.SetActive(true);
			
			PlayerPrefs.SetInt("DOUBLEGOLDBYAD",0);
		}
		else if(goldCount <= 250 && UNITYAD.isADReady())
		{
			Debug.Log("ADD GOLD BUTTON");
			ADButton.SetActive(true);
		}
		else
		{
			ADButton.SetActive(false);
			doubleGoldSprite.SetActive(false);
		}
		
		resultPanel.gameObject.SetActive(true);

		if(miniGunFlag && stageNumber == 6){
			StartCoroutine(ShowMiniGunPanel());
		}
		// Time stays frozen on the result panel until Quit, GameOverQuit or Restart sets timeScale
		// back to 1.
		Time.timeScale = 0;
	}

	IEnumerator ShowMiniGunPanel()
	{
		Debug.Log ("MiniGunPanel");
		miniGunUI.gameObject.SetActive (true);
		yield return null;
	}
	
	/// <summary>
	/// Doubles the session gold and its label. The doubled value is what the exit paths add to the
	/// save.
	/// </summary>
	public void UpdateGoldCount()
	{
		goldCount = goldCount * 2;
		goldCountLabel.text = goldCount.ToString();
		doubleGoldSprite.SetActive(true);
	}
	
	/// <summary>
	/// Resumes time and refills the reserve to three clips, for example 90 rounds when clipCount is
	/// 30. Setting getBulletAD keeps the ad ammo button from appearing again this session.
	/// </summary>
	public void AddBulletByAD()
	{
		Time.timeScale = 1;
		gunHandler.GetCurrentWeapon().allBulletCount = gunHandler.GetCurrentWeapon().clipCount * 3;
		adBulletFlag = false;
		getBulletAD = true;

	}
	
	/// <summary>
	/// Undoes the pause set by ShowADByBulletButton.
	/// </summary>
	public void CancelAD()
	{
		Time.timeScale = 1;
	}
	
	public void ShowAD()
	{
		UNITYAD.ViewViedeo();
		ADButton.SetActive(false);
	}
	
	/// <summary>
	/// Freezes the game while the video plays. AddBulletByAD or CancelAD resumes it.
	/// </summary>
	public void ShowADByBulletButton()
	{
		Time.timeScale = 0;
		UNITYAD.ViewViedeo();
		adBulletFlag = true;
		adBulletButton.SetActive(false);
	}
	
	/// <summary>
	/// Two keys are kept in step: GameBGM drives the pause-menu buttons, and bgmoff is what Awake
	/// reads on the next load.
	/// </summary>
	public void BGMOn()
	{
		mainBgm.mute = false;
		PlayerPrefs.SetInt("GameBGM",0);
		PlayerPrefs.SetInt("bgmoff", 0);
		SetBgmUI();
	}
	
	public void BGMOff()
	{
		mainBgm.mute = true;
		PlayerPrefs.SetInt("GameBGM",1);
		PlayerPrefs.SetInt("bgmoff", 1);
		SetBgmUI();
	}
	
	private void SetBgmUI()
	{
		if(PlayerPrefs.GetInt("GameBGM") == 0)
		{
			bgmOnButton.gameObject.SetActive(true);
			bgmOffButton.gameObject.SetActive(false);
		}else{
			bgmOnButton.gameObject.SetActive(false);
			bgmOffButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// GameEFFECT is the key checked before effect sounds in this class (0 plays them), and
	/// effectoff is what Awake reads on the next load.
	/// </summary>
	public void EffectOn()
	{
		PlayerPrefs.SetInt("GameEFFECT", 0);
		PlayerPrefs.SetInt("effectoff", 0);
		SetEffectUI ();
	}
	
	public void EffectOff()
	{
		PlayerPrefs.SetInt("GameEFFECT", 1);
		PlayerPrefs.SetInt("effectoff", 1);
		SetEffectUI ();
	}
	
	private void SetEffectUI()
	{
		if(PlayerPrefs.GetInt("GameEFFECT") == 0)
		{
			effectOnButton.gameObject.SetActive(true);
			effectOffButton.gameObject.SetActive(false);
		}else{
			effectOnButton.gameObject.SetActive(false);
			effectOffButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stores 1 for on. SetShadowUI and the next Awake read this key.
	/// </summary>
	public void ShadowOn()
	{
		shadowLight.SetActive(true);
		PlayerPrefs.SetInt("Shadow",1);	
		SetShadowUI();
	}
	
	public void ShadowOff()
	{
		shadowLight.SetActive(false);
		PlayerPrefs.SetInt("Shadow",0);	
		SetShadowUI();
	}
	
	private void SetShadowUI()
	{
		if(PlayerPrefs.GetInt("Shadow") == 1)
		{
			shadowOnButton.gameObject.SetActive(true);
			shadowOffButton.gameObject.SetActive(false);
		}else{
			shadowOnButton.gameObject.SetActive(false);
			shadowOffButton.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Does nothing if the primary weapon is already held. Otherwise it cancels zoom, plays the
	/// switch sound when effects are on, triggers the change animation, and swaps weapons 0.5 s
	/// later in scaled time.
	/// </summary>
	public void FirstWeapon(){
		if(gunHandler.wType == WEAPON_TYPE.PRIMARY_WEAPON)
			return;
		
		fptController.zooming = false;
		if(PlayerPrefs.GetInt("GameEFFECT") == 0) {
			audio.PlayOneShot(changeWeaponClip);
		}
		playerAnim.SetTrigger( "change_weapon" );
		StartCoroutine(ChangeFirstWeapon());
	}

	IEnumerator ChangeFirstWeapon() {
		yield return new WaitForSeconds(0.5f);
	gunHandler.SelectMainWeapon();
	}
	
	/// <summary>
	/// Same sequence as FirstWeapon, but for the secondary weapon.
	/// </summary>
	public void SecondWeapon(){
		if(gunHandler.wType == WEAPON_TYPE.SECONDARY_WEAPON)
			return;
		
		fptController.zooming = false;
		if(PlayerPrefs.GetInt("GameEFFECT") == 0) {
			audio.PlayOneShot(changeWeaponClip);
		}
		playerAnim.SetTrigger( "change_weapon" );
		StartCoroutine(ChangeSecondWeapon());
	}
	
	IEnumerator ChangeSecondWeapon() {
		yield return new WaitForSeconds(0.5f);
		gunHandler.SelectSecondaryWeapon();
	}
	
	/// <summary>
	/// Same sequence as FirstWeapon, but for the melee weapon.
	/// </summary>
	public void ThirdWeapon(){
		if(gunHandler.wType == WEAPON_TYPE.MELEE_WEAPON)
			return;
		
		fptController.zooming = false;
		if(PlayerPrefs.GetInt("GameEFFECT") == 0) {
			audio.PlayOneShot(changeWeaponClip);
		}
		playerAnim.SetTrigger( "change_weapon" );
		StartCoroutine(ChangeThirdWeapon());
	}
	
	IEnumerator ChangeThirdWeapon() {
		yield return new WaitForSeconds(0.5f);
		gunHandler.SelectThirdWeapon();
	}
}

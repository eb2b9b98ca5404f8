/*
 * Drives one enemy from spawn to removal. Awake picks the difficulty and, on stage 6, a random
 * target mode; Start fixes attack range by monster type and scales health, attack interval and
 * gold by difficulty. A coroutine holds Update back until the spawn animation starts its first
 * transition. Each frame Update then refreshes the target, its distance and three forward rays,
 * and runs the IDLE, MOVE or ATTACK step; StartSearching, Move and Attack hand control to each
 * other by writing monsterState. The public damage methods lower currentHealth and call Death at
 * zero, which pays out to GameManager and starts SetDeath to destroy the object and roll a drop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Monster : MonoBehaviour
{
    // 상태변수
    [SerializeField]
    public MonsterSTATE monsterState;
    public bool checkRangeControl = false;
    public Animator anim;

    [SerializeField]
    public float checkRange;         // 추격거리
    [SerializeField]
    public float attackRange;        // 공격거리
    [SerializeField]
    public float firstAttackDelay;  // 최초 공격 딜레이
    /// <summary>
    /// Set true in Start and again whenever Attack hands back to MOVE, so the firstAttackDelay wait
    /// runs once at the start of each engagement.
    /// </summary>
    private bool firstAttack;

	[SerializeField]
	public float timeBetweenAttacks;   // 공격스피드
	[SerializeField]
	public int attackDamage;           // 공격력
	/// <summary>
	/// Accumulates Time.deltaTime in Update; Attack resolves a hit only once it reaches
	/// timeBetweenAttacks and then sets it back to zero.
	/// </summary>
	private float timer;                // 공격딜레이 계산
    [SerializeField]
    public float speed;                // 이동속도
	private GameObject player;
    private GameObject NPC1;
    private GameObject NPC2;
    private GameObject Beacon;
    /// <summary>
    /// Stays 0 outside stage 6, where CheckTarget is never called.
    /// </summary>
    private int defenceMonsterMode = 0;   // 몬스터가 공격대상을 지정하기 위한 모드
                                           // 1:player 2:NPC 3:Beacon

	public Transform bulletPosition;      // 원거리 몬스터 불렛 생성 트랜스폼 
	/// <summary>
	/// Outside stage 6 it is fixed to the Player in Awake; in stage 6 CheckTarget reassigns it
	/// every frame.
	/// </summary>
	public Transform target;              // 몬스터의 타겟

    /// <summary>
    /// False until StartSearching's first pass has waited two seconds and switched to MOVE; after
    /// that the IDLE state compares distances instead of waiting.
    /// </summary>
    private bool firstLoaded = false;     // 물리 충돌을 위해서 몬스터가 처음 움직일 때 사용

    /// <summary>
    /// Holds only the most recent projectile this monster fired, and Death destroys only that one.
    /// </summary>
    private GameObject bullet;

    // 체력
    [SerializeField]
    public int startingHealth;            // 시작 체력
    public int currentHealth;             // 현재체력
    [SerializeField]
    public int gold;

    // 히트 이펙트
    [SerializeField]
    public GameObject hitFix;       // Bullet 충돌시 터지는 이펙트

    // 사운드
    [SerializeField]
    public AudioClip hittedClip;
    [SerializeField]
    public AudioClip headshotClip;
    [SerializeField]
    public AudioClip deathClip;
    [SerializeField]
    public AudioClip attackClip;

	// 기타
    private bool isDead;                    // 몬스터가 살아 있는가?
    private bool deathByHeadShot = false;   // 죽을 때 머리를 맞았는가?
	private NavMeshAgent agent;             // 네비게이션
	private PlayerHealth playerHealth;      // 플레이어 헬스
	private AudioSource enemyAudio;         // 사운드
	private CapsuleCollider capsuleCollider;  // 몬스터의 캡슐콜라이더
	/// <summary>
	/// Recomputed every frame, in Update or CheckTarget, before the state machine runs, so all
	/// states compare the same value against attackRange.
	/// </summary>
	private float distance;                  // 목표와 몬스터의 거리
    /// <summary>
    /// Read by the switch in Start as 0 easy, 1 normal, 2 hard, 3 extreme; stages 5 and 6 force it
    /// to 0, and DropItem reads it again to scale the drop chance.
    /// </summary>
    private int playLevelMode;              // 몬스터의 체력과 공격력을 조절하기 위한 변수

	private Transform myTransform;           // 몬스터의 트랜스폼
    private AnimatorStateInfo stateInfo;

	//Ray
    [SerializeField]
    public LayerMask layerMask;              // 레이캐스트에서 사용할 필터링
    private Ray ray1;
    private Ray ray2;
    private Ray ray3;
    
    /// <summary>
    /// Raycast origin; it is turned each frame to face a point 2.3 units above the target's pivot,
    /// and all three rays take its forward direction.
    /// </summary>
    public GameObject rayPosition;

	public float distanceCheck;              // 몬스터와 플레이어의 거리 체크

	private GameObject HeadShot;

    // 몬스터의 방어모드 체크를 위한 변수
    private bool defenceModeOn = false;           // 방어 모드 
    /// <summary>
    /// Compared against ray hits in Move and Attack: PlayerHitted when chasing the player,
    /// NPCHitted for the NPCs and the Beacon.
    /// </summary>
    private string targetTag;                     // 레이에 걸린 타겟의 태그를 체크할 때 사용

    public bool spawned = false;    // 보스 스폰 모드시 사용

	[SerializeField]
	public MonsterTYPE monsterType = MonsterTYPE.NONE;  // 몬스터 타입

	/// <summary>
	/// DropItem rolls one entry on death; for bosses CreateBossMaterial also copies entry names
	/// into GameManager.blocks at spawn.
	/// </summary>
	public List<DropBlockInfo> itemList = new List<DropBlockInfo>();    // 몬스터가 죽었을 때 아이템 드롭 조건

    private Image HealthBG;
    private Image HealthBar;

    /// <summary>
    /// Set by SpawnMonster; Update does nothing until it is true.
    /// </summary>
    private bool spawnFinished = false;

    /// <summary>
    /// Test mode takes the difficulty from GameManager's stage level instead of the saved
    /// Difficulty preference; Start may still override it for stages 5 and 6.
    /// </summary>
    private void Awake()
    {
		// 몬스터 세팅 
        if (GameManager.Instance.testMode)
            playLevelMode = GameManager.Instance.stageLevel;
        else
			playLevelMode = PlayerPrefs.GetInt("Difficulty");

		// In tutorial mode agent is left null; Move returns early and Death branches on
		// tutorialMode before using it.
		if (!GameManager.Instance.tutorialMode)
            agent = GetComponent<NavMeshAgent>();
        
		player = GameObject.FindGameObjectWithTag("Player");
        
		// 방어모드(스테이지6)에서 사용
		if (GameManager.Instance.stageNumber == 6)
        {
            // On stage 6 the NPCs and Beacon are looked up once by name here, and targetTag and
            // target are left for CheckTarget to fill on the first Update.
            defenceModeOn = true;
            NPC1 = GameObject.Find("NPC1");
            NPC2 = GameObject.Find("NPC2");
            Beacon = GameObject.Find("Beacon");
			// 보스 몬스터는 무조건 비콘만 공격
			if (monsterType == MonsterTYPE.BOSS || monsterType == MonsterTYPE.BOSS_RANGE)  
			{
				defenceMonsterMode = 3;
			}
			else // 일반 몬스터는 50% 확률로 NPC나 플레이어를 공격
			{
				// Range(0, 100) yields 0 to 99, fifty even and fifty odd values, so modes 2 and 1
				// are equally likely; for example 42 gives mode 2 and 17 gives mode 1.
				int val = UnityEngine.Random.Range(0, 100);
				if (val % 2 == 0) 
					defenceMonsterMode = 2;
				else
					defenceMonsterMode = 1;
			}
        }
        else
        {
			targetTag = "PlayerHitted";         // 일반 스테이지의 몬스터 타겟
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}

		// A Player-tagged object must exist by Awake; its PlayerHealth gates Update and
		// StartSearching and receives melee damage.
		playerHealth = player.GetComponent<PlayerHealth>();     
		// The Animator is searched in children, so the model that holds it can sit below this
		// object.
		anim = GetComponentInChildren<Animator>();              
		enemyAudio = GetComponent<AudioSource>();               
    }

    // Use this for initialization
    void Start()
    {
        // The bar lives under EnemyCanvas/HealthBG/Health and stays hidden until Move first runs.
        HealthBG = transform.FindChild("EnemyCanvas").FindChild("HealthBG").GetComponent<Image>();
        HealthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        HealthBG.gameObject.SetActive(false);

		// 몬스터 세팅
		myTransform = transform;
        isDead = false;
        firstLoaded = false;
        firstAttack = true;

        if (!GameManager.Instance.tutorialMode)
            agent.speed = speed;
       
		// 몬스터 타입별 공격 거리 세팅, 원거리 공격을 하는 몬스터는 별도의 사격 포지션을 잡는다.
        GameObject obj = transform.FindChild("RangerPosition").gameObject;
        // Attack range and agent stopping distance are set by type here, replacing the inspector
        // attackRange; only RANGE enables the RangerPosition child.
        if (monsterType == MonsterTYPE.RANGE)
        {
            attackRange = 20f;
            agent.stoppingDistance = 4.0f;
            obj.SetActive(true);
        }
        else if (monsterType == MonsterTYPE.NONE)
        {
            attackRange = 3f;
            if (!GameManager.Instance.tutorialMode)
                agent.stoppingDistance = 2.0f;
            obj.SetActive(false);
        }
        else if (monsterType == MonsterTYPE.BOSS )
        {
            // CreateBossMaterial adds its names before its only yield, so they are already in
            // GameManager.blocks when StartCoroutine returns.
            spawned = true;
            attackRange = 5f;
            agent.stoppingDistance = 5f;
            obj.SetActive(false);
            StartCoroutine(CreateBossMaterial());
        }
		else if (monsterType == MonsterTYPE.BOSS_RANGE)
		{
			spawned = true;
			attackRange = 20f;
			agent.stoppingDistance = 7.0f;
			obj.SetActive(false);
			StartCoroutine(CreateBossMaterial());
		}

		// 난잉도에 따라서 몬스터의 체력, 공격력, 공격 속도, 드롭아이템 조건 세팅
        if (GameManager.Instance.stageNumber == 5)
            playLevelMode = 0;
        else if (GameManager.Instance.stageNumber == 6)
            playLevelMode = 0;

        // Stages 5 and 6 always take the easy branch whatever difficulty was chosen. A value
        // outside 0 to 3 matches no case and leaves currentHealth at its serialized value.
        switch( playLevelMode)
        {
            // easy
            case 0:
                if (GameManager.Instance.stageNumber == 5)
                {
                    // Example: startingHealth 500 and bossLevelForExtremeMode 2 give 500 + 200 =
                    // 700.
                    currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 100);
                }
                else
                {
                    currentHealth = startingHealth;
                }
                break;
			// normal
            case 1:
                // Normal doubles health only; attack interval and damage keep their inspector
                // values.
                currentHealth = startingHealth * 2;
                break;
			// hard
            case 2:
                // Hard multiplies health by 4 and shortens the attack interval, for example 2.0 s
                // becomes 1.6 s.
                currentHealth = startingHealth * 4;
                timeBetweenAttacks = timeBetweenAttacks * 0.8f;
                break;
            // extreme
            case 3:
                // Extreme bosses gain one damage per boss level plus stage-specific health and
                // gold steps; a stage number not listed keeps the inspector values and leaves
                // currentHealth unset here.
                if( monsterType == MonsterTYPE.BOSS ) // 보스 몬스터 일 때
                {
                    switch( GameManager.Instance.stageNumber)
                    {
                        case 0:
                            attackDamage = (GameManager.Instance.bossLevelForExtremeMode * 1) + attackDamage;
                            currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 600);
                            gold = gold + (GameManager.Instance.bossLevelForExtremeMode * 20);
                            break;
                        case 1:
                            attackDamage = (GameManager.Instance.bossLevelForExtremeMode * 1) + attackDamage;
                            currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 750);
                            gold = gold + (GameManager.Instance.bossLevelForExtremeMode * 25);
                            break;
                        case 2:
                            attackDamage = (GameManager.Instance.bossLevelForExtremeMode * 1) + attackDamage;
                            // Example for stage 2 with boss level 3: damage +3, health
                            // startingHealth + 2700, gold +90.
                            currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 900);
                            gold = gold + (GameManager.Instance.bossLevelForExtremeMode * 30);
                            break;
                        case 3:
                            attackDamage = (GameManager.Instance.bossLevelForExtremeMode * 1) + attackDamage;
                            currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 1200);
                            gold = gold + (GameManager.Instance.bossLevelForExtremeMode * 40);
                            break;
                        case 4:
                            attackDamage = (GameManager.Instance.bossLevelForExtremeMode * 1) + attackDamage;
                            currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 1350);
                            gold = gold + (GameManager.Instance.bossLevelForExtremeMode * 45);
                            break;
                        case 7:
                            attackDamage = (GameManager.Instance.bossLevelForExtremeMode * 1) + attackDamage;
                            currentHealth = startingHealth + (GameManager.Instance.bossLevelForExtremeMode * 1500);
                            gold = gold + (GameManager.Instance.bossLevelForExtremeMode * 50);
                            break;
                    }
                }
                else
                {
                    // Extreme regular monsters get health ×8 plus 200 per boss level, attack
                    // interval ×0.75, and gold doubled plus the absolute boss level.
                    switch (GameManager.Instance.stageNumber)
                    {
                        case 0:
                            // Example: startingHealth 100, boss level 3, interval 2.0 s and gold
                            // 10 give health 1400, interval 1.5 s and gold 23.
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                        case 1:
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                        case 2:
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                        case 3:
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                        case 4:
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                        case 5:
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                        case 7:
                            currentHealth = startingHealth * 8 + (GameManager.Instance.bossLevelForExtremeMode * 200);
                            timeBetweenAttacks = timeBetweenAttacks * 0.75f;
                            gold = gold * 2 + Mathf.Abs(GameManager.Instance.bossLevelForExtremeMode * 1);
                            break;
                    }
                }
                break;
        }

		// 스폰 애니메이션의 전환이 시작되면 스폰 완료
		StartCoroutine(SpawnMonster(anim));
    }

    /// <summary>
    /// Checks once per frame, at its end, until layer 0 of the animator is in any transition, then
    /// sets spawnFinished to release Update.
    /// </summary>
    private IEnumerator SpawnMonster( Animator animator)
    {
        while( !animator.IsInTransition(0))
        {
            yield return new WaitForEndOfFrame();
        }
        spawnFinished = true;
    }

    /// <summary>
    /// Called every Update on stage 6 only. It picks the target from defenceMonsterMode, then
    /// updates distance and aims rayPosition the same way Update's other branch does. Mode 2 falls
    /// back from NPC1 to NPC2 to the Beacon as earlier ones are destroyed, since Unity treats
    /// destroyed objects as null; mode 3 always targets the Beacon.
    /// </summary>
    private void CheckTarget()
    {
		// 타겟모드를 확인해서 타겟을 설정하는 함수
        switch( defenceMonsterMode )
        {
            case 1:
				targetTag = "PlayerHitted";        // 타겟의 tag
				target = GameObject.FindGameObjectWithTag("Player").transform;
                break;
            case 2:
				targetTag = "NPCHitted";        // 타겟의 tag
				// The cached NPC1 and NPC2 fields decide the branch, but the transform is fetched
				// again by name each frame.
				if (NPC1 != null)
                    target = GameObject.Find("NPC1").transform;
                else if (NPC1 == null && NPC2 != null)
                    target = GameObject.Find("NPC2").transform;
                else if (NPC1 == null && NPC2 == null)
                    target = GameObject.Find("Beacon").transform;
                break;
			case 3:
				targetTag = "NPCHitted";        // 타겟의 tag
				target = GameObject.Find("Beacon").transform;
				break;
        }

        distance = Vector3.Distance(myTransform.position, target.position);
        distanceCheck = distance;

        // 몬스터의 레이캐스팅 포지션을 타겟의 포지션으로 변경 
        rayPosition.transform.LookAt(new Vector3(target.position.x, target.position.y + 2.3f, target.position.z), Vector3.up);
    }

	// Update is called once per frame
	void Update()
	{
        // Each frame runs in a fixed order: guards, timer, target and distance, ray setup, then
        // one state step.
        if (spawnFinished == false)
            return;

		// 몬스터와 플레이어가 죽은 경우 몬스터의 상태 변경 버그 방지
		if (isDead)
			return;

		// Once the player's health is gone, every monster stops in its current state and its timer
		// stops too. Because the timer keeps running in every other state, a monster that has
		// moved for a while can strike at once on entering ATTACK, after any first-attack delay.
		if (playerHealth.currentHealth <= 0f)
			return;

        // 기본 공격 딜레이 계산
		timer += Time.deltaTime;

        if( defenceModeOn == true )   // 방어모드일 때
        {
            CheckTarget();
        }
        else
        {
            //플레이어와 몬스터의 거리 계산
            distance = Vector3.Distance(myTransform.position, target.position);
            distanceCheck = distance;

            rayPosition.transform.LookAt(new Vector3(target.position.x, target.position.y + 2.3f, target.position.z), Vector3.up);
        }
        
        // Set 3 Rays
        ray1 = new Ray(new Vector3(rayPosition.transform.position.x, rayPosition.transform.position.y, rayPosition.transform.position.z), rayPosition.transform.forward);
        // The side rays start 0.4 world units either side of the center one on X and share its
        // direction; Attack needs all three to hit within attackRange.
        ray2 = new Ray(new Vector3(rayPosition.transform.position.x - 0.4f, rayPosition.transform.position.y, rayPosition.transform.position.z), rayPosition.transform.forward);
        ray3 = new Ray(new Vector3(rayPosition.transform.position.x + 0.4f, rayPosition.transform.position.y, rayPosition.transform.position.z), rayPosition.transform.forward);
		
        // 몬스터 상태 머신
        switch (monsterState)
		{
            // 대기상태, 타겟 있는지 확인
			case MonsterSTATE.IDLE:
                // IDLE and ATTACK run as coroutines because they wait, for 0.1 s, 2 s or
                // firstAttackDelay, before deciding the next state.
                StartCoroutine(StartSearching());
				break;
			// 타겟 방향으로 이동
			case MonsterSTATE.MOVE:
				Move();
				break;
            // 공격
            case MonsterSTATE.ATTACK:
                StartCoroutine(Attack());
                break;
            // 죽기
			case MonsterSTATE.DIE:
				Death();
				break;
		}
	}

    // 타겟과의 거리를 계산하여 이동 , 공격 , 대기 상태를 변경
	private IEnumerator StartSearching()
	{
		if (isDead)
			yield return null;

        // The first call waits two seconds, if the player is alive, before the first MOVE. Later
        // calls fire the idle trigger, wait 0.1 s and then read distance as refreshed by Update.
        // The monster moves if the target is beyond attackRange and attacks if it is inside; a
        // distance exactly equal to it leaves IDLE for the next frame to retry.
        if (firstLoaded)
        {
			//타겟과의 거리 계속 체크
			anim.SetTrigger("idle");
			yield return new WaitForSeconds(0.1f);

            if (distance > attackRange)  // 타겟과의 거리와 공격거리 비교
				monsterState = MonsterSTATE.MOVE;
			else if (distance < attackRange)
				monsterState = MonsterSTATE.ATTACK;
        }
        else
        {
            if (playerHealth.currentHealth > 0f)  // 플레이어 생존 확인
			{
				yield return new WaitForSeconds(2f);
				monsterState = MonsterSTATE.MOVE;
				firstLoaded = true;
            }
        }
	}
	
    // 타겟 방향으로 이동하고, RAY에 타겟이 걸리면 공격 상태로 변경
	private void Move()
	{
		// Moving shows the health bar and steers the NavMeshAgent toward the target's current
		// position, refreshed every frame.
		if (isDead)
			return;

        // 튜토리얼 모드에서는 작동안함
        if (GameManager.Instance.tutorialMode)
            return;
		
        HealthBG.gameObject.SetActive(true);

		// Inside attackRange a center ray from rayPosition, with no distance limit, decides. A hit
		// on a collider tagged targetTag stops the agent and switches to ATTACK, a hit on anything
		// else keeps walking, and no hit leaves the agent on its previous destination.
		if (distance < attackRange)
		{
            // 원거리 몬스터의 이동과 공격의 조건
            if ( monsterType == MonsterTYPE.RANGE || monsterType == MonsterTYPE.BOSS_RANGE )
			{
				// Ranged and melee types use the same line-of-sight check here; they differ in
				// stopping distance and in how Attack deals damage.
				RaycastHit hit;
				if (Physics.Raycast(rayPosition.transform.position, ray1.direction, out hit))
				{
					if (hit.transform.gameObject.tag == targetTag)
					{
						// Stop(true) halts the agent in place before Attack turns the monster to
						// face the target.
						agent.Stop(true);
						monsterState = MonsterSTATE.ATTACK;
						return;
					}
					else
					{
						anim.SetTrigger("walk");
						agent.SetDestination(target.position);
					}
				}
			}
            // 근거리 몬스터의 이동과 공격의 조건
            else if ( monsterType == MonsterTYPE.NONE || monsterType == MonsterTYPE.BOSS)
			{
				RaycastHit hit;
				if (Physics.Raycast(rayPosition.transform.position, ray1.direction, out hit))
				{
					if (hit.transform.gameObject.tag == targetTag)
					{
						agent.Stop(true);
						monsterState = MonsterSTATE.ATTACK;
						return;
					}
					else
					{
						anim.SetTrigger("walk");
						agent.SetDestination(target.position);
					}
				}
			}
		}
		else
		{
			// Beyond attackRange no ray is needed; the monster just keeps walking.
			anim.SetTrigger("walk");
			agent.SetDestination(target.position);
		}
    }

    // 타겟과의 거리를 계산하여 이동 , 공격 , 대기 상태를 변경
	private IEnumerator Attack()
	{
		// Runs once per frame while in ATTACK. Every call faces the target and fires the attack
		// trigger, but damage is resolved only when timer has reached timeBetweenAttacks.
		if (isDead)
			yield break;

		if (firstAttack)
		{
			yield return new WaitForSeconds(firstAttackDelay);
			firstAttack = false;
		}

		// Y is taken from the monster itself, so it turns only about the vertical axis.
		myTransform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z), Vector3.up);
		anim.SetTrigger("attack");

		// Until the interval has passed the state stays ATTACK, so the trigger and facing repeat
		// each frame without damage.
		if (timer >= timeBetweenAttacks)
		{
            // 레이 충돌 계산
			RaycastHit hit;
            RaycastHit hit1;
            RaycastHit hit2;

            // If any of the three rays misses within attackRange, no damage is dealt but the state
            // still returns to IDLE below.
            if (Physics.Raycast(ray1, out hit, attackRange)
                && Physics.Raycast(ray2, out hit1, attackRange)
                && Physics.Raycast(ray3, out hit2, attackRange))
			{
                // 원거리 몬스터 공격
                if (monsterType == MonsterTYPE.RANGE || monsterType == MonsterTYPE.BOSS_RANGE)
				{
					// Ranged monsters fire only when all three rays hit a collider tagged
					// targetTag; a miss on any of them sends them back to MOVE.
					if (hit.transform.gameObject.tag == targetTag &&
						hit1.transform.gameObject.tag == targetTag &&
						hit2.transform.gameObject.tag == targetTag)
					{
						if (isDead)
							yield break;

						// The bullet is spawned at bulletPosition, put on the MonsterBullet layer
						// and launched along the center ray at 20 units per second without
						// gravity; attackDamage is copied into its damage field.
						bullet = Instantiate(Resources.Load("Prefabs/Monster/Object/ZombieBullet"), bulletPosition.position, transform.rotation) as GameObject;
						bullet.layer = LayerMask.NameToLayer("MonsterBullet");
						bullet.GetComponent<Rigidbody>().isKinematic = false;
						bullet.GetComponent<Rigidbody>().useGravity = false;
						bullet.GetComponent<Rigidbody>().velocity = ray1.direction.normalized * 20f;
						MonsterBullet bulletScript = bullet.GetComponent<MonsterBullet>();
						bulletScript.damage = attackDamage;

						if (distance > attackRange)
						{
							if (isDead)
								yield break;

							monsterState = MonsterSTATE.MOVE;
							firstAttack = true;
						}
					}
					else
					{
						monsterState = MonsterSTATE.MOVE;
						firstAttack = true;
					}
				}
                // 근거리 몬스터 공격
                else if (monsterType == MonsterTYPE.NONE || monsterType == MonsterTYPE.BOSS)
				{
					// Melee monsters need only the center ray on targetTag, and they apply damage
					// directly instead of through a projectile.
					if (hit.transform.gameObject.tag == targetTag)
					{
						if (isDead)
							yield break;

						// A GameEFFECT preference of 0 means effects play; the same test gates
						// every clip in this class.
						if (PlayerPrefs.GetInt("GameEFFECT") == 0)
							audio.PlayOneShot(attackClip);

                        // In defence mode damage goes to whichever of NPC1, NPC2 or the Beacon is
                        // the current target, and the null tests skip destroyed ones. Anything
                        // else, including the player in mode 1, is damaged through playerHealth.
                        if( defenceModeOn == true )
                        {
							// 타겟으로 설정된 개체가 NPC1 이면 NPC1에게 피해를 준다.
							if (NPC1 != null && target == NPC1.transform)
                            {
                                NPC npc = NPC1.GetComponent<NPC>();
                                npc.TakeDamage(attackDamage);
                            }
							// 타겟으로 설정된 개체가 NPC2 이면 NPC2에게 피해를 준다.
							else if (NPC2 != null && target == NPC2.transform)
                            {
                                NPC npc = NPC2.GetComponent<NPC>();
                                npc.TakeDamage(attackDamage);
                            }
							// 타겟으로 설정된 개체가 Beacon 이면 Beacon에게 피해를 준다.
							else if( Beacon != null && target == Beacon.transform)
                            {
                                BeaconManager beacon = Beacon.GetComponent<BeaconManager>();
                                beacon.TakeDamage(attackDamage);
                            }
							// 그 외에는 플레이어에게 피해를 준다.
							else
                            {
								playerHealth.TakeDamage(attackDamage);
                            }
                        }
                        else
                        {
							playerHealth.TakeDamage(attackDamage);
                        }

						if (distance > attackRange)
						{
							if (isDead)
								yield break;

							monsterState = MonsterSTATE.MOVE;
							firstAttack = true;
						}
					}
					else
					{
						monsterState = MonsterSTATE.MOVE;
						firstAttack = true;
					}
				}
			}

			// Every resolved attack ends in IDLE, including the branches above that chose MOVE, so
			// StartSearching then picks the next state from distance.
			monsterState = MonsterSTATE.IDLE;

			// Resetting here means the next hit comes at least timeBetweenAttacks after this one.
			timer = 0f;
		}
	}

    // 몬스터가 총알에 맞았을 때
	public void TakeDamage(DamagePackage dm)
	{
		// Bullet hits arrive as a DamagePackage. Body and npc hits subtract the damage and head
		// hits subtract twice it. A hit that takes health to zero or below marks the monster dead,
		// records whether the head killed it and calls Death. An unknown type string deals no
		// damage but still plays the hit sound and effect.
		if (isDead)
			return;

        // 캐릭터가 Skin을 입고 있는 상태이면 몬스터에게 더 많은 데미지
        float damage;
        // A Skin preference of 2 adds 20 percent, for example 25 base damage becomes 25 + 5 = 30.
        if (PlayerPrefs.GetInt("Skin") == 2)
            damage = dm.Damage + (dm.Damage * 0.2f);
        else
			damage = dm.Damage;

		if (dm.type == "body")   // 몸통에 맞을 때
		{
            
			// The cast truncates, so 30.9 damage removes 30 health. On the bar, 100 starting
			// health at 70 current gives a fillAmount of 0.7.
			currentHealth -= (int)damage;
			HealthBar.fillAmount = (float)currentHealth / startingHealth;

			if (currentHealth <= 0)
			{
                isDead = true;
                deathByHeadShot = false;
				anim.SetTrigger("death");
				monsterState = MonsterSTATE.DIE;
				Death();
			}
		}
		else if (dm.type == "head")   // 머리에 맞을 때
		{
			// Truncation happens before doubling: 30.5 becomes 30, then 60 is removed.
			currentHealth -= (int)damage * 2;
			HealthBar.fillAmount = (float)currentHealth / startingHealth;

			if (currentHealth <= 0)
			{
				isDead = true;
				deathByHeadShot = true;
				anim.SetTrigger("death");
				monsterState = MonsterSTATE.DIE;
				Death();
			}
		}
        else if( dm.type == "npc")  // NPC에게 맞을 때
        {
			// NPC hits leave the health bar unchanged, so it keeps showing the last value set by
			// the other damage paths.
			currentHealth -= (int)damage;

			if (currentHealth <= 0)
			{
				isDead = true;
				deathByHeadShot = false;
				anim.SetTrigger("death");
				monsterState = MonsterSTATE.DIE;
				Death();
			}
		}

        // 몬스터가 맞을 때 "hittedClip" 사운드 재생
		if (PlayerPrefs.GetInt("GameEFFECT") == 0)
			enemyAudio.PlayOneShot(hittedClip);

		// 몬스터가 맞았을 때 Impact 효과 생성
        if (hitFix)
        {
			anim.SetTrigger("hit");
            // The impact effect spawns at the hit point, turns to face along the surface normal
            // and is removed after one second; none of it runs when hitFix is unassigned.
            GameObject effect = Instantiate(hitFix, dm.Position, Quaternion.identity) as GameObject;
            effect.transform.forward = dm.Normal;
            Destroy(effect, 1f);
        }
	}

    // 몬스터가 G 손류탄에 맞았을 때
    public void TakeGrenadeDamage( float damage)
    {
        // Grenade damage skips the Skin bonus, the headshot doubling, the sound and the impact
        // effect: it subtracts truncated damage, updates the bar and sets only the hit trigger.
        // Death is called without setting the DIE state; Death itself sets isDead, which stops
        // Update.
        if (isDead)
            return;

		currentHealth -= (int)damage;

        HealthBar.fillAmount = (float)currentHealth / startingHealth;

		//타격 피격 이펙트 효과 발생 
		if (hitFix)
		{
			anim.SetTrigger("hit");
		}

		//몬스터의 HP 계산 
		if (currentHealth <= 0)
		{
			anim.SetTrigger("death");
            Death();
        }
    }

	// 몬스터가 Bazooka에 맞았을 때
	public void TakeBazookaDamage( float damage)
	{
		// Follows the same steps as TakeGrenadeDamage, for bazooka hits.
		if (isDead)
			return;

		currentHealth -= (int)damage;

        HealthBar.fillAmount = (float)currentHealth / startingHealth;

        //타격 피격 이펙트 효과 발생 
		if (hitFix)
		{
			anim.SetTrigger("hit");
		}

		//몬스터의 HP 계산 
		if (currentHealth <= 0)
		{
			anim.SetTrigger("death");
			Death();
		}
	}

	// 몬스터가 Laser에 맞았을 때
	public void TakeLaserDamage(float damage)
	{
		// Follows the same steps as TakeGrenadeDamage, for laser hits.
		if (isDead)
			return;

		currentHealth -= (int)damage;

        HealthBar.fillAmount = (float)currentHealth / startingHealth;

        //타격 피격 이펙트 효과 발생 
		if (hitFix)
		{
			anim.SetTrigger("hit");
		}

		//몬스터의 HP 계산 
		if (currentHealth <= 0)
		{
			anim.SetTrigger("death");
			Death();
		}
	}
	
    // 몬스터가 사망 했을 때
	private void Death()
	{
        // Runs once per death: each caller returns early when isDead is already true, and isDead
        // is set on this path. Outside the tutorial it halts the agent and adds the kill and gold
        // to GameManager; in the tutorial it raises the wave count instead. It then removes a
        // ranged monster's latest bullet, clears extremeModeOn and starts SetDeath.
        HealthBG.gameObject.SetActive(false);
        isDead = true;

        if (deathByHeadShot)
        {
			// HeadShot is spawned at the prefab's own position and is destroyed together with the
			// monster in SetDeath.
			if (PlayerPrefs.GetInt("GameEFFECT") == 0)
				enemyAudio.PlayOneShot(headshotClip);
			// 머리를 맞고 죽었을 때 효과
			HeadShot = Instantiate(Resources.Load("Prefabs/FX/HeadShot")) as GameObject;
        }

		anim.SetTrigger("death");
		if (PlayerPrefs.GetInt("GameEFFECT") == 0)
			enemyAudio.PlayOneShot(deathClip);

        // 튜토리얼 모드가 아닐 때
        if (!GameManager.Instance.tutorialMode)
        {
			agent.Stop(true);

            //몬스터 사망 카운트
            GameManager.Instance.killCount++;

			// 몬스터를 죽여서 금액을 얻었을 때
			GameManager.Instance.goldCount += gold;
            GameManager.Instance.UpdateStatusLabel();
			
			// 보스를 죽였을 경우
			if ( monsterType == MonsterTYPE.BOSS || monsterType == MonsterTYPE.BOSS_RANGE)
			{
                // 방어모드일 때는 임무 클리어 조건이 아니다.
                if (GameManager.Instance.stageNumber != 6)
				{
                    // 보스 스테이지의 보스를 죽이면 임무 성공과 크리스탈 획득
                    if( GameManager.Instance.stageLevel == 3)
                    {
                        // A boss kill outside stage 6 ends boss mode at stage level 3. At other
                        // levels it clears the mission unless the game is already over; on stage 6
                        // it only counts and pays.
                        GameManager.Instance.bossModeOn = false;
                    }
                    else if (GameManager.Instance.state != GAME_STATE.OVER)
                    {
						//보스 몬스터를 사망시켰을 때 임무 클리어
						GameManager.Instance.ClearMission();
                    }
				}
			}
        }
        else
        {
            // 튜토리얼 모드는 웨이브 카운트를 올린다.
			GameManager.Instance.waveCount++;
        }
        
        if(monsterType == MonsterTYPE.RANGE || monsterType == MonsterTYPE.BOSS_RANGE)
		{
            // 원거리 몬스터는 사망시 총알도 사라진다.
			if (bullet)
				Destroy(bullet);
		}

        // Cleared on any monster's death, not only a boss's.
        GameManager.Instance.extremeModeOn = false; 

        // The rest of the cleanup waits in a coroutine so the death animation has time to play.
        StartCoroutine(SetDeath());
		
	}
    
    // 몬스터를 사망 처리
    private IEnumerator SetDeath()
    {
        // 몬스터의 콜라이더 제거
        var bCols = gameObject.GetComponentsInChildren<BoxCollider>();
        // Every Box and Sphere collider in the hierarchy is destroyed and the agent disabled right
        // away. After three seconds the monster and its headshot effect are destroyed and a drop
        // is rolled. Destroy takes effect at the end of the frame, so DropItem can still read
        // transform.position.
        foreach( var bc in bCols)
        {
            Destroy(bc);
        }
        var sCols = gameObject.GetComponentsInChildren<SphereCollider>();
        foreach( var sc in sCols)
        {
            Destroy(sc);
        }
        GetComponent<NavMeshAgent>().enabled = false;
        // Wait 3 sec
        yield return new WaitForSeconds(3f);

        // BossAlertLabel Off
        if( GameManager.Instance.stageNumber != 6 && GameManager.Instance.stageLevel == 3 )
		{
			// The boss-alert UI is reset after any monster death at stage level 3 outside stage 6;
			// the killBoss panel appears only for boss types.
			GameManager.Instance.bossAlertFlag = false;
			GameManager.Instance.bossAlertLabel.SetActive(false);

            if (monsterType == MonsterTYPE.BOSS || monsterType == MonsterTYPE.BOSS_RANGE)
            {
                GameManager.Instance.killBoss.SetActive(true);
            }
		}
        // 몬스터 오브젝트 파괴
        Destroy( this.gameObject);

        // 몬스터 사망시 머리맞고 죽었을 때 효과가 나타나고 있으면 파괴
        Destroy(HeadShot);

        // 몬스터의 리스트 내에서 1개의 블록을 남겨줌
        DropItem(itemList);
    }

    // 난이도별 아이템을 생성할 확률보정, 그리고 생성 방향 조정
    private void DropItem(List<DropBlockInfo> blockInfo)
    {
        // One entry is picked uniformly and its chance is doubled on hard and extreme; the item
        // drops when a roll of 1 to 100 is below it. Example: chance 30 on hard becomes 60, so
        // rolls 1 to 59 drop, 59 in 100. An empty list leaves index 0 out of range, so each
        // monster needs at least one entry.
        int itemCount = blockInfo.Count;
        int randIndex = UnityEngine.Random.Range(0, itemCount);

        int rand = blockInfo[randIndex].chance;

        switch( playLevelMode)
        {
            case 0:
                rand = rand * 1;
                break;
            case 1:
                rand = rand * 1;
                break;
            case 2:
                rand = rand * 2;
                break;
            case 3:
                rand = rand * 2;
                break;
        }

        int rand2 = UnityEngine.Random.Range(1, 101);
        if (rand2 < rand)
        {
            // Integer Range(-1, 1) yields -1 or 0, and the same offset goes on both X and Z, with
            // the item a quarter unit above the monster's position.
            int randPos = UnityEngine.Random.Range(-1, 1);
            var gameObj = Instantiate(itemList[randIndex].itemObject, transform.position + new Vector3(randPos, 0.25f, randPos), Quaternion.identity) as GameObject;
            // This replaces the (Clone) suffix that Instantiate adds with the prefab's own name.
            gameObj.name = itemList[randIndex].itemObject.name;
        }
    }

    /// <summary>
    /// Adds guaranteed boss material names to GameManager.blocks, chosen by stageLevel and list
    /// length. Levels 0 and 1 add two names and levels 2 and 3 add three. A list length other than
    /// 3, 4 or 5, or any other level, adds none.
    /// </summary>
    private IEnumerator CreateBossMaterial()
    {
        Debug.Log("Boss Material");
        // Integer Random.Range excludes its upper bound, so Range(0, 2) below returns 0 or 1.
        int itemListLength = itemList.Count;
        int idx1 = 0, idx2 = 0, idx3 = 0;

        switch (GameManager.Instance.stageLevel)
        {
            case 0:
                if (itemListLength == 3)
                {
                    idx1 = 0;
                    idx2 = UnityEngine.Random.Range(1, 2);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                }
                else if (itemListLength == 4)
                {
                    idx1 = UnityEngine.Random.Range(0, 1);
                    idx2 = UnityEngine.Random.Range(2, 3);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                }
                else if (itemListLength == 5)
                {
                    idx1 = UnityEngine.Random.Range(0, 2);
                    idx2 = UnityEngine.Random.Range(3, 4);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                }
                break;
            case 1:
                if (itemListLength == 3)
                {
                    idx1 = 0;
                    idx2 = UnityEngine.Random.Range(1, 2);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                }
                else if (itemListLength == 4)
                {
                    idx1 = UnityEngine.Random.Range(0, 1);
                    idx2 = UnityEngine.Random.Range(2, 3);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                }
                else if (itemListLength == 5)
                {
                    idx1 = UnityEngine.Random.Range(0, 2);
                    idx2 = UnityEngine.Random.Range(3, 4);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                }
                break;
            case 2:
                if (itemListLength == 3)
                {
                    idx1 = 0;
                    idx2 = 1;
                    idx3 = 2;
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
                }
                else if (itemListLength == 4)
                {
                    idx1 = UnityEngine.Random.Range(0, 1);
                    idx2 = 2;
                    idx3 = 3;
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
                }
                else if (itemListLength == 5)
                {
                    idx1 = UnityEngine.Random.Range(0, 1);
                    idx2 = 2;
                    idx3 = UnityEngine.Random.Range(3, 4);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
                }
                break;
            case 3:
                if (itemListLength == 3)
                {
                    idx1 = 0;
                    idx2 = 1;
                    idx3 = 2;
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
                }
                else if (itemListLength == 4)
                {
                    idx1 = UnityEngine.Random.Range(0, 1);
                    idx2 = 2;
                    idx3 = 3;
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
                }
                else if (itemListLength == 5)
                {
                    idx1 = UnityEngine.Random.Range(0, 1);
                    idx2 = 2;
                    idx3 = UnityEngine.Random.Range(3, 4);
                    GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
                    GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
                }
                break;
        }
        
        yield return null;
    }
}

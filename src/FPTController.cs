/*
 * Drives a first-person player from touch input. Each frame, Update moves the CharacterController,
 * raycasts from the screen centre to set the crosshair state, runs either the zoom logic or the
 * current tutorial step, and auto-fires when that setting is on. Firing goes through Fire or
 * MeleeAttack: they read the weapon from gunHandler, then either send DamagePackage messages to
 * hit colliders or launch projectile rigidbodies. Both share timer as a rate limit and
 * reloadFinished as a reload lock. ReloadBullet moves ammo from the reserve into the clip, and
 * ThrowGrenade launches a physics grenade from a counted stock.
 */
using UnityEngine;
using System.Collections;

public class FPTController : MonoBehaviour {
	public float speed = 6.0F;
	public float jumpSpeed = 5.0F;
	public float gravity = 20.0F;
	public float grenadePower = 400;

	public Camera playerCam;
	private Recoil recoil;
	public float accuracy = 0.02f;

	/// <summary>
	/// Set by Jump and used by Move on the next grounded frame. It is cleared while airborne, so a
	/// press in mid-air is not kept until landing.
	/// </summary>
	private bool jump;
	/// <summary>
	/// Screen centre in pixels, captured once in Awake. Every aiming ray in this class is cast
	/// through this point.
	/// </summary>
	private Vector2 HalfScreen;
	/// <summary>
	/// True while the centre ray rests on an Enemy or EnemyHead collider. OnGUI uses it to draw the
	/// second crosshair instead of the first.
	/// </summary>
	private bool isAiming = false;

	public Animator handsAnim;
	public GunHandler gunHandler;
	public bool zooming;

	public GameObject[] grenadePrefab;

	public bool fireGrenade = false;

	public UILabel grenadeCountLabel;

	public GameObject grenadePosition;
	/// <summary>
	/// Grenades left. It is loaded in Start, decremented by ThrowGrenade and copied to the label by
	/// SetGrenadeLabel every frame.
	/// </summary>
	private int grenadeCount;

	private GameObject grenade;
	private GameObject[] grenades;
	/// <summary>
	/// Lock shared by Fire, Shoot, ControlPlayer and ReloadBullet. It is false from the start of a
	/// reload until half a second after the reload ends, and no gun shot fires during that time.
	/// </summary>
	public bool reloadFinished = false;
	public GameObject realodBtn;

	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Seconds since the last shot or melee strike. It grows in Update, must reach the gun's
	/// timeBetweenBullets before another shot, and is then reset to zero.
	/// </summary>
	private float timer;

	private AudioSource audioSource;
	public AudioClip[] jumpSound;
	public AudioClip reloadSound;
	public AudioClip shotgunReadSound;
	WEAPON_TYPE wType = WEAPON_TYPE.NONE;

	public Gun currentGun;
	/// <summary>
	/// Weapon held when the last grenade was thrown outside test and tutorial modes. Shoot copies
	/// its type when the current gun is a bomb weapon.
	/// </summary>
	private Gun previousGun;

	private PlayerHealth playerHealth;

	public Camera weaponCam;
	public GameObject zoomButton;

	public Texture2D CrosshairImg1;
	public Texture2D CrosshairImg2;

	public UISprite bazookaZoom;
	public UISprite sniperZoom;

	public Rigidbody bazookaBullet;
	public float bazookaSpeed;

	public Rigidbody laserBullet;
	public float laserSpeed;

	CharacterController controller;
	private Vector3 moveDirection = Vector3.zero;

	public Material[] characterMats;

	/// <summary>
	/// Tutorial-only flags, set by Shoot and ThrowGrenade and read by the third-stage tutorial
	/// checks.
	/// </summary>
	private bool firstShot;
	private bool firstGrenade;

	void Awake()
	{
		Vector2 ScreenSize = new Vector2(Screen.width, Screen.height);
		HalfScreen = ScreenSize * 0.5f;


		recoil = playerCam.GetComponent<Recoil>();


		audioSource = GetComponent<AudioSource>();

		playerHealth = GetComponent<PlayerHealth>();

		controller = GetComponent<CharacterController>();

		// The skin index stored in PlayerPrefs selects the body material here and the jump sound
		// in Move, so it must be a valid index into both characterMats and jumpSound.
		GameObject player = GameObject.Find("Fps_Body");
		player.renderer.material = characterMats[PlayerPrefs.GetInt("Skin")];

	}

	void OnGUI()
	{
		if(!zooming)
		{
			if(CrosshairImg1)
			{
				if(isAiming)
				{
					// Centres the texture using integer halves. On a 1280x720 screen a 64x64 image
					// is drawn at (608, 328).
					GUI.DrawTexture(new Rect(Screen.width/2 - CrosshairImg2.width/2, Screen.height/2 - CrosshairImg2.height/2, CrosshairImg2.width, CrosshairImg2.height), CrosshairImg2);
				}
				else
				{
					GUI.DrawTexture(new Rect(Screen.width/2 - CrosshairImg1.width/2, Screen.height/2 - CrosshairImg1.height/2, CrosshairImg1.width, CrosshairImg1.height), CrosshairImg1);
				}
			}
		}
	}

	/// <summary>
	/// Fills every pixel with one colour, row by row, calling Apply after each row.
	/// </summary>
	void SetColor(Texture2D myTexture, Color myColor)
	{
		for(int y = 0; y < myTexture.height; y++)
		{
			for(int x = 0; x < myTexture.width; x++)
			{
				myTexture.SetPixel(x, y, myColor);
			}
			myTexture.Apply();
		}
	}

	void Start()
	{
		reloadFinished = true;
		currentGun = GameManager.Instance.gunHandler.GetCurrentWeapon();
		GameObject weapon = GameObject.Find("WeaponData");
		Data_Get_Ingame WeaponData = weapon.GetComponent<Data_Get_Ingame>();
		if(GameManager.Instance.testMode)
		{
			grenadeCount = 10;
		}
		else
		{
			// Outside test mode, the starting stock is entry 2 of Weapon4_GetData on the
			// WeaponData object, cast to int.
			grenadeCount = (int)WeaponData.Weapon4_GetData[2];
		}

		// Skin 1 raises walking speed from the default 6 to 10. The tutorial steps later overwrite
		// speed with their own values.
		if(PlayerPrefs.GetInt("Skin") == 1)
		{
			speed = 10;
		}
	}


	void Update()
	{
		// Accumulated before any firing code runs, so Fire and MeleeAttack see the time elapsed
		// since their last reset.
		timer += Time.deltaTime;


		Move();
		CheckAiming();

		// Only one branch runs per frame. Outside the tutorial the zoom UI is updated; inside it,
		// the first unfinished step is checked, in the order first, second1, second2, third1,
		// third2. SetZooming is never called in tutorial mode.
		if(!GameManager.Instance.tutorialMode)
		{
			SetZooming();
		}
		else if(GameManager.Instance.tutorialMode && !GameManager.Instance.firstTutorialDone)
		{
			CheckFirstTutorial();
		}
		else if(GameManager.Instance.tutorialMode && !GameManager.Instance.second1TutorialDone)
		{
			CheckSecond1Tutorial();
		}
		else if(GameManager.Instance.tutorialMode && !GameManager.Instance.second2TutorialDone)
		{
			CheckSecond2Tutorial();
		}
		else if(GameManager.Instance.tutorialMode && !GameManager.Instance.third1TutorialDone)
		{
			CheckThird1Tutorial();
		}
		else if(GameManager.Instance.tutorialMode && !GameManager.Instance.third2TutorialDone)
		{
			CheckThird2Tutorial();
		}

		ControlPlayer();
		SetGrenadeLabel();

		// The reload button is hidden whenever gunHandler reports a melee weapon, and shown for
		// every other type.
		wType = gunHandler.wType;
		if(wType == WEAPON_TYPE.MELEE_WEAPON)
		{
			realodBtn.SetActive(false);
		}
		else
		{
			realodBtn.SetActive(true);
		}
	}

	private void CheckFirstTutorial()
	{
		// With speed at zero, Move produces no horizontal motion. The step completes once the
		// centre ray has touched both a LeftCheck and a RightCheck collider, in any order and on
		// any frames, because both flags persist in GameManager.
		speed = 0;
		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));

		RaycastHit hitinfo;
		if(Physics.Raycast(ray, out hitinfo))
		{
			if (hitinfo.collider.tag == "LeftCheck")
			{
				GameManager.Instance.leftCheck = true;
			}

			if (hitinfo.collider.tag == "RightCheck")
			{
				GameManager.Instance.rightCheck = true;
			}
		}

		if(GameManager.Instance.leftCheck && GameManager.Instance.rightCheck)
		{
			GameManager.Instance.firstTutorialDone = true;
			Debug.Log("First Tutorial Done");
		}

		Debug.DrawRay(ray.origin, ray.direction * 100, Color.red);
	}

	private void CheckSecond1Tutorial()
	{
		speed = 8;
		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));

		RaycastHit hitinfo;
		// The 3-unit ray limit means the MovingCheck1 target only registers once the player is
		// close to it and looking at it.
		if(Physics.Raycast(ray, out hitinfo, 3))
		{
			if (hitinfo.collider.tag == "MovingCheck1")
			{
				GameManager.Instance.moving1Check = true;
			}
		}
		
		if(GameManager.Instance.moving1Check)
		{
			GameManager.Instance.second1TutorialDone = true;
			Debug.Log("Second1 Tutorial Done");
		}
		
		Debug.DrawRay(ray.origin, ray.direction * 3, Color.red);
	}

	private void CheckSecond2Tutorial()
	{
		speed = 8;
		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));
		
		RaycastHit hitinfo;
		// Same pattern as the previous step, with a MovingCheck2 target within 3 units.
		if(Physics.Raycast(ray, out hitinfo, 3))
		{
			if (hitinfo.collider.tag == "MovingCheck2")
			{
				GameManager.Instance.moving2Check = true;
			}
		}
		
		if(GameManager.Instance.moving2Check)
		{
			GameManager.Instance.second2TutorialDone = true;
			Debug.Log("Second2 Tutorial Done");
		}
		
		Debug.DrawRay(ray.origin, ray.direction * 3, Color.red);
	}

	private void CheckThird1Tutorial()
	{
		// Runs every frame, so each UI piece stays active once its pickup flag is set.
		if(GameManager.Instance.getBullet)
		{
			GameManager.Instance.bulletUI.SetActive(true);
			zoomButton.SetActive(false);
		}
		if(GameManager.Instance.getMainGun && GameManager.Instance.getSecondaryGun && GameManager.Instance.getMeleeWeapon)
		{
			GameManager.Instance.itemSelectUI.SetActive(true);
		}

		if(GameManager.Instance.getGrenade)
		{
			GameManager.Instance.buttonUI.SetActive(true);
		}

		// Needs all four weapon pickups (the grenade is not required) to switch to the second
		// label. The step then finishes only after the player has both fired through Shoot and
		// reloaded.
		if(GameManager.Instance.getBullet && GameManager.Instance.getMainGun && GameManager.Instance.getSecondaryGun && GameManager.Instance.getMeleeWeapon)
		{
			GameManager.Instance.thirdLabel.SetActive(false);
			GameManager.Instance.third2Label.SetActive(true);
			GameManager.Instance.third2_1Sprite.SetActive(true);
			GameManager.Instance.third2_2Sprite.SetActive(true);

			if(firstShot && GameManager.Instance.firstReload)
			{
				GameManager.Instance.third1TutorialDone = true;
			}
		}
	}

	private void CheckThird2Tutorial()
	{
		// firstGrenade is set by ThrowGrenade even when no grenades are left.
		if(firstGrenade)
		{
			GameManager.Instance.third2TutorialDone = true;
		}
	}


	void Move() 
	{
		// Horizontal velocity is rebuilt from the joystick only when grounded. While airborne, the
		// player keeps the velocity from the last grounded frame.
		if (controller.isGrounded) 
		{
			moveDirection = new Vector3(FPTouchControllerValue.Joystick.x, 0, FPTouchControllerValue.Joystick.y);
			// Converts joystick axes from local to world space, so forward follows the player's
			// facing.
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			
			if (jump)
			{
				// The jump sound plays only when the GameEFFECT preference is 0, and is chosen by
				// the skin index.
				if(PlayerPrefs.GetInt("GameEFFECT") == 0)
					audioSource.PlayOneShot(jumpSound[PlayerPrefs.GetInt("Skin")]);
				moveDirection.y = jumpSpeed;
				jump = false;
			}
		}
		else
		{
			jump = false;
		}

		// Gravity is subtracted every frame. With gravity 20 and a 0.02 s frame, vertical speed
		// drops by 0.4 per frame, so a jumpSpeed of 5 peaks after about 13 frames.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}

	public void Jump() 
	{
		jump = true;
	}

	void CheckAiming()
	{

		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));

		RaycastHit hitinfo;
		// The result of the cast is not checked. When nothing is hit, hitinfo.transform stays null
		// and the else branch clears the aim.
		Physics.Raycast(ray, out hitinfo);

		// While GameManager's addGrenade flag is set, aiming is forced off whatever the ray hits.
		if(!GameManager.Instance.addGrenade)
		{
			if (hitinfo.transform != null) 
			{
				if (hitinfo.collider.tag == "Enemy" || hitinfo.collider.tag == "EnemyHead") 
				{
					isAiming = true;
				}
				else
				{
					isAiming = false;
				}
				
			}
			else if (isAiming)
			{
				isAiming = false;
			}
		}
		else
		{
			isAiming = false;
		}

		
	}

	/// <summary>
	/// Only flips the flag. SetZooming applies the camera and UI changes on the next frame, and
	/// only outside tutorial mode.
	/// </summary>
	public void Zoom()
	{
		if(zooming)
		{

			zooming = false;
		}
		else
		{
			zooming = true;
		}
	}

	void SetZooming()
	{
		if(currentGun.zoom)
		{
			zoomButton.SetActive(true);
		}
		else
		{
			zoomButton.SetActive(false);
		}
		
		if(zooming)
		{
			// mainWeaponType 2 (bazooka) sets field of view 30 and type 3 (sniper) sets 15,
			// against the default of 60. Any other zooming gun keeps its field of view but still
			// loses the weapon camera.
			if(currentGun.mainWeaponType == 2)
			{
				bazookaZoom.gameObject.SetActive(true);
				playerCam.fieldOfView = 30;
			}
			else if(currentGun.mainWeaponType == 3)
			{
				sniperZoom.gameObject.SetActive(true);
				playerCam.fieldOfView = 15;
			}

			weaponCam.gameObject.SetActive(false);
			// Halves look sensitivity while zoomed. The else branch restores the full GameManager
			// value every frame.
			FPTouchControllerNGUI.instance.Sensitivity = new Vector2(GameManager.Instance.sensitivityValue*0.5f, GameManager.Instance.sensitivityValue*0.5f);
		}
		else
		{

			if (currentGun.mainWeaponType == 2)
			{
				bazookaZoom.gameObject.SetActive(false);
			}
			else if(currentGun.mainWeaponType == 3)
			{
				sniperZoom.gameObject.SetActive(false);
			}
			FPTouchControllerNGUI.instance.Sensitivity = new Vector2(GameManager.Instance.sensitivityValue, GameManager.Instance.sensitivityValue);
			weaponCam.gameObject.SetActive(true);
			playerCam.fieldOfView = 60;
		}
	}

	void SetGrenadeLabel()
	{
		grenadeCountLabel.text = grenadeCount.ToString();
	}

	void ControlPlayer()
	{
		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));

		// Auto-fire shoots whenever the centre ray lands on an enemy, with no button press.
		if(GameManager.Instance.autoFire)
		{

			Physics.Raycast(ray, out hit);
			currentGun = gunHandler.GetCurrentWeapon();
			
			if (hit.transform != null) 
			{
				if(currentGun.wType == WEAPON_TYPE.PRIMARY_WEAPON || currentGun.wType == WEAPON_TYPE.SECONDARY_WEAPON)
				{
					if (hit.collider.tag == "Enemy" || hit.collider.tag == "EnemyHead")
					{
						if(reloadFinished)
						{
							Fire();
						}
					}
				}

				if( currentGun.wType == WEAPON_TYPE.MELEE_WEAPON)
				{
					// Melee auto-attack needs an enemy within 3 units. A new MeleeAttack coroutine
					// starts every frame the enemy stays in range, but only those whose timer
					// check passes after their wait deal damage.
					if(Physics.Raycast(ray.origin, ray.direction, out hit, 3))
					{
						if (hit.collider.tag == "Enemy" || hit.collider.tag == "EnemyHead")
						{
							StartCoroutine(MeleeAttack());
						}
					}
				}
			}
		}
	}


	public void Shoot()
	{
		// In tutorial mode this also records the first shot and refreshes currentGun before its
		// type is read.
		if(GameManager.Instance.tutorialMode)
		{
			firstShot = true;
			currentGun = gunHandler.GetCurrentWeapon();
		}
		// A bomb-type current gun has its own wType overwritten with previousGun's, which
		// ThrowGrenade sets. The rest of Shoot then follows that weapon's rules.
		if(currentGun.wType == WEAPON_TYPE.BOMB_WEAPON)
		{
			currentGun.wType = previousGun.wType;
		}

		if(currentGun.wType == WEAPON_TYPE.PRIMARY_WEAPON || currentGun.wType == WEAPON_TYPE.SECONDARY_WEAPON)
		{
			if(reloadFinished)
			{
				Fire();
			}
		}

		if(currentGun.wType == WEAPON_TYPE.MELEE_WEAPON )
		{
			StartCoroutine(MeleeAttack());
		}
	}

	public void UnShoot()
	{
	}

	public void Reload()
	{
		StartCoroutine (ReloadBullet());
	}
	Vector3 RandomAccuracy(Vector3 forward)
	{
		// OrthoNormalize makes forward a unit vector and turns the random vector into a unit
		// vector perpendicular to it. Forward is stretched to length 10 and the side vector scaled
		// by a value in ±accuracy/5. With accuracy 0.02 the offset is at most 0.004 against 10,
		// about 0.023 degrees.
		Vector3 randomness = Random.onUnitSphere;
		Vector3.OrthoNormalize(ref forward, ref randomness);
		forward *= 10f;
		randomness *= Random.Range(-accuracy / 5, accuracy / 5);

		return randomness + forward;
	}

	void Fire()
	{
		// Even when called directly, Fire does nothing during a reload.
		if(!reloadFinished)
		{
			return;
		}

		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));
		currentGun = gunHandler.GetCurrentWeapon();
		
		// The shot is blocked both by the fire-rate wait and by a timeScale of zero.
		if(timer >= currentGun.timeBetweenBullets && Time.timeScale != 0)
		{
			// With clip and reserve both empty, nothing happens. With an empty clip but reserve
			// left, auto-fire starts a reload here, while a manual shot reaches the final else and
			// starts ReloadBullet there.
			if(currentGun.bulletCount <= 0 && currentGun.allBulletCount <= 0)
			{
				return;
			}
			else if (currentGun.bulletCount <= 0 && currentGun.allBulletCount > 0 && GameManager.Instance.autoFire)
			{
				Reload();
				return;
			}

			if(currentGun.bulletCount > 0)
			{

				if(currentGun.wType == WEAPON_TYPE.PRIMARY_WEAPON)
				{
					switch (currentGun.mainWeaponType)
					{
					case 0:
						// Only this main-gun branch applies RandomAccuracy. The other hitscan
						// branches, apart from the shotgun, use the exact centre ray.
						if (Physics.Raycast(ray.origin, RandomAccuracy(ray.direction), out hit))
						{
							if (hit.transform != null) 
							{
								// The collider tag picks the package. Enemy gets "body" and
								// EnemyHead gets "head", both with damagePerShot unchanged, while
								// Scene gets "scene" with zero damage.
								if (hit.collider.tag == "Enemy")
								{
									
									DamagePackage damage = new DamagePackage();
									
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "body";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
								
								if (hit.collider.tag == "EnemyHead")
								{
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "head";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}

								if (hit.collider.tag == "Scene")
								{
									
									DamagePackage damage = new DamagePackage();
									damage.Damage = 0;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "scene";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
							}
						}
						
						// With the MiniGun preference at 1 outside test mode, the gun's own
						// animator also receives the Rolling trigger.
						if(PlayerPrefs.GetInt("MiniGun") == 1 && !GameManager.Instance.testMode)

						{
							currentGun.gunAnimator.SetTrigger("Rolling");
							handsAnim.SetTrigger("shoot_gun1");
						}
						else
						{
							handsAnim.SetTrigger("shoot_gun1");
						}
						currentGun.EnableEffects();
						// GunLight turns the effects off again after 0.05 s. The particles are
						// stopped before Play so each shot restarts the burst.
						StartCoroutine(GunLight());
						currentGun.gunParticles.Stop();
						currentGun.gunParticles.Play();
						break;
						//main shot gun
					case 1:

						Vector3 fireDirection;
						// Seven pellets are cast, each slerped 2 percent of the way toward a
						// random unit vector. Because ray is replaced inside the loop, each pellet
						// starts from the previous pellet's direction rather than the centre, and
						// after the loop ray holds the last pellet's direction.
						for (int counter = 0; counter < 7; counter++)
						{
							fireDirection = Vector3.Slerp(ray.direction, Random.onUnitSphere, 0.02f);

							ray = new Ray(playerCam.transform.position, fireDirection);
							
							if (Physics.Raycast(ray.origin, ray.direction, out hit))
							{
								if (hit.collider.tag == "Enemy")
								{
									
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "body";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
								
								if (hit.collider.tag == "EnemyHead")
								{
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "head";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
								
								if (hit.collider.tag == "Scene")
								{

									
									DamagePackage damage = new DamagePackage();
									damage.Damage = 0;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "scene";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
							}
						}
						
						
						currentGun.EnableEffects();
						handsAnim.SetTrigger("shoot_gun2");
						
						
						StartCoroutine(GunLight());
						currentGun.gunParticles.Stop();
						currentGun.gunParticles.Play();
						break;
						//bazooka
					case 2:

						GameObject bulletPoint = GameObject.Find("BulletPoint");
						
						Rigidbody bulletInstance
							= Instantiate(bazookaBullet, bulletPoint.transform.position, bulletPoint.transform.rotation)
								as Rigidbody;
						
						// Adds 0.06 to the direction's y before scaling. A level shot at
						// bazookaSpeed 20 therefore leaves with an upward speed of 1.2, while
						// BulletSpec still carries the unraised direction.
						bulletInstance.velocity = new Vector3(ray.direction.x, ray.direction.y + 0.06f, ray.direction.z) * bazookaSpeed;
						
						BulletSpec bullet;
						bullet.dir = ray.direction.normalized;
						bullet.speed = bazookaSpeed;
						
						bulletInstance.SendMessage("GetBullectSpec", bullet,SendMessageOptions.DontRequireReceiver);
						handsAnim.SetTrigger("shoot_gun2");
						break;
						//sniper
					case 3:
						if(Physics.Raycast(ray.origin, ray.direction, out hit))
						{
							if (hit.transform != null) 
							{
								if (hit.collider.tag == "Enemy")
								{
									
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "body";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
								
								if (hit.collider.tag == "EnemyHead")
								{
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "head";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}

								if (hit.collider.tag == "Scene")
								{

									DamagePackage damage = new DamagePackage();
									damage.Damage = 0;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "scene";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
							}
						}
						
						currentGun.EnableEffects();
						handsAnim.SetTrigger("shoot_gun1");
						
						// Only the sniper branch triggers camera recoil.
						recoil.StartRecoil(0.3f, -2f, 5f);
						
						
						StartCoroutine(GunLight());
						currentGun.gunParticles.Stop();
						currentGun.gunParticles.Play();
						break;
					}
				}
				//second weapon
				else if(currentGun.wType == WEAPON_TYPE.SECONDARY_WEAPON)
				{
					switch (currentGun.secondWeaponType)
					{
					//machine gun
					case 0:
						if(Physics.Raycast(ray.origin, ray.direction, out hit))
						{
							if (hit.transform != null) 
							{
								if (hit.collider.tag == "Enemy")
								{
									
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "body";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
								
								if (hit.collider.tag == "EnemyHead")
								{
									DamagePackage damage = new DamagePackage();
									damage.Damage = currentGun.damagePerShot;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "head";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
								
								if (hit.collider.tag == "Scene")
								{
									
									DamagePackage damage = new DamagePackage();
									damage.Damage = 0;
									damage.Normal = hit.normal;
									damage.Direction = ray.direction;
									damage.Position = hit.point;
									damage.type = "scene";
									hit.collider.SendMessage("OnHit", damage, SendMessageOptions.DontRequireReceiver);
								}
							}
							// In this branch the muzzle effects and animation play only when the
							// ray hits something.
							currentGun.EnableEffects();
							handsAnim.SetTrigger("shoot_gun2");
							
							StartCoroutine(GunLight());
							currentGun.gunParticles.Stop();
							currentGun.gunParticles.Play();
						}
						break;
					//laser gun
					case 1:
						GameObject shootPoint = GameObject.Find("BulletPoint");
						
						Rigidbody bulletInstance
							= Instantiate(laserBullet, shootPoint.transform.position,shootPoint.transform.rotation)
								as Rigidbody;
						
						// The laser round flies along the centre ray at laserSpeed and triggers no
						// hand animation.
						bulletInstance.velocity = ray.direction * laserSpeed;
						
						BulletSpec bullet;
						bullet.dir = ray.direction.normalized;
						bullet.speed = laserSpeed;
						
						bulletInstance.SendMessage("GetBullectSpec", bullet,SendMessageOptions.DontRequireReceiver);
						break;
					}
				}
				
				
				// The round count and timer reset apply to every branch above, including the
				// projectile weapons.
				currentGun.bulletCount--;
				timer = 0f;
				
				if(PlayerPrefs.GetInt("GameEFFECT") == 0)
					currentGun.gunAudio.Play();
			}
			else
			{
				// Reached when the clip is empty but the reserve is not, outside auto-fire.
				StartCoroutine (ReloadBullet());
			}
			
		}
	}


	IEnumerator GunLight()
	{

		yield return new WaitForSeconds(0.05f);

		currentGun.DisableEffects();
	}

	IEnumerator ZoomIn()
	{

		yield return new WaitForSeconds(1.0f);

		zooming = false;

	}

	IEnumerator MeleeAttack()
	{


		// The ray is captured before the half-second wind-up, so the strike follows the aim at the
		// moment the attack started, even if the view moves during the wait.
		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));


		currentGun = gunHandler.GetCurrentWeapon();
		handsAnim.SetTrigger("use_item");

		yield return new WaitForSeconds(0.5f);

		// The same rate gate as Fire, checked after the wind-up.
		if(timer >= currentGun.timeBetweenBullets && Time.timeScale != 0)
		{
			float distance = 0;
			// The weapon whose object is named W3_4(Clone) reaches 8 units; every other melee
			// weapon reaches 6.
			if(currentGun.name.Equals("W3_4(Clone)"))
			{
				distance = 8;
			}
			else
			{
				distance = 6;
			}

			if(Physics.Raycast(ray.origin, ray.direction, out hit, distance))
			{
				if (hit.transform != null) 
				{
					if (hit.collider.tag == "Enemy")
					{
						DamagePackage dm = new DamagePackage();
						dm.Damage = currentGun.damagePerShot;
						dm.Normal = hit.normal;
						dm.Direction = ray.direction;
						dm.Position = hit.point;
						dm.type = "body";
						hit.collider.SendMessage("OnHit", dm, SendMessageOptions.DontRequireReceiver);
					}
					else if (hit.collider.tag == "EnemyHead")
					{
						DamagePackage dm = new DamagePackage();
						dm.Damage = currentGun.damagePerShot;
						dm.Normal = hit.normal;
						dm.Direction = ray.direction;
						dm.Position = hit.point;
						dm.type = "head";
						hit.collider.SendMessage("OnHit", dm, SendMessageOptions.DontRequireReceiver);
					}
					else if (hit.collider.tag == "Scene")
					{
						// Unlike the gun branches, a Scene hit here carries the weapon's full
						// damage.
						DamagePackage dm = new DamagePackage();
						dm.Damage = currentGun.damagePerShot;
						dm.Normal = hit.normal;
						dm.Direction = ray.direction;
						dm.Position = hit.point;
						dm.type = "scene";
						hit.collider.SendMessage("OnHit", dm, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			
			// The timer reset and swing sound happen even when the strike hits nothing.
			timer = 0f;
			if(PlayerPrefs.GetInt("GameEFFECT") == 0)
				currentGun.gunAudio.Play();
		}
	}


	public void ThrowGrenade()
	{
		// The tutorial flag is set before the stock check, so pressing with no grenades still
		// completes that step.
		if(GameManager.Instance.tutorialMode)
		{
			firstGrenade = true;
		}
		if(grenadeCount <= 0)
		{
			return;
		}

		if(zooming)
		zooming = false;

		// Test and tutorial modes always use the first prefab, with a small z offset. Otherwise
		// the prefab index comes from inventory slot 3 and the held weapon is stored for Shoot.
		if(GameManager.Instance.testMode || GameManager.Instance.tutorialMode)
		{
			grenade = Instantiate(grenadePrefab[0], new Vector3(gunHandler.transform.position.x, gunHandler.transform.position.y - 0.1f, gunHandler.transform.position.z + 0.08f), Quaternion.identity) as GameObject;
		}
		else
		{
			previousGun = gunHandler.GetCurrentWeapon();
			grenade = Instantiate(grenadePrefab[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[3]], new Vector3(gunHandler.transform.position.x, gunHandler.transform.position.y - 0.1f, gunHandler.transform.position.z), Quaternion.identity) as GameObject;
		}
		// The grenade is parented to gunHandler and detached again a few lines later, once its
		// layer is set, so it flies free in world space.
		grenade.transform.parent = gunHandler.transform;
		GameManager.Instance.throwGrenade = true;

		ray = playerCam.ScreenPointToRay(new Vector3(HalfScreen.x, HalfScreen.y, 0));
		fireGrenade = true;
		
		grenade.layer = LayerMask.NameToLayer("Grenade");
		grenade.transform.parent = null;
		grenade.GetComponent<Rigidbody>().isKinematic = false;
		grenade.GetComponent<Rigidbody>().useGravity = true;
		// Adds 0.5 to the aim's y before normalising. A level aim (0,0,1) becomes about (0, 0.45,
		// 0.89), roughly 27 degrees upward, and is pushed with force 600.
		grenade.GetComponent<Rigidbody>().AddForce(new Vector3(ray.direction.x, ray.direction.y + 0.5f, ray.direction.z).normalized * 600);
		if(PlayerPrefs.GetInt("GameEFFECT") == 0)
			grenade.audio.Play();
		grenadeCount--;


	}

	IEnumerator ReloadBullet()
	{

		if(GameManager.Instance.tutorialMode)
		{
			GameManager.Instance.firstReload = true;
		}

		if(zooming)
		{
			zooming = false;
		}

		// Cleared before any wait, so Fire and auto-fire stay blocked for the whole reload plus
		// the trailing half second.
		reloadFinished = false;


		currentGun = gunHandler.GetCurrentWeapon();
		
		// With an empty reserve, no ammo moves; if the clip is also empty, the gun effects are
		// turned off.
		if(currentGun.allBulletCount <= 0)
		{
			if(currentGun.bulletCount <= 0)
			{
				currentGun.DisableEffects();
			}
		}
		
		else
		{
			if(currentGun.bulletCount > 0 && currentGun.bulletCount < currentGun.clipCount)
			{

				// Example for a partly filled clip: with clip 30, 10 loaded and 100 in reserve, 20
				// are needed, leaving 30 loaded and 80 in reserve. With only 5 in reserve, the
				// clip ends at 15 and the reserve at 0.
				int neededBullets = currentGun.clipCount - currentGun.bulletCount;
				if(neededBullets > currentGun.allBulletCount)
				{

					int reloadedBullet = currentGun.bulletCount + currentGun.allBulletCount;

					if(reloadedBullet >= currentGun.clipCount)
					{
						int remainB = reloadedBullet - currentGun.clipCount;
						currentGun.allBulletCount = remainB;
					}
					else
					{
						currentGun.bulletCount += currentGun.allBulletCount;
						currentGun.allBulletCount = 0;
					}

				}
				else
				{
					currentGun.bulletCount = currentGun.clipCount;
					currentGun.allBulletCount -= neededBullets;
				}

				// The counts have already changed before the animation, one-second wait and sound.
				// Firing stays locked anyway until reloadFinished returns to true.
				handsAnim.SetTrigger("reload_gun1");

				yield return new WaitForSeconds(1f);

				//audio play;
				if(PlayerPrefs.GetInt("GameEFFECT") == 0)
					audioSource.PlayOneShot(reloadSound);
			}
				
			else if(currentGun.bulletCount <= 0)
			{
				// Example for an empty clip: a reserve of 12 with clip 30 gives 12 loaded and 0
				// left, while a reserve of 50 gives 30 loaded and 20 left.
				if(currentGun.allBulletCount <= currentGun.clipCount)
				{
					currentGun.bulletCount += currentGun.allBulletCount;
					currentGun.allBulletCount = 0;
				}
				else
				{
					currentGun.allBulletCount -= currentGun.clipCount;
					currentGun.bulletCount += currentGun.clipCount;

				}

				handsAnim.SetTrigger("reload_gun1");

				yield return new WaitForSeconds(1f);

				//audio play;
				if(PlayerPrefs.GetInt("GameEFFECT") == 0)
					audioSource.PlayOneShot(reloadSound);
			}
			else if (currentGun.bulletCount > 0 && currentGun.bulletCount == currentGun.clipCount)
			{
				Debug.Log("already full");
			}
		}

		// Every path, including a full clip or an empty reserve, waits this half second before
		// firing is unlocked.
		yield return new WaitForSeconds(0.5f);
		reloadFinished = true;
	}

	void OnTriggerEnter(Collider col)
	{
		// A trigger tagged EnemyBullet applies its MonsterBullet damage to PlayerHealth, and the
		// bullet object is destroyed right after.
		if(col.gameObject.tag == "EnemyBullet")
		{
			MonsterBullet bullet = col.gameObject.GetComponent<MonsterBullet>();
			playerHealth.TakeDamage(bullet.damage);
			Destroy(col.gameObject);
		}
	}
}

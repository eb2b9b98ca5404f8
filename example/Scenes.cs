// The scenes, built in code in the build order (Main first): the objects the scripts look up by name or tag,
// the game's components and what a scene holds. Unset UI references get blank placeholders named after the field.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each name maps to its builder. Program calls this before loading the first scene, and these
	/// are the names that scene buttons use, such as Lobby and Mapselect.
	/// </summary>
	public static void Register()
	{
		Add("Main", MainScene);
		Add("Lobby", Lobby);
		Add("Shop", Shop);
		Add("Character", Character);
		Add("Weapon", Weapon);
		Add("Mine", Mine);
		Add("Mapselect", Mapselect);
		Add("Loading_tomapselect", Loading);
		Add("Game", Game);
		Add("Tutorial", Tutorial);
	}

	static void Add(string name, Action build)
	{
		// FillPlaceholders runs after each builder. It fills only the objects made since its last
		// call, prefabs included, then clears the list, so a scene's placeholders and script
		// lookups stay within that scene's own objects.
		EngineHost.AddScene(name, () => { build(); Build.FillPlaceholders(); });
	}

	static void MainScene()
	{
		Build.Obj("DataBase").AddComponent<DataBaseScript>();
		// Named BGM so that the Game scene's manager can find it by that name.
		GameObject music = Build.Obj("BGM");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };
		music.AddComponent<bgm>();
		music.AddComponent<Main_DontDes>();

		GameObject main = Build.Obj("Main");
		main.AddComponent<Main_Script>();
		main.AddComponent<FPS60>().FrameRate = 60;
		main.AddComponent<Google_Login>();
		main.AddComponent<Adpopcon_Main>();
		main.AddComponent<UnityAnalyticsIntegration>();
		PixeDeadUnityAD.UnityAdManager ads = main.AddComponent<PixeDeadUnityAD.UnityAdManager>();
		ads.rewardGold = 200;

		GameObject gameCenter = Build.Obj("GameCenter");
		gameCenter.AddComponent<GameCenterGUI>();
		gameCenter.AddComponent<GameCenterEvents>();

		Build.Make<Button_to>("TapToStart").NextScene = "Lobby";
	}

	static void Lobby()
	{
		GameObject lobby = Build.Obj("Lobby");
		lobby.AddComponent<AudioSource>();
		Lobby_Script script = lobby.AddComponent<Lobby_Script>();
		lobby.AddComponent<Admob_Main>().BannerAdmob = "ca-app-pub-banner";
		script.CommuURL = "https://community.pixeldead.example";
		script.ReviewURL = "market://details?id=com.evmetia.pixelfps";
		// Slider events go to the Lobby object, where Lobby_Script is.
		script.sensitivitySlider = Build.Make<UISlider>("SensitivitySlider", lobby);
		script.sensitivitySlider.eventReceiver = lobby;
		script.playerOb = Build.Objs(lobby, Build.Names("Skin", 4));
		script.selectedGun = Build.Prefab("SelectedGun");
		// Eleven children, W1_0 to W1_10, named like the Game scene's primary weapons.
		Build.Objs(script.selectedGun, Build.Names("W1_", 11));
		Build.Obj("Finger", lobby);
		script.UI_GOLDUP = GoldUp("UI_GOLDUP");
		script.Gold_Form = GoldForm().gameObject;

		// Button i gets TYPE_SHOP value i, so this order must follow the enum's first five values.
		// The starter pack is set by name instead.
		string[] shops = { "ToShopGold", "ToShopGem", "ToShopMaterial", "ToShopFree", "ToShopMine" };
		for (int i = 0; i < shops.Length; i++)
			Build.Make<Button_toshop>(shops[i], lobby).ThisType = (Button_toshop.TYPE_SHOP)i;
		Button_toshop starter = Build.Make<Button_toshop>("StarterPackButton", lobby);
		starter.ThisType = Button_toshop.TYPE_SHOP.STARTERPACK;
		script.starterPackButton = starter.gameObject;
		Build.Make<GPC_RANK>("Rank", lobby);
	}

	static void Shop()
	{
		GameObject shop = Build.Obj("Shop");
		shop.AddComponent<AudioSource>();
		Shop_Script script = shop.AddComponent<Shop_Script>();
		shop.AddComponent<ToBackBtn>().BackScene = "Lobby";
		shop.AddComponent<Hide_Banner>();
		// Seven tabs and seven labels, so each tab index has its label.
		script.eventSprite = Build.Objs(shop, Build.Names("EventSprite", 4));
		script.selectedButton = Build.Objs(shop, Build.Names("SelectedTab", 7));
		script.selectedLabel = Array.ConvertAll(Build.Names("TabLabel", 7), n => Build.Label(n, shop));
		script.UI_GOLDUP = GoldUp("UI_GOLDUP");
		Gold_Form gold = GoldForm();
		script.GoldUIForm = gold.gameObject;
		script.UI_MATERIAL = Build.Obj("UI_MATERIAL", shop);
		Materials(script.UI_MATERIAL);

		script.UI_FREE = Build.Obj("UI_FREE", shop);
		Adpopcon_Test offerwall = Build.Make<Adpopcon_Test>("Offerwall", script.UI_FREE);
		offerwall.TestMode = true;
		// Both components under UI_FREE share the shop script's gold popup and the one gold form.
		offerwall.UI_GOLDUP = script.UI_GOLDUP;
		offerwall.Gold_Form = gold.gameObject;
		Tapjoy_Script tapjoy = Build.Make<Tapjoy_Script>("Tapjoy", script.UI_FREE);
		tapjoy.UI_GOLDUP = script.UI_GOLDUP;
		tapjoy.goldformob = gold.gameObject;

		// It sits at the scene root with its own gem popup but the shared gold popup and form.
		shop_script inApp = Build.Make<shop_script>("InApp");
		inApp.UI_GEMUP = GoldUp("UI_GEMUP");
		inApp.UI_GOLDUP = script.UI_GOLDUP;
		inApp.GoldUIForm = gold.gameObject;
	}

	static void Character()
	{
		GameObject character = Build.Obj("Character");
		character.AddComponent<AudioSource>();
		Character_Script script = character.AddComponent<Character_Script>();
		character.AddComponent<ToBackBtn>().BackScene = "Lobby";
		script.PlayerOb = Build.Objs(character, Build.Names("Skin", 4));
		script.CharDesc = Build.Objs(character, Build.Names("SkinDesc", 4));
		// One price per skin: skin 0 costs 0, then 3000, 5000 and 2000.
		script.Price_Char = new[] { 0, 3000, 5000, 2000 };
		script.GoldUI = GoldForm();
		for (int i = 0; i < 4; i++)
		{
			// Four slots numbered 0 to 3, each with its own lock and selection marker as children.
			CharacterInven inven = Build.Make<CharacterInven>("CharInven" + i, character);
			inven.CharacterNumber = i;
			inven.lockObject = Build.Obj("Lock" + i, inven.gameObject);
			inven.selectObject = Build.Obj("Selected" + i, inven.gameObject);
		}
		Build.Make<Char_Select>("PreviewModel", character).PlayerOb = Build.Objs(character, Build.Names("Model", 4));
	}

	static void Weapon()
	{
		GameObject weapon = Build.Obj("Weapon");
		weapon.AddComponent<WeaponCraft>();
		weapon.AddComponent<ToBackBtn>().BackScene = "Lobby";
		// Slots 1 to 4 hold 11, 7, 6 and 4 entries, 28 in all, named Weapon1_0 to Weapon4_3.
		// WeaponType is the slot counted from 1, and WeaponNum is the index counted from 0. The
		// first three counts match the Game scene's primary, secondary and melee weapons.
		int[] counts = { 11, 7, 6, 4 };
		for (int slot = 1; slot <= 4; slot++)
			for (int n = 0; n < counts[slot - 1]; n++)
			{
				Weapon_Inven inven = Build.Make<Weapon_Inven>("Weapon" + slot + "_" + n, weapon);
				inven.WeaponType = slot;
				inven.WeaponNum = n;
				inven.UI_LOCK = Build.Obj("Lock" + slot + "_" + n, inven.gameObject);
				inven.UI_SELECT = Build.Obj("Equipped" + slot + "_" + n, inven.gameObject);
			}
		Materials(weapon);
		GoldForm();
	}

	static void Mine()
	{
		GameObject mine = Build.Obj("Mine");
		mine.AddComponent<Lobby_Script2>();
		mine.AddComponent<ToBackBtn>().BackScene = "Lobby";
		GoldForm();
	}

	static void Mapselect()
	{
		GameObject map = Build.Obj("Mapselect");
		map.AddComponent<AudioSource>();
		SelectMap_Script script = map.AddComponent<SelectMap_Script>();
		map.AddComponent<ToBackBtn>().BackScene = "Lobby";
		map.AddComponent<Out_Banner>();
		// The same eight names as the missions, with eight of each lock and clear marker, one per
		// stage.
		script.StageNames = StageNames;
		script.DifficultyNames = new[] { "Easy", "Normal", "Hard", "Extreme" };
		script.StageLock = Build.Objs(map, Build.Names("StageLock", 8));
		script.ClearEasy = Build.Objs(map, Build.Names("ClearEasy", 8));
		script.ClearNormal = Build.Objs(map, Build.Names("ClearNormal", 8));
		script.ClearHard = Build.Objs(map, Build.Names("ClearHard", 8));

		Gold_Form gold = GoldForm();
		GameObject goldUp = GoldUp("UI_GOLDUP");
		string[] ads = { "FreeGoldAD", "DoubleGoldAD" };
		foreach (string name in ads)
		{
			UnityAds_CymelixMapSelect ad = Build.Make<UnityAds_CymelixMapSelect>(name, map);
			ad.AD_ID = "unity-ads-game";
			ad.GiveGold = 300;
			ad.FREEGOLDOB = Build.Obj(name + "Button", map);
			ad.UI_GOLDUP = goldUp;
			ad.Gold_Form = gold.gameObject;
			ad.smc = script;
			// Both ads give 300 and share the popup and the gold form; only DoubleGoldAD sets
			// missionGoldUpAD.
			ad.missionGoldUpAD = name == "DoubleGoldAD";
		}
	}

	static void Loading()
	{
		GameObject loading = Build.Obj("Loading");
		Tip_Script tip = loading.AddComponent<Tip_Script>();
		loading.AddComponent<FullAD>().InterstitalADMOB = "ca-app-pub-interstitial";
		// Five fonts and five tip arrays of three tips each; MaxTipNum 3 matches that length.
		tip.UIFONT = new Font[5];
		for (int i = 0; i < 5; i++) tip.UIFONT[i] = new Font { name = "Font" + i };
		tip.MaxTipNum = 3;
		tip.Tip_EN = new[] { "Aim for the head: a headshot does double damage.", "Pick up the ammo boxes zombies drop.", "Throw a grenade into a crowd of zombies." };
		tip.Tip_KR = new[] { "머리를 노리세요: 헤드샷은 두 배의 피해를 줍니다.", "좀비가 떨어뜨린 탄약 상자를 주우세요.", "좀비 무리에게 수류탄을 던지세요." };
		tip.Tip_JP = new[] { "頭を狙え：ヘッドショットは2倍のダメージ。", "ゾンビが落とした弾薬箱を拾おう。", "ゾンビの群れに手榴弾を投げよう。" };
		tip.Tip_CA = new[] { "瞄准头部：爆头造成双倍伤害。", "捡起僵尸掉落的弹药箱。", "向僵尸群投掷手榴弹。" };
		tip.Tip_TH = new[] { "เล็งที่หัว: ยิงหัวสร้างความเสียหายสองเท่า", "เก็บกล่องกระสุนที่ซอมบี้ทิ้งไว้", "ขว้างระเบิดใส่ฝูงซอมบี้" };
		Build.Make<Button_to>("TapToContinue").NextScene = "Mapselect";
	}

	static Gold_Form GoldForm()
	{
		// Each call makes a new Gold_Form at the scene root, with its gold and gem labels as
		// children.
		Gold_Form form = Build.Make<Gold_Form>("Gold_Form");
		form.Label_Gold = Build.Label("Label_Gold", form.gameObject);
		form.Label_Gem = Build.Label("Label_Gem", form.gameObject);
		return form;
	}

	/// <summary>The popup that GOLDUP fills with the amount.</summary>
	static GameObject GoldUp(string name)
	{
		// As a prefab, the popup and its Label_Amount child stay out of the scene until
		// instantiated.
		GameObject popup = Build.Prefab(name);
		popup.AddComponent<GoldUpPopup>().Label_Amount = Build.Label("Label_Amount", popup);
		return popup;
	}

	/// <summary>The 21 material counts, MaterialCount0 to MaterialCount20.</summary>
	static void Materials(GameObject parent)
	{
		// 21 counts, as many as the materials m0 to m20 in the monsters' drop table.
		for (int i = 0; i < 21; i++)
		{
			Inventory_Material material = Build.Make<Inventory_Material>("Material" + i, parent);
			material.ThisMaterialNum = i;
			material.Label_Number = Build.Label("MaterialCount" + i, material.gameObject);
		}
	}
}

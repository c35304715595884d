// The engine's part for the example and the tests: the game's scenes and prefabs are engine files,
// so they are built here in code, each with just the objects and fields the scripts look up, and
// registered with the engine stand-in. Art that only shows is left to the blank placeholder.
using UnityEngine;

/// <summary>
/// Builds in code the scenes and prefabs that the game's scripts look up by name, and registers
/// them with Engine. Register is the entry point. It hands Engine one builder per scene, which runs
/// later on Engine.Load, and then registers every prefab, which Engine builds at once as an asset.
/// Obj, Label and Button are the small builders that everything else is made from. LevelButton,
/// WorldLock and Level are public builders for single map or level parts. Target, Popup, EndBoard,
/// ConfirmWindow and ShopItem serve only this class. Components added during a scene build or in a
/// clone are woken only after the whole tree exists, so fields assigned right after AddComponent
/// are in place before Awake runs.
/// </summary>
public static class Scenes
{
	/// <summary>The main path's scenes (splash, start, LevelSelectScene, level_1) and the prefabs the
	/// game loads by path.</summary>
	public static void Register()
	{
		// RegisterScene keeps the order of first registration, and Engine's scene indices follow
		// it. So splash is scene 0, start is 1, LevelSelectScene is 2 and level_1 is 3.
		Engine.RegisterScene("splash", () => Obj("FlashScreen").AddComponent<FlashScreen>());
		Engine.RegisterScene("start", () => Button("StartGameBtn", 3, Obj("UI Root")));
		Engine.RegisterScene("LevelSelectScene", () => LevelButton(1, 1, Obj("Panel")));
		// level_1 is a normal level with one monster at (0, 3), seven units above the shoot point
		// at (0, -4). Its single target's 1000 points equal star1Score.
		Engine.RegisterScene("level_1", () => Level(false, new Vector2(0, 3)));
		// The scene lambdas above only run when Engine.Load is called, so every prefab registered
		// here exists before any scene is built.
		Prefabs();
	}

	public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		// The default tag Untagged is the same value a new GameObject starts with, so leaving it
		// out changes nothing.
		GameObject go = new GameObject(name) { tag = tag };
		// Setting transform.parent keeps the world position, so a new child stays at the world
		// origin whatever its parent's position. Under a parent at (0, -4), its local position
		// becomes (0, 4).
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A ButtonControl widget; type is the number of its ButtonControl.ButtonType.</summary>
	public static ButtonControl Button(string name, int type, GameObject parent = null, GameObject closeObj = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>();
		go.AddComponent<UIButtonScale>();
		// While a scene is being built, or a prefab is being registered, AddComponent does not
		// wake the component. The fields set below are therefore already in place when
		// ButtonControl is woken.
		ButtonControl button = go.AddComponent<ButtonControl>();
		button.button = go;
		button.buttonType = type;
		button.closeObj = closeObj;
		return button;
	}

	/// <summary>A level button of the map, named as RoleMapControl finds it: SelectLevelBtnControl
	/// with its label, lock, back, stars, perfect badge and lock animation.</summary>
	public static SelectLevelBtnControl LevelButton(int world, int level, GameObject parent = null)
	{
		// For world 1, level 1 the name is slBtn1_1, which is the one button LevelSelectScene puts
		// under its Panel.
		GameObject go = Obj("slBtn" + world + "_" + level, parent);
		go.AddComponent<Animator>();
		SelectLevelBtnControl button = go.AddComponent<SelectLevelBtnControl>();
		button.world = world;
		button.level = level;
		button.btnLabel = Label("label", go);
		button.btnLock = Obj("lock", go).AddComponent<UISprite>();
		button.btnBack = Obj("back", go);
		button.btnBack.AddComponent<UISprite>();
		button.starContainor = Obj("stars", go);
		button.star1 = Obj("star1", button.starContainor);
		button.star2 = Obj("star2", button.starContainor);
		button.star3 = Obj("star3", button.starContainor);
		button.btnPerfect = Obj("perfect", go);
		button.diamondObject = Obj("diamond", go);
		// The lock, the three stars and the perfect badge start inactive, while back and diamond
		// stay active. SetActive during a build calls no OnDisable, because Engine ignores
		// activity changes while deferring or on assets.
		foreach (GameObject hidden in new[] { button.btnLock.gameObject, button.star1, button.star2, button.star3, button.btnPerfect })
			hidden.SetActive(false);
		return button;
	}

	/// <summary>The lock over a world on the map, with its unlock window (UnlockWorld, UnlockWorldAll).</summary>
	public static WorldLockControl WorldLock(int worldId, GameObject parent = null)
	{
		WorldLockControl worldLock = Obj("worldlock" + worldId, parent).AddComponent<WorldLockControl>();
		worldLock.worldId = worldId;
		// The window prefab is fetched when the lock is built, not when it is opened.
		worldLock.unlockWindow = (GameObject)Resources.Load("Prefab/UI/UnlockWorldWindow");
		return worldLock;
	}

	/// <summary>A level: what GameControl.Start looks up, and a monster (or in a diamond level a
	/// diamond) with ScoreControl at each point. Stars at 1000, 1500 and 2000 points.</summary>
	public static GameControl Level(bool diamondLevel, params Vector2[] targets)
	{
		// This root is named UI Root 1, unlike the start scene's UI Root. The panel, bars, labels,
		// buttons and the UI camera all hang under it.
		GameObject uiRoot = Obj("UI Root 1");
		GameObject panel = Obj("Panel", uiRoot);
		Obj("catcannon").AddComponent<Animator>();
		Obj("pauseboard", panel);
		Obj("shootPoint").transform.position = new Vector2(0, -4);
		Obj("bulletNormal");
		Obj("bulletBar", panel);
		GameObject bar = Obj("levelProcessBar", panel);
		bar.AddComponent<UISlider>();
		LevelScoreProcessControl process = bar.AddComponent<LevelScoreProcessControl>();
		process.star1 = Obj("star1", bar);
		process.star2 = Obj("star2", bar);
		process.star3 = Obj("star3", bar);
		foreach (GameObject star in new[] { process.star1, process.star2, process.star3 }) star.AddComponent<Animator>();
		Label("getScoreLabel", panel);
		Label("LevelLabel", panel).gameObject.AddComponent<LevelLabelControl>();
		Button("BtnReplay", 0, panel);
		Button("BtnBack", 1, panel);
		// The three item buttons are of types 12, 20 and 21. Only the first gets an ItemBtnControl
		// and only the third a SplitCountControl, each with its own num label. The second button
		// has neither.
		GameObject[] items = { Button("BtnItem1", 12, panel).gameObject, Button("BtnItem2", 20, panel).gameObject, Button("BtnItem3", 21, panel).gameObject };
		foreach (GameObject item in items) item.AddComponent<UIPlayAnimation>();
		items[0].AddComponent<ItemBtnControl>().itemNum = Label("num", items[0]);
		items[2].AddComponent<SplitCountControl>().itemNum = Label("num", items[2]);
		GameObject uiCamera = Obj("Camera", uiRoot);
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		Obj("Share", panel).AddComponent<ShareControl>();
		// Targets are root objects created before the main camera. Load wakes objects in creation
		// order, so every target's Awake runs before GameControl's.
		foreach (Vector2 point in targets) Target(point, diamondLevel);

		// The MainCamera tag is what lets tag lookups find this camera, and with it GameControl.
		GameObject main = Obj("Main Camera", null, "MainCamera");
		main.AddComponent<Camera>();
		GameControl game = main.AddComponent<GameControl>();
		game.star1Score = 1000;
		game.star2Score = 1500;
		game.star3Score = 2000;
		// totalPoint equals star3Score, 2000.
		game.totalPoint = 2000;
		game.uiRoot = uiRoot;
		game.isDiamondLevel = diamondLevel;
		game.LeadObject = Obj("lead", panel);
		Obj("tip", game.LeadObject).AddComponent<Animator>();
		// Highlights of the armed item: track, throw, split.
		game.UseItem = new[] { Obj("useTrack", panel), Obj("useThrow", panel), Obj("useSplit", panel) };
		foreach (GameObject highlight in game.UseItem) highlight.SetActive(false);
		return game;
	}

	/// <summary>A monster worth 1000 points, or a diamond.</summary>
	static ScoreControl Target(Vector2 position, bool diamond)
	{
		// Monsters are tagged Monster and diamonds Diamond, and only monsters get a
		// MonsterControl. Both get the Collider2D that Engine.Contact reads and the Rigidbody2D
		// that Engine.Step moves by its velocity.
		GameObject target = Obj(diamond ? "diamond" : "monster", null, diamond ? "Diamond" : "Monster");
		target.transform.position = position;
		target.AddComponent<Collider2D>();
		target.AddComponent<Rigidbody2D>();
		if (!diamond) target.AddComponent<MonsterControl>();
		ScoreControl score = target.AddComponent<ScoreControl>();
		score.hitScore = 1000;
		score.isDiamond = diamond;
		return score;
	}

	static void Prefabs()
	{
		// Each prefab is built once, right here, as an asset. Only copies made with Instantiate
		// become live and awake.
		Engine.RegisterPrefab("Prefab/Bullet", () =>
		{
			GameObject bullet = Obj("Bullet", null, "Bullet");
			bullet.AddComponent<SpriteRenderer>();
			bullet.AddComponent<AudioSource>();
			bullet.AddComponent<Rigidbody2D>();
			bullet.AddComponent<Collider2D>();
			BulletControl control = bullet.AddComponent<BulletControl>();
			control.VelocityLength = 10;
			control.hitTimes = 3;
			// All four bullet kinds are given the one 16x16 texture, so every kind shows the same
			// blank image.
			control.normalBullet = control.throwBullet = control.trackBullet = control.splitBullet = new Texture2D(16, 16);
			bullet.AddComponent<BombControl>();
			return bullet;
		});
		Engine.RegisterPrefab("Prefab/UI/bulletImg", () =>
		{
			GameObject icon = Obj("bulletImg");
			icon.AddComponent<Animator>();
			icon.AddComponent<BulletIconControl>();
			return icon;
		});
		Engine.RegisterPrefab("Prefab/scoreObj", () => Popup("scoreObj", "Untagged"));
		Engine.RegisterPrefab("Prefab/UI/RewardDiamond", () => Popup("RewardDiamond", "RewardDiamond"));
		// Each button is named button plus its type. The win board therefore holds button2,
		// button15 and button16, and the lose board holds button19 and button16.
		Engine.RegisterPrefab("Prefab/UI/LevelClearLayerNew", () => EndBoard("LevelClearLayerNew", 2, 15, 16));
		Engine.RegisterPrefab("Prefab/UI/LoseBoard", () => EndBoard("LoseBoard", 19, 16));
		Engine.RegisterPrefab("Prefab/UI/winBoardDiamond", () =>
		{
			GameObject board = Obj("winBoardDiamond");
			Label("LabelNum", board, "0");
			Button("home", 18, board);
			board.AddComponent<OtherWindow>();
			return board;
		});
		Engine.RegisterPrefab("Prefab/UI/pub_InfoWindow", () =>
		{
			GameObject window = Obj("pub_InfoWindow");
			Label("text", window);
			window.AddComponent<DestroyTips>();
			return window;
		});
		Engine.RegisterPrefab("Prefab/UI/ItemTip", () =>
		{
			GameObject tip = Obj("ItemTip");
			Label("text", tip);
			return tip;
		});
		// The two confirm windows differ only in name and question text.
		Engine.RegisterPrefab("Prefab/UI/pub_YesOrNoWindow", () => ConfirmWindow("pub_YesOrNoWindow", "确定返回选关界面？"));
		Engine.RegisterPrefab("Prefab/UI/pub_ReplayWindow", () => ConfirmWindow("pub_ReplayWindow", "确定重新开始本关？"));
		Engine.RegisterPrefab("Prefab/UI/UnlockWorldWindow", () =>
		{
			GameObject window = Obj("UnlockWorldWindow");
			Button("unlockOne", 10, window, window);
			Button("unlockAll", 11, window, window);
			return window;
		});
		Engine.RegisterPrefab("Prefab/UI/UnLockLevelBoard", () =>
		{
			GameObject board = Obj("UnLockLevelBoard");
			board.AddComponent<UnlockBoardControl>().lockPrefab = (GameObject)Resources.Load("Prefab/UI/lock");
			return board;
		});
		// The add-bullet board: one shot for 10 diamonds, or close and lose.
		Engine.RegisterPrefab("Prefab/UI/EnsureWindow", () =>
		{
			GameObject window = Obj("EnsureWindow");
			// This makes item0 with cost type 2 and buy type 2, one unit bought for 10, and a
			// price label reading 10. It closes the window it sits in.
			ShopItemControl buy = ShopItem(window, 0, 2, 2, 1, 10);
			buy.closeObj = window;
			Button("close", 17, window, window);
			return window;
		});
		// The buy-life window: its button goes to the shop.
		Engine.RegisterPrefab("Prefab/UI/EnsureKeyWindow", () =>
		{
			GameObject window = Obj("EnsureKeyWindow");
			Button("goShop", 23, window, window);
			return window;
		});
		Engine.RegisterPrefab("Prefab/UI/pub_EnsureWindow", () =>
		{
			GameObject window = Obj("pub_EnsureWindow");
			EndureWindowControl buy = Obj("buy", window).AddComponent<EndureWindowControl>();
			buy.costDiaNum = Label("cost", window);
			buy.bulletNum = Label("count", window);
			buy.decLabel = Label("desc", window);
			buy.BulletIcon = Obj("icon", window).AddComponent<UISprite>();
			buy.shopWindow = window;
			for (int type = 1; type <= 2; type++)
			{
				// Type 1 is named more and type 2 less. Both steppers share the count and cost
				// labels that the buy control shows.
				BulletNumControl step = Obj(type == 1 ? "more" : "less", window).AddComponent<BulletNumControl>();
				step.type = type;
				step.bulletNum = buy.bulletNum;
				step.costDiaNum = buy.costDiaNum;
			}
			Obj("close", window).AddComponent<CloseButtonControl>().CloseObject = window;
			return window;
		});
		Engine.RegisterPrefab("Prefab/UI/ShopWindow", () =>
		{
			GameObject shop = Obj("ShopWindow");
			ShopUIControl control = shop.AddComponent<ShopUIControl>();
			control.closeButton = Obj("close", shop);
			control.ShopBorld = shop;
			control.tab1 = Obj("tab1", shop).AddComponent<UIToggle>();
			control.tab2 = Obj("tab2", shop).AddComponent<UIToggle>();
			control.tab3 = Obj("tab3", shop).AddComponent<UIToggle>();
			// Items 1, 2, 3, 6, 7 and 13 are made, each named item plus its id. Item 7 is the sign
			// gift, with 10 lives and 10 diamonds. Item 13 costs nothing and is marked as an ad,
			// with an adIcon child.
			ShopItem(shop, 1, 1, 1, 10, 6);
			ShopItem(shop, 2, 0, 0, 5, 2);
			ShopItem(shop, 3, 0, 0, 0, 10).isInfiniteLife = true;
			ShopItem(shop, 6, 0, 0, 0, 6).raiseLifeLimitCount = 5;
			ShopItemControl gift = ShopItem(shop, 7, 3, 3, 1, 1);
			gift.isSignGift = true;
			gift.lifeNum = 10;
			gift.diaNum = 10;
			ShopItemControl video = ShopItem(shop, 13, 0, 0, 0, 0);
			video.isAd = true;
			video.adIcon = Obj("adIcon", video.gameObject);
			return shop;
		});
		Engine.RegisterPrefab("Prefab/UI/Announcement", () =>
		{
			GameObject window = Obj("Announcement");
			AnnouncementControl control = window.AddComponent<AnnouncementControl>();
			control.announcementImg = Obj("image", window);
			control.announcementImg.AddComponent<UI2DSprite>();
			Button("buy", 14, window, window);
			return window;
		});
		Engine.RegisterPrefab("Prefab/UI/SignWindow", () =>
		{
			GameObject window = Obj("SignWindow");
			// Day d gets the sprite prize plus d, a width and height of 40 plus d, and the label x
			// plus d. So day 1 is prize1 at 41 by 41 with x1, and day 7 is prize7 at 47 by 47 with
			// x7.
			for (int day = 1; day <= 7; day++)
			{
				GameObject item = Obj("SignItem" + day, window);
				foreach (string part in new[] { "OK", "ItemBack", "ItemBg" }) Obj(part, item).AddComponent<UISprite>();
				UISprite image = Obj("ItemImg", item).AddComponent<UISprite>();
				image.spriteName = "prize" + day;
				image.width = image.height = 40 + day;
				Label("ItemNum", item, "x" + day);
			}
			GameObject prize = Obj("prize", window), close = Obj("close", window), repair = Obj("repair", window), gift = Obj("gift", window);
			close.AddComponent<CloseButtonControl>().CloseObject = window;
			// Prize, repair and gift each get a DaySign that differs only in buttonType, and all
			// three point at the same prize, close and repair objects. Close gets only a
			// CloseButtonControl.
			foreach ((GameObject button, defines.DaySignButton type) in new[] { (prize, defines.DaySignButton.DayPrize), (repair, defines.DaySignButton.Repair), (gift, defines.DaySignButton.SignGift) })
			{
				DaySign sign = button.AddComponent<DaySign>();
				sign.buttonType = type;
				sign.prizeBtn = prize;
				sign.closeBtn = close;
				sign.repairBtn = repair;
			}
			return window;
		});
		Engine.RegisterPrefab("Prefab/UI/pub_Ack", () =>
		{
			GameObject ack = Obj("pub_Ack");
			PrizeSure sure = ack.AddComponent<PrizeSure>();
			sure.sprite = Obj("icon", ack).AddComponent<UISprite>();
			sure.numLabel = Label("num", ack);
			return ack;
		});
		for (int i = 1; i <= 5; i++)
		{
			// RegisterPrefab runs the builder at once, so each tip is built with its own name,
			// DiamondTip1 to DiamondTip5, and stored under Prefab/Tips/ plus that name.
			string name = "DiamondTip" + i;
			Engine.RegisterPrefab("Prefab/Tips/" + name, () =>
			{
				GameObject tip = Obj(name);
				Obj("talk", tip).AddComponent<Animator>();
				return tip;
			});
		}
	}

	/// <summary>A score popup that removes itself when its one-second animation ends.</summary>
	static GameObject Popup(string name, string tag)
	{
		GameObject popup = Obj(name, null, tag);
		popup.AddComponent<Animator>();
		popup.AddComponent<ScoreAnimeControl>();
		Label("text", popup);
		return popup;
	}

	static GameObject EndBoard(string name, params int[] buttonTypes)
	{
		GameObject board = Obj(name);
		board.AddComponent<Animator>();
		// The level name label goes to LevelClearControl, while the score label carries a
		// ScoreLabelControl of its own.
		board.AddComponent<LevelClearControl>().levelNameLabel = Label("levelName", board);
		Label("score", board).gameObject.AddComponent<ScoreLabelControl>();
		board.AddComponent<OtherWindow>();
		foreach (int type in buttonTypes) Button("button" + type, type, board);
		return board;
	}

	static GameObject ConfirmWindow(string name, string question)
	{
		GameObject window = Obj(name);
		Label("question", window, question);
		// Only the no button closes the window. The yes object is handed to YesOrNoWindowControl
		// and has no component of its own.
		window.AddComponent<YesOrNoWindowControl>().yesButton = Obj("yes", window);
		Obj("no", window).AddComponent<CloseButtonControl>().CloseObject = window;
		return window;
	}

	/// <summary>A shop item named "item" + id; costType and buyType are defines.CurrencyType numbers.</summary>
	static ShopItemControl ShopItem(GameObject shop, int id, int costType, int buyType, int buyNum, int costNum)
	{
		GameObject go = Obj("item" + id, shop);
		ShopItemControl item = go.AddComponent<ShopItemControl>();
		item.itemId = id;
		item.costType = costType;
		item.buyType = buyType;
		item.buyNum = buyNum;
		item.costNum = costNum;
		// billIndex is the id with 00 in front: id 7 gives 007 and id 13 gives 0013.
		item.billIndex = "00" + id;
		item.priceLabel = Label("price", go, costNum.ToString());
		return item;
	}
}

// The MenuBegin scene: splash screen, main menu with options and daily reward, the select menu with its wheel of
// gods and three world maps, the cards menu, the shop and the character menu.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Degrees between wheel slots: 13 × 27.7 = 360.1, nearly one full turn.
	/// </summary>
	const float WheelStep = 27.7f;

	static void MenuBegin()
	{
		// Storage() comes before the lookup of its SystemInformationCamera child, which most menus
		// below receive.
		DynamicSoundtrackController music = Audio();
		gameSystemInformationStorage storage = Storage();
		GameObject infoCamera = storage.transform.Find("SystemInformationCamera").gameObject;
		// Fighters() in the battle finds this object by name, so a battle loaded from here reads
		// the choice stored on it.
		Kit.Add<levelInformation>(Kit.Obj("levelInformationStorage_Spawn"));
		// Only the background camera is tagged MainCamera; the GUI camera is not.
		GUILayer guilayer = Kit.Camera("MainCamera_Background", null, true).GetComponent<GUILayer>();
		GameObject guiCamera = Kit.Camera("GUICamera", null, false);

		// The minotaur, the axe and the thirteen left-side gods start inactive; the left gods
		// share one spot at (-3, -1, 9), one per Kit.Gods entry in the same order.
		GameObject minotaur = Kit.At("Minotaur", null, 0f, -1f, 8f, false);
		Kit.Add<Animation>(minotaur);
		GameObject axe = Kit.At("Axe", null, 1f, 0f, 8f, false);
		GameObject characterParent = Kit.Obj("Characters");
		GameObject[] leftCharacters = Kit.Array(13, i => Kit.At("Left_" + Kit.Gods[i], characterParent, -3f, -1f, 9f, false));

		// All five menus exist, inactive, before any builder runs, so each builder can receive the
		// others it switches to.
		GameObject mainMenu = Kit.Obj("MainMenu", null, false);
		GameObject selectMenu = Kit.Obj("SelectCharacterMenu", null, false);
		GameObject cardsMenu = Kit.Obj("CardsMenu", null, false);
		GameObject shopMenu = Kit.Obj("ShopMenu", null, false);
		GameObject charactersMenu = Kit.Obj("CharacterMenu", null, false);

		// MainMenu returns its Menu3 for the ShopLayer, and CharacterMenu returns the shop whose
		// characters the splash screen also gets.
		Menu3 menu = MainMenu(mainMenu, selectMenu, cardsMenu, shopMenu, charactersMenu, infoCamera, guiCamera, guilayer, minotaur, axe, music);
		SelectMenu(selectMenu, mainMenu, infoCamera, guilayer, leftCharacters);
		CardsMenu(cardsMenu, mainMenu, charactersMenu, infoCamera, guilayer);
		ShopMenu(shopMenu, mainMenu, cardsMenu, selectMenu, charactersMenu, characterParent, infoCamera, guilayer, minotaur, axe);
		characterShopScript shop = CharacterMenu(charactersMenu, mainMenu, guilayer);
		Kit.Add<ShopLayerController>(Kit.Obj("ShopLayer"), s =>
		{
			s.shopMenu = shopMenu;
			s.guilayer = guilayer;
			s.mainMenuScript = menu;
		});

		// The splash is built active with its background at z -9, while every menu above starts
		// inactive.
		GameObject splash = Kit.Obj("SplashScreen");
		Kit.Background("GUI_Splash", splash, -9f);
		Kit.Add<SpashScreen>(splash, s =>
		{
			s.mainMenu = mainMenu;
			s.selectCharacterMenu = selectMenu;
			s.charactersMenu = charactersMenu;
			s.cardsMenu = cardsMenu;
			s.shopMenu = shopMenu;
			s.systemInformationCamera = infoCamera;
			s.systemTrackerGA = (GameObject)Resources.Load("GA_SystemTracker");
			s.characters = shop.characters;
		});
	}

	static Menu3 MainMenu(GameObject root, GameObject selectMenu, GameObject cardsMenu, GameObject shopMenu, GameObject charactersMenu,
		GameObject infoCamera, GameObject guiCamera, GUILayer guilayer, GameObject minotaur, GameObject axe, DynamicSoundtrackController music)
	{
		// The rocks start far below at y -50.
		Kit.Background("GUI_MenuBackground", root);
		Kit.Add<RocksMovementForMenu>(Kit.At("Rocks", root, 0f, -50f, -6f));
		GameObject spawn = Kit.Obj("menu_spawn", root);
		// Play, Cards and Shop stack at y 0.6, 0.5 and 0.4; the two side buttons start inactive on
		// the shop row at x 0.65 and 0.8.
		GUITexture play = Kit.Button("GUI_Play_Button", root, 0.5f, 0.6f);
		GUITexture cards = Kit.Button("GUI_Cards_Button", root, 0.5f, 0.5f);
		GUITexture shop = Kit.Button("GUI_Shop_Button", root, 0.5f, 0.4f);
		Kit.Button("GUI_Options_Button", root, 0.5f, 0.3f);
		Kit.Button("GUI_Back", root, 0.06f, 0.93f);
		GUITexture shopButton = Kit.Button("ShopButton", root, 0.65f, 0.4f, 0f, 110f, 40f, false);
		GUITexture charactersButton = Kit.Button("GUI_Characters_Button", root, 0.8f, 0.4f, 0f, 110f, 40f, false);
		Kit.Add<buttonsAnimation>(shopButton.gameObject);
		Kit.Add<buttonsAnimation>(charactersButton.gameObject);

		GameObject options = Kit.Obj("Options", root, false);
		string[] optionNames = { "GUI Text - Difficulty", "GUI Text - Back", "GUI Text - CleanCards", "GUI Text - CleanAll",
			"GUI Text - AddCoins", "GUI Text - AddAmbrosia", "GUI Text -Unlock_______________", "GUI Text - Play tutorial" };
		string[] optionTexts = { "Difficulty", "Back", "Clean cards", "Clean all", "Add coins", "Add ambrosia", "Unlock", "Play tutorial" };
		// optionNames and optionTexts pair by index, so both arrays must keep one length and
		// order; labels step down 0.06 from y 0.82 to 0.40, and Host can tap them by full name,
		// spaces included, while Options is shown.
		GUIText[] texts = Kit.Array(optionNames.Length, i => Kit.Label(optionNames[i], options, 0.7f, 0.82f - i * 0.06f, optionTexts[i]));
		Kit.Button("TutorialButton", options, 0.76f, 0.3f);
		Kit.Button("guiVolume-", options, 0.68f, 0.18f, 0f, 60f, 40f);
		Kit.Button("guiVolume+", options, 0.9f, 0.18f, 0f, 60f, 40f);
		VolumeButtonController volume = Kit.Add<VolumeButtonController>(options, v =>
		{
			v.soundtrack = music;
			v.guiVolume = Kit.Label("GUI Text - Volume", options, 0.75f, 0.2f, "", 1f);
		});

		GameObject exit = Kit.Obj("PopUpExit", root, false);
		// Each pop-up's panel is at z 5 and its buttons at z 6, in front of the menu; both hold a
		// ButtonCancel, but both start inactive, so only the one shown can be found by name.
		Kit.Button("GUI_PopUpExit", exit, 0.5f, 0.5f, 5f, 500f, 300f);
		Kit.Button("ButtonOK", exit, 0.4f, 0.45f, 6f);
		Kit.Button("ButtonCancel", exit, 0.6f, 0.45f, 6f);
		GameObject language = Kit.Obj("PopUpTutorialLanguage", root, false);
		Kit.Button("GUI_PopUpLanguage", language, 0.5f, 0.5f, 5f, 500f, 300f);
		Kit.Button("English", language, 0.4f, 0.5f, 6f);
		Kit.Button("Spanish", language, 0.6f, 0.5f, 6f);
		Kit.Button("ButtonCancel", language, 0.5f, 0.4f, 6f);

		GameObject reward = Kit.Obj("DailyReward", root);
		Kit.Add<DailyRewardSystem>(reward, d =>
		{
			d.guilayer = guilayer;
			// The reward picture starts inactive at z 8, with seven textures DailyReward_Day0 to
			// DailyReward_Day6.
			d.guiTexture = Kit.Button("GUI_DailyReward", reward, 0.5f, 0.5f, 8f, 400f, 300f, false);
			d.textures = Kit.Texes("DailyReward_Day", 7);
		});

		return Kit.Add<Menu3>(spawn, m =>
		{
			m.systemInformationCamera = infoCamera;
			m.minotaur = minotaur;
			m.axe = axe;
			m.guiCamera = guiCamera;
			// character and minotaur are the same object.
			m.character = minotaur;
			m.guiButton1 = play;
			m.guiButton2 = cards;
			m.guiButton3 = shop;
			m.guiButton4 = Kit.Label("GUI Text - Title", root, 0.05f, 0.85f);
			m.guiButton5 = Kit.Label("GUI Text - Subtitle", root, 0.05f, 0.72f);
			// The menu gets the first four option labels, Difficulty, Back, Clean cards and Clean
			// all; the other four are reached only by name.
			m.guiButton6 = texts[0];
			m.guiButton7 = texts[1];
			m.guiButton8 = texts[2];
			m.guiButton8_1 = texts[3];
			m.guiButton9 = shopButton.gameObject;
			m.guiButton10 = charactersButton.gameObject;
			// The Options title starts inactive.
			m.guiButton11 = Kit.Label("GUI Text - Options", root, 0.7f, 0.88f, "Options", 1f, false);
			m.optionsParent = options;
			m.sky = new Material("Skybox_Menu");
			m.selectCharacerMenu = selectMenu;
			m.shopMenu = shopMenu;
			m.cardsMenu = cardsMenu;
			m.shopCharactersMenu = charactersMenu;
			m._volumeButtonController = volume;
			m.popUpExit = exit;
			m.popUpTutorialLanguage = language;
		});
	}

	static void SelectMenu(GameObject root, GameObject mainMenu, GameObject infoCamera, GUILayer guilayer, GameObject[] leftCharacters)
	{
		// The world arrow starts under Asgard at x 0.12, at z -1 behind the world buttons at 0.12,
		// 0.27 and 0.42.
		GUITexture background = Kit.Background("GUI_WorldBackground", root);
		GUITexture worldArrow = Kit.Button("GUI_WorldArrow", root, 0.12f, 0.08f, -1f);
		Transform[] worlds = {
			Kit.Button("GUI_Asgard", root, 0.12f, 0.08f).transform,
			Kit.Button("GUI_Nile", root, 0.27f, 0.08f).transform,
			Kit.Button("GUI_Olympus", root, 0.42f, 0.08f).transform };
		Kit.Button("GUI_prev", root, 0.05f, 0.2f, 0f, 60f, 40f);
		Kit.Button("GUI_next", root, 0.45f, 0.2f, 0f, 60f, 40f);
		Kit.Button("GUI_Back", root, 0.06f, 0.93f);
		Kit.Button("ShopButton", root, 0.94f, 0.85f);

		GameObject levelMenu = Kit.Obj("LevelMenu", root, false);
		// The level panel's labels at z 3 draw over its z-2 background; the loading screen at z 9
		// starts inactive.
		Kit.Button("GUI_LevelMenuBackground", levelMenu, 0.7f, 0.5f, 2f, 300f, 300f);
		GUIText enemyName = Kit.Label("GUI_EnemyName", levelMenu, 0.6f, 0.62f, "", 3f);
		GUIText enemyCoins = Kit.Label("GUI_EnemyCoins", levelMenu, 0.6f, 0.55f, "", 3f);
		GUIText enemyAmbrosia = Kit.Label("GUI_EnemyAmbrosia", levelMenu, 0.6f, 0.48f, "", 3f);
		Kit.Button("GUI_play", levelMenu, 0.7f, 0.4f, 3f);
		GUITexture loading = Kit.Background("GUI_Loading", root, 9f, false);

		LevelsMapMenu.World[] names = { LevelsMapMenu.World.Asgard, LevelsMapMenu.World.Nile, LevelsMapMenu.World.Olympus };
		LevelsMapMenu[] maps = Kit.Array(3, w =>
		{
			GameObject map = Kit.Obj("LevelsMap_" + names[w], root);
			GUITexture mapBackground = Kit.Button("GUI_MapBackground", map, 0.25f, 0.5f, -2.5f, 480f, 500f);
			// Nile (w == 1) gets five level buttons, the other worlds four, stepping 0.075 from x
			// 0.1, in front of the map background at z -2.5.
			GUITexture[] buttons = Kit.Array(w == 1 ? 5 : 4, i => Kit.Button("GUI_level" + (i + 1), map, 0.1f + i * 0.075f, 0.55f, -2f, 70f, 60f));
			LevelsMapMenu m = Kit.Add<LevelsMapMenu>(map, l =>
			{
				l.worldMenu = names[w];
				l.levelMenuGO = levelMenu;
				l.mapBackground = mapBackground.gameObject;
				l.buttons = buttons;
				l.guiEnemyName = enemyName;
				l.guiEnemyCoins = enemyCoins;
				l.guiEnemyAmbrosia = enemyAmbrosia;
				l.guiLoading = loading;
				l.buttonsTexture = new[] { Kit.Tex("Level_Locked"), Kit.Tex("Level_Open") };
			});
			// Moved after the component is set up so its hiddenPosition is read; the level
			// buttons, as children, move with the map.
			map.transform.position = m.hiddenPosition;
			return m;
		});

		// The wheel of gods: the slot turned to the front is the one that can be tapped.
		Kit.At("ElementVisibleOnWheel_Spawn", root, 0f, 0f, 7f);
		// The wheel sits at z 10 and each slot 3 units out, so the front slot lands at z 7, where
		// ElementVisibleOnWheel_Spawn sits.
		GameObject wheel = Kit.At("Wheel", root, 0f, 0f, 10f);
		GameObject[] locks = Kit.Array(13, k =>
		{
			GameObject slot = Kit.Obj("wheel_slot" + k, wheel);
			// Slot k sits at k × 27.7° around the wheel; turning the wheel by -k × 27.7°
			// (wheelRotations[k]) brings it to local (0, 0, -3), world (0, 0, 7): slot 2 at 55.4°
			// needs -55.4°.
			slot.transform.localPosition = Quaternion.Euler(new Vector3(0f, k * WheelStep, 0f)) * new Vector3(0f, 0f, -3f);
			Kit.Add<MeshCollider>(slot, c => c.radius = 0.8f);
			Kit.Add<WheelElements>(slot, e => e.id = k);
			// locks[k], wheelRotations[k], godNames[k] and leftCharacters[k] share the index k, so
			// the 13s in this file must match Kit.Gods' 13 names and WheelStep.
			return Kit.Obj("lock" + k, slot);
		});
		WheelLocked wheelLocks = Kit.Add<WheelLocked>(wheel, l => l.locks = locks);

		GameObject spawn = Kit.Obj("Menu1_spawn", root);
		Kit.Add<SelectCharacterMenuController>(spawn, s =>
		{
			s.systemInformationCamera = infoCamera;
			s.guilayer = guilayer;
			s.worldButtons = worlds;
			// Cloned, so the menu holds its own copy of the names.
			s.godNames = (string[])Kit.Gods.Clone();
			s.wheelRotations = Kit.Array(13, k => Quaternion.Euler(new Vector3(0f, -k * WheelStep, 0f)));
			s.wheelCharacters = wheel;
			s.backgroundWorlds = new[] { Kit.Tex("World_Asgard"), Kit.Tex("World_Nile"), Kit.Tex("World_Olympus") };
			s.wheelLocks = wheelLocks;
			s.arrow = worldArrow.transform;
			s.characterName = Kit.Label("GUI_CharacterName", root, 0.75f, 0.25f);
			s.backgroundTexture = background;
			s.levelsMapMenu = maps;
			s.leftCharacters = leftCharacters;
			s.mainMenuGameObject = mainMenu;
			s.playerPrefsCharacters = true;
			s.wheelSpeed = 100f;
		});
		Kit.Add<SwipeDetectionInMenu>(spawn, s =>
		{
			s.wheelCharacters = wheel;
			s.wheelSpeed = 2.08f;
		});
	}

	static void CardsMenu(GameObject root, GameObject mainMenu, GameObject charactersMenu, GameObject infoCamera, GUILayer guilayer)
	{
		Kit.Background("GUI_CardsBackground", root);
		string[] elements = { "GUI_Water", "GUI_Fire", "GUI_Metal", "GUI_Wood", "GUI_Earth" };
		// Element buttons at x 0.2, 0.35, 0.5, 0.65, 0.8; elementButtonsPosition in CardsMenuParts
		// repeats this formula at z -1, so both must change together.
		for (int e = 0; e < 5; e++) Kit.Button(elements[e], root, 0.2f + e * 0.15f, 0.85f);
		// Skip starts inactive at Improve's spot (0.5, 0.15), in front of it at z 9 when shown.
		GUITexture skip = Kit.Button("GUI_skip", root, 0.5f, 0.15f, 9f, 110f, 40f, false);
		Kit.Button("GUI_ChangeToCharacterShop", root, 0.2f, 0.15f);
		Kit.Button("GUI_Back", root, 0.06f, 0.93f);
		// The cast holds because MenuCards1 is the type passed in; the fields set after it are
		// ones Fill is not given.
		MenuCards1 controller = (MenuCards1)CardsMenuParts(root, root, typeof(MenuCards1), typeof(AutoRotate));
		controller.systemInformationCamera = infoCamera;
		controller.guilayer = guilayer;
		controller.mainMenuGameObject = mainMenu;
		controller.characterShopGameObject = charactersMenu;
		controller.skipButton = skip.gameObject;
		controller.boosterTextureX3 = new[] { Kit.Tex("BoosterX3_Off"), Kit.Tex("BoosterX3_On") };
		controller.boosterTextureX5 = new[] { Kit.Tex("BoosterX5_Off"), Kit.Tex("BoosterX5_On") };
		GameObject strip = Kit.Obj("CardsStrip", root);
		Kit.Add<CreateCards>(strip, c =>
		{
			// The strip's card template is an asset, a 100×140 texture centred on its position.
			c.cardPrefab = Kit.Asset("StripCard", card => Kit.Add<GUITexture>(card, t => t.pixelInset = new Rect(-50f, -70f, 100f, 140f)));
			c.cardsTextures = Kit.Texes("Card_L1_", 20);
		});
		Kit.Add<SwipeDetectionInCardsMenu>(strip);
	}

	// What the cards menu and its tutorial share: the four cards of an element with their sublevels, the boosters,
	// Improve, and the window where the new card spins.
	static Component CardsMenuParts(GameObject gui, GameObject root, System.Type menuType, System.Type spinType)
	{
		// The arrow starts on Water's button at (0.2, 0.85), behind it at z -1.
		GUITexture arrow = Kit.Button("GUI_ElementArrow", gui, 0.2f, 0.85f, -1f);
		// Four cards at x 0.2, 0.4, 0.6, 0.8, each with its sublevel button below at y 0.32.
		GUITexture[] cards = Kit.Array(4, i => Kit.Button("GUI_ElementCard" + (i + 1), gui, 0.2f + i * 0.2f, 0.55f, 0f, 120f, 160f));
		GUITexture[] sublevels = Kit.Array(4, i =>
		{
			GUITexture t = Kit.Button("GUI_SubLevel" + (i + 1), gui, 0.2f + i * 0.2f, 0.32f);
			Kit.Add<IncreaseSublevelScript>(t.gameObject, s => { s.seconds = 1f; s.frecuency = 0.1f; });
			return t;
		});
		// The booster arrow starts inactive, behind the x3 booster at the same spot.
		GUITexture boosterArrow = Kit.Button("GUI_BoosterArrow", gui, 0.8f, 0.15f, -1f, 110f, 40f, false);
		GUITexture boosterX3 = Kit.Button("GUI_Booster_x3", gui, 0.8f, 0.15f);
		GUITexture boosterX5 = Kit.Button("GUI_Booster_x5", gui, 0.92f, 0.15f, 0f, 90f, 40f);
		GUITexture improve = Kit.Button("GUI_improve", gui, 0.5f, 0.15f);
		Kit.Button("ShopButton", gui, 0.94f, 0.85f);

		GameObject window = Kit.Obj("ImproveWindow", root, false);
		// The window turns itself off 4.5 s after each enabling; its background at z 7 and the
		// card at z 5 sit in front of the menu.
		Kit.Add<disableAfterThisTime>(window, d => d.time = 4.5f);
		Kit.Background("GUI_ImproveBackground", window, 7f);
		GameObject card = Kit.At("NewCard", window, 0f, 0f, 5f);
		Kit.Add<MeshRenderer>(card);
		GameObject spawn = Kit.Obj("CardsMenu_spawn", root);
		CardsInformationStorage information = Kit.Add<CardsInformationStorage>(spawn);
		// Both scripts exist before either Fill, so menu and spinner can each get a reference to
		// the other; Fill sets only names the given type declares.
		Component menu = spawn.AddComponent(menuType);
		Component spin = card.AddComponent(spinType);
		// The spinner gets the level-1 textures; the menu gets levels 2 to 5 and eleven sublevel
		// textures, SubLevel0 to SubLevel10.
		Fill(spin, new Dictionary<string, object> { { "cardsMenuController", menu }, { "textures", Kit.Texes("Card_L1_", 20) },
			{ "particles1", Kit.Obj("SpinParticles", card) }, { "particles2", Kit.Obj("ResultParticles", card, false) } });
		Fill(menu, new Dictionary<string, object> {
			{ "newCardController", spin }, { "cardInformationStorage", information }, { "improveWindow", window },
			{ "guiImproveButton", improve.gameObject }, { "arrowGO", arrow.gameObject },
			{ "elementButtonsPosition", Kit.Array(5, e => new Vector3(0.2f + e * 0.15f, 0.85f, -1f)) },
			{ "cards", cards }, { "sublevels", sublevels }, { "cardTexturesL2", Kit.Texes("Card_L2_", 20) },
			{ "cardTexturesL3", Kit.Texes("Card_L3_", 20) }, { "cardTexturesL4", Kit.Texes("Card_L4_", 20) },
			{ "cardTexturesL5", Kit.Texes("Card_L5_", 20) }, { "subLevelsTextures", Kit.Texes("SubLevel", 11) },
			{ "boosterX3", boosterX3 }, { "boosterX5", boosterX5 }, { "boosterArrow", boosterArrow.gameObject } });
		return menu;
	}

	static void ShopMenu(GameObject root, GameObject mainMenu, GameObject cardsMenu, GameObject selectMenu, GameObject charactersMenu,
		GameObject characterParent, GameObject infoCamera, GUILayer guilayer, GameObject minotaur, GameObject axe)
	{
		Kit.Background("GUI_ShopBackground", root);
		GUITexture arrow = Kit.Button("GUI_ShopArrow", root, 0.2f, 0.85f, -1f);
		Kit.Button("GUI_Boosters", root, 0.2f, 0.85f);
		Kit.Button("GUI_Coins", root, 0.4f, 0.85f);
		Kit.Button("GUI_Mana", root, 0.6f, 0.85f);
		Kit.Button("GUI_Back", root, 0.06f, 0.93f);
		// Three tabs, Booster, Coins and Mana, at x 0.2, 0.4, 0.6 under matching headers, each
		// with five buy buttons Buy1<item> to Buy5<item> from x 0.16 to 0.8; all three start
		// active on the same row at y 0.5.
		GameObject[] tabs = Kit.Array(3, t =>
		{
			string item = new[] { "Booster", "Coins", "Mana" }[t];
			GameObject tab = Kit.At("Shop_" + item, root, 0.2f + t * 0.2f, 0.85f, -2f);
			for (int i = 1; i <= 5; i++) Kit.Button("Buy" + i + item, tab, i * 0.16f, 0.5f);
			return tab;
		});
		Kit.Add<ShopController>(Kit.Obj("Shop_spawn", root), s =>
		{
			s.guilayer = guilayer;
			s.systemInformationCamera = infoCamera;
			s.minotaur = minotaur;
			s.axe = axe;
			s.mainMenu = mainMenu;
			s.cardsMenu = cardsMenu;
			s.selectMenu = selectMenu;
			s.charactersMenu = charactersMenu;
			s.characterParent = characterParent;
			s.boostersParent = tabs[0];
			s.coinsParent = tabs[1];
			s.manaParent = tabs[2];
			s.arrow = arrow.gameObject;
		});
	}

	static characterShopScript CharacterMenu(GameObject root, GameObject mainMenu, GUILayer guilayer)
	{
		Kit.Background("GUI_CharactersBackground", root);
		Kit.Button("GUI_Back", root, 0.06f, 0.93f);
		Kit.Button("ShopButton", root, 0.94f, 0.85f);
		GameObject spawn = Kit.Obj("CharacterMenuSpawn", root);
		characterShopScript shop = Kit.Add<characterShopScript>(spawn, c =>
		{
			c.guilayer = guilayer;
			c.mainMenuGameObject = mainMenu;
			// Thirteen inactive gods at (0, -1, 6) in Kit.Gods order; this same array reaches the
			// splash screen through MenuBegin.
			c.characters = Kit.Array(13, i => Kit.At("Shop_" + Kit.Gods[i], spawn, 0f, -1f, 6f, false));
			c.godNames = (string[])Kit.Gods.Clone();
			c.characterName = Kit.Label("GUI_GodName", root, 0.45f, 0.2f);
		});
		Kit.Add<SwipeDetectionInCharacterShop>(spawn);
		return shop;
	}
}

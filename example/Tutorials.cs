// The tutorials: Tutorial1 and Tutorial3 are guided battles of Fenrir against Thor (BattleModeTutorial on the
// battle scene), Tutorial2 the guided cards menu; each _SP twin is the same scene with the narrator in Spanish.
// And the bench where a god's animations, weapon, effects and elements are tried with on-screen buttons.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	static void TutorialBattle(bool tutorial1, bool spanish)
	{
		Carried();
		Dictionary<string, USSequencer> sequences;
		BattleModeTutorial battle = (BattleModeTutorial)BattleScene(typeof(BattleModeTutorial), typeof(CardsControllerTutorial),
			typeof(cardScriptTutorial), typeof(SwipeDetectionTutorial), typeof(NodeTutorial), typeof(enemiesCollisionControllerTutorial), out sequences);
		BattleSequences(sequences, battle.gameObject, "Fenrir(Clone)", "Thor(Clone)");
		battle.player1GameObject = (GameObject)Resources.Load("Characters/Fenrir");
		battle.player2GameObject = (GameObject)Resources.Load("Characters/Thor");
		battle.isTutorial1 = tutorial1;
		battle.spanishLanguage = spanish;
		battle.tutorialPopUP = Kit.Button("GUI_TutorialPopUp", null, 0.5f, 0.55f, 4f, 420f, 200f);
		battle.slidesTutorial1 = Kit.Texes(spanish ? "Tutorial1_SP_Slide" : "Tutorial1_Slide", 13);
		battle.slidesTutorial3 = Kit.Texes(spanish ? "Tutorial3_SP_Slide" : "Tutorial3_Slide", 9);
		battle.guiLoadNextLevel = Kit.Button("GUI_GoToTutorial2", null, 0.5f, 0.38f, 5f, 110f, 40f, false).gameObject;
		battle.cameraShockwaves = Kit.Obj("CameraShockwaves", null, false);
		battle.shockWave1GameObject = Kit.Obj("ShockWave1", battle.cameraShockwaves);
		battle.shockWave2GameObject = Kit.Obj("ShockWave2", battle.cameraShockwaves);
		battle.tutorial1Shockwave1 = Shockwaves(13, 0.3f);
		battle.tutorial1Shockwave2 = Shockwaves(13, 0.7f);
		battle.tutorial3Shockwave1 = Shockwaves(9, 0.3f);
		battle.tutorial3Shockwave2 = Shockwaves(9, 0.7f);
	}

	// Where the shockwaves point at each step of a tutorial.
	static Vector3[] Shockwaves(int steps, float x)
	{
		return Kit.Array(steps, i => new Vector3(x, 0.1f + 0.8f * i / steps, 3f));
	}

	static void Tutorial2(bool spanish)
	{
		Audio();
		Carried();
		Kit.Camera("MainCamera", null, true);
		GameObject cardsCamera = Kit.Camera("CardsMenuCamera", null, false);
		GameObject backgroundCamera = Kit.Camera("CardsMenuBackgroundCamera", null, false);
		GameObject shopCamera = Kit.Camera("ShopMenuCamera", null, false);
		Kit.Background("GUI_CardsBackground", backgroundCamera);
		GUITexture[] cards = Kit.Array(4, i => Kit.Button("GUI_Card" + (i + 1), cardsCamera, 0.2f + i * 0.2f, 0.55f, 0f, 120f, 160f));
		GUITexture[] sublevels = Kit.Array(4, i =>
		{
			GUITexture t = Kit.Button("GUI_SubLevel" + (i + 1), cardsCamera, 0.2f + i * 0.2f, 0.32f);
			Kit.Add<IncreaseSublevelScript>(t.gameObject, s => { s.seconds = 1f; s.frecuency = 0.1f; });
			return t;
		});
		GUITexture arrow = Kit.Button("GUI_ElementArrow", cardsCamera, 0.2f, 0.85f, -1f);
		GUITexture boosterArrow = Kit.Button("GUI_BoosterArrow", cardsCamera, 0.8f, 0.15f, -1f, 110f, 40f, false);
		GUITexture boosterX3 = Kit.Button("GUI_Booster_x3", cardsCamera, 0.8f, 0.15f);
		GUITexture boosterX5 = Kit.Button("GUI_Booster_x5", cardsCamera, 0.92f, 0.15f, 0f, 90f, 40f);
		Kit.Button("GUI_improve", cardsCamera, 0.5f, 0.15f);
		Kit.Button("ShopButton", cardsCamera, 0.94f, 0.85f);
		GameObject next = Kit.Button("GUI_GoToTutorial3", cardsCamera, 0.5f, 0.38f, 5f, 110f, 40f, false).gameObject;

		GameObject shop = Kit.Obj("Shop", shopCamera, false);
		Kit.Background("GUI_ShopBackground", shop);
		Kit.Button("Buy1Booster", shop, 0.16f, 0.5f);

		GameObject window = Kit.Obj("ImproveWindow", null, false);
		Kit.Add<disableAfterThisTime>(window, d => d.time = 4.5f);
		Kit.Background("GUI_ImproveBackground", window, 7f);
		GameObject card = Kit.At("NewCard", window, 0f, 0f, 5f);
		Kit.Add<MeshRenderer>(card);

		GameObject waves = Kit.Obj("Shockwaves");
		GameObject spawn = Kit.Obj("CardsMenu_spawn");
		CardsInformationStorage information = Kit.Add<CardsInformationStorage>(spawn);
		MenuCardsTutorial menu = Kit.Add<MenuCardsTutorial>(spawn);
		menu.newCardController = Kit.Add<AutoRotateTutorial>(card, a =>
		{
			a.cardsMenuController = menu;
			a.textures = Kit.Texes("Card_L1_", 20);
			a.particles1 = Kit.Obj("SpinParticles", card);
			a.particles2 = Kit.Obj("ResultParticles", card, false);
		});
		menu.spanishLanguage = spanish;
		menu.cardsMenuCameras = new[] { cardsCamera, backgroundCamera };
		menu.shopParent = shop;
		menu.shopMenuCamera = shopCamera;
		menu.guilayer = cardsCamera.GetComponent<GUILayer>();
		menu.guilayerShop = shopCamera.GetComponent<GUILayer>();
		menu.improveWindow = window;
		menu.cardInformationStorage = information;
		menu.elementButtonsPosition = Kit.Array(5, e => new Vector3(0.2f + e * 0.15f, 0.85f, -1f));
		menu.arrowGO = arrow.gameObject;
		menu.cards = cards;
		menu.sublevels = sublevels;
		menu.cardTexturesL2 = Kit.Texes("Card_L2_", 20);
		menu.cardTexturesL3 = Kit.Texes("Card_L3_", 20);
		menu.cardTexturesL4 = Kit.Texes("Card_L4_", 20);
		menu.cardTexturesL5 = Kit.Texes("Card_L5_", 20);
		menu.subLevelsTextures = Kit.Texes("SubLevel", 11);
		menu.boosterX3 = boosterX3;
		menu.boosterX5 = boosterX5;
		menu.boosterTextureX3 = Kit.Tex("BoosterX3_On");
		menu.boosterArrow = boosterArrow.gameObject;
		menu.tutorialPopUp = Kit.Button("GUI_TutorialPopUp", null, 0.5f, 0.75f, 4f, 420f, 160f);
		menu.tutorialTextures = Kit.Texes(spanish ? "Tutorial2_SP_Slide" : "Tutorial2_Slide", 13);
		menu.tutorialAudioMino = new[] { 13, 14, 15, 16, 17, 18, 19, 20, -1, -1, -1, -1, -1 };
		menu.shockWave1GameObject = Kit.Obj("ShockWave1", waves);
		menu.shockWave2GameObject = Kit.Obj("ShockWave2", waves);
		menu.tutorialShockwave1 = Shockwaves(13, 0.3f);
		menu.tutorialShockwave2 = Shockwaves(13, 0.7f);
		menu.guiContinue = next;
	}

	static void CharacterBench()
	{
		Audio();
		Kit.At("MainCamera", null, 0f, 1f, -6f).AddComponent<Camera>().tag = "MainCamera";
		GameObject god = (GameObject)Object.Instantiate(Resources.Load("Characters/Zeus"), Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f)));
		Kit.Add<characterCustomizationScript>(Kit.Obj("Bench"), b => b.character = god);
	}

	// The bench's god as the state command shows it.
	public static string DescribeBench(characterCustomizationScript bench)
	{
		GameObject god = bench.character;
		List<string> shown = new List<string>();
		foreach (Transform part in god.transform)
			if (part.gameObject.activeSelf) shown.Add(part.name);
		return "god: " + god.name + " at " + god.transform.position + "  animator: " + god.GetComponent<Animator>().Describe()
			+ "  element: " + god.GetComponent<godController>().getElement() + "  showing: " + string.Join(", ", shown);
	}
}

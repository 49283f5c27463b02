// The tutorials: Tutorial1 and Tutorial3 are guided battles of Fenrir against Thor (BattleModeTutorial on the
// battle scene), Tutorial2 the guided cards menu; each _SP twin is the same scene with the narrator in Spanish.
// And the bench where a god's animations, weapon, effects and elements are tried with on-screen buttons.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Both the Tutorial1 and the Tutorial3 slides and shockwaves are loaded either way. tutorial1
	/// only sets the flag the battle reads, and spanish picks the slide prefix.
	/// </summary>
	static void TutorialBattle(bool tutorial1, bool spanish)
	{
		Carried();
		Dictionary<string, USSequencer> sequences;
		// The shared battle builder gets the tutorial version of each script, so the component it
		// returns casts to BattleModeTutorial. It also fills sequences for the next call.
		BattleModeTutorial battle = (BattleModeTutorial)BattleScene(typeof(BattleModeTutorial), typeof(CardsControllerTutorial),
			typeof(cardScriptTutorial), typeof(SwipeDetectionTutorial), typeof(NodeTutorial), typeof(enemiesCollisionControllerTutorial), out sequences);
		// The sequences find the fighters by the names Unity gives instances of the two prefabs
		// set next, so these names must match them.
		BattleSequences(sequences, battle.gameObject, "Fenrir(Clone)", "Thor(Clone)");
		battle.player1GameObject = (GameObject)Resources.Load("Characters/Fenrir");
		battle.player2GameObject = (GameObject)Resources.Load("Characters/Thor");
		battle.isTutorial1 = tutorial1;
		battle.spanishLanguage = spanish;
		battle.tutorialPopUP = Kit.Button("GUI_TutorialPopUp", null, 0.5f, 0.55f, 4f, 420f, 200f);
		// Thirteen slides for Tutorial1 and nine for Tutorial3, the same step counts the shockwave
		// arrays use below.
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
		// y starts at 0.1, rises by 0.8/steps each step and never reaches 0.9. With 13 steps, step
		// 0 sits at 0.1 and step 12 at about 0.838, while x and z stay fixed.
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
		GameObject next = Kit.Button("GUI_GoToTutorial3", cardsCamera, 0.5f, 0.38f, 5f, 110f, 40f, false).gameObject;
		GameObject shop = Kit.Obj("Shop", shopCamera, false);
		Kit.Background("GUI_ShopBackground", shop);
		Kit.Button("Buy1Booster", shop, 0.16f, 0.5f);
		GameObject waves = Kit.Obj("Shockwaves");

		// Built with the tutorial menu and rotation scripts, so the result casts to
		// MenuCardsTutorial. The fields below wire it to the cameras, shop and slides made above.
		MenuCardsTutorial menu = (MenuCardsTutorial)CardsMenuParts(cardsCamera, null, typeof(MenuCardsTutorial), typeof(AutoRotateTutorial));
		menu.spanishLanguage = spanish;
		menu.cardsMenuCameras = new[] { cardsCamera, backgroundCamera };
		menu.shopParent = shop;
		menu.shopMenuCamera = shopCamera;
		menu.guilayer = cardsCamera.GetComponent<GUILayer>();
		menu.guilayerShop = shopCamera.GetComponent<GUILayer>();
		menu.boosterTextureX3 = Kit.Tex("BoosterX3_On");
		menu.tutorialPopUp = Kit.Button("GUI_TutorialPopUp", null, 0.5f, 0.75f, 4f, 420f, 160f);
		menu.tutorialTextures = Kit.Texes(spanish ? "Tutorial2_SP_Slide" : "Tutorial2_Slide", 13);
		// One entry for each of the 13 slides: 13 to 20 for the first eight and -1 for the last
		// five.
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
		Kit.Camera("MainCamera", null, true).transform.position = new Vector3(0f, 1f, -6f);
		// Placed at the origin and turned 180 degrees about y, six units along z from the camera
		// set above.
		GameObject god = (GameObject)Object.Instantiate(Resources.Load("Characters/Zeus"), Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f)));
		Kit.Add<characterCustomizationScript>(Kit.Obj("Bench"), b => b.character = god);
	}

	// The bench's god as the state command shows it.
	public static string DescribeBench(characterCustomizationScript bench)
	{
		GameObject god = bench.character;
		List<string> shown = new List<string>();
		// Only the god's direct children are listed, and activeSelf counts a part as shown even
		// when one of its ancestors is inactive.
		foreach (Transform part in god.transform)
			if (part.gameObject.activeSelf) shown.Add(part.name);
		return "god: " + god.name + " at " + god.transform.position + "  animator: " + god.GetComponent<Animator>().Describe()
			+ "  element: " + god.GetComponent<godController>().getElement() + "  showing: " + string.Join(", ", shown);
	}
}

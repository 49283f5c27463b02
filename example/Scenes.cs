// The scenes the scripts load, built in code as the Unity editor would have saved them, and the prefabs they
// load from Resources. Art and sound are blank placeholders named after what they show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "MenuBegin": MenuBegin(); break;
			case "BattleMode": BattleMode(); break;
			case "Tutorial1": TutorialBattle(true, false); break;
			case "Tutorial1_SP": TutorialBattle(true, true); break;
			case "Tutorial2": Tutorial2(false); break;
			case "Tutorial2_SP": Tutorial2(true); break;
			case "Tutorial3": TutorialBattle(false, false); break;
			case "Tutorial3_SP": TutorialBattle(false, true); break;
			case "CharacterBench": CharacterBench(); break;
			default: Engine.Log("no scene named " + name); break;
		}
	}

	public static void RegisterPrefabs()
	{
		Kit.Prefab("IAP_Controller_Spawn", go => Kit.Add<IAP_Controller>(go));
		Kit.Prefab("LoadMenuInformationStorage_Spawn", go => Kit.Add<LoadMenuInformationStorage>(go));
		Kit.Prefab("GACustomController", go => Kit.Add<GACustomController>(go));
		Kit.Prefab("GA_SystemTracker", go => { });
		CharacterPrefabs();
	}

	// What every scene has: the sound effects (kept from scene to scene) and the layered music.
	static DynamicSoundtrackController Audio()
	{
		Kit.Add<MyAudioController>(Kit.Obj("Audio"));
		GameObject music = Kit.Obj("Audio DynamicSoundController");
		music.tag = "DynamicSoundController";
		return Kit.Add<DynamicSoundtrackController>(music, d => d.layers = Kit.Array(4, i =>
			Kit.Add<AudioSource>(music, s => s.clip = new AudioClip("Soundtrack_Layer" + (i + 1)))));
	}

	// The wallet that lives from scene to scene, with the camera that shows coins and ambrosia in the corner.
	static gameSystemInformationStorage Storage()
	{
		GameObject spawn = Kit.Obj("gameSystemInformationStorage_Spawn");
		Kit.Add<AudioSource>(spawn);
		GameObject camera = Kit.Camera("SystemInformationCamera", spawn, false, false);
		GUITexture coins = Kit.Button("GUI_CoinsPanel", camera, 0.72f, 0.95f, 3f, 130f, 30f);
		GUITexture ambrosia = Kit.Button("GUI_AmbrosiaPanel", camera, 0.86f, 0.95f, 3f, 110f, 30f);
		return Kit.Add<gameSystemInformationStorage>(spawn, s =>
		{
			s.uiCoins = Kit.Label("guiText_Coins", coins.gameObject, 0.68f, 0.96f, "0", 4f);
			s.uiAmbrosia = Kit.Label("guiText_Ambrosia", ambrosia.gameObject, 0.83f, 0.96f, "0", 4f);
		});
	}

	// The battle as the state command shows it.
	public static string DescribeBattle(BattleModeGeneric b)
	{
		return DescribeBattle(b.state, b.isPause, b.player1, b.player2, b.cardsController == null ? null : b.cardsController.cards, b.goPool_OUT);
	}

	public static string DescribeBattle(BattleModeGenericTutorial b)
	{
		return DescribeBattle(b.state, b.isPause, b.player1, b.player2, b.cardsController == null ? null : b.cardsController.cards, b.goPool_OUT);
	}

	// In the lightning run, what the screen shows ahead: the player's lane and the obstacles out, nearest first.
	static string DescribeBattle(stateMachine state, bool paused, Player player1, Player player2, List<Card> cards, List<GameObject> obstacles)
	{
		Vector3 p = player1.go.transform.position;
		string run = state != stateMachine.strike ? "" : "\nrun: lane x " + p.x.ToString("0.#") + "  obstacles: "
			+ string.Join(", ", obstacles.OrderBy(o => Mathf.Abs(o.transform.position.z - p.z)).Select(o => o.name + " x "
			+ o.transform.position.x.ToString("0.#") + " ahead " + (o.transform.position.z - p.z).ToString("0.#")));
		return "battle: " + state + (paused ? " (paused)" : "")
			+ "  " + player1.go.name.Replace("(Clone)", "") + " health " + player1.health + " ki " + player1.ki + " element " + player1.element
			+ "  vs  " + player2.go.name.Replace("(Clone)", "") + " health " + player2.health + " ki " + player2.ki + " element " + player2.element
			+ (cards == null ? "" : "\ncards: " + string.Join(", ", cards.ConvertAll(c => c.name + " (" + c.e + " " + c.t + ")"))) + run;
	}
}

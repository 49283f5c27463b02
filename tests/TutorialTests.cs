using UnityEngine;
using Xunit;

// The three tutorials from the first Play, and the character bench, played through the host.
public class TutorialTests : Play
{
	static string Slide
	{
		get
		{
			BattleModeTutorial battle = Object.FindObjectOfType<BattleModeTutorial>();
			return (battle != null ? battle.tutorialPopUP : Object.FindObjectOfType<MenuCardsTutorial>().tutorialPopUp).texture.name;
		}
	}

	// Taps, as a player waiting for the narrator does, until the tutorial shows that slide.
	void TapUntil(string element, string slide)
	{
		for (int i = 0; i < 120 && Slide != slide; i++) Do("tap " + element, "wait 0.5");
		Assert.Equal(slide, Slide);
	}

	void StartTutorial(string language)
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Play_Button", "tap " + language, "wait 1");
	}

	[Fact]
	public void TutorialOneGuidesAnAttackTheAIsTurnAndACardThenLoadsTutorialTwo()
	{
		StartTutorial("English");
		Assert.Equal("Tutorial1", Engine.LoadedLevel);
		Assert.Contains("[audio] Minotoro_EN_0", log.ToString());
		TapUntil("GUI_RightElement", "Tutorial1_Slide6");
		BattleModeTutorial battle = Find<BattleModeTutorial>("BattleMode_Spawn");
		float enemy = battle.player2.health;
		Do("tap Attack1", "wait 3");
		Assert.Equal(enemy - 1f, battle.player2.health);
		TapUntil("GUI_RightElement", "Tutorial1_Slide9");
		Assert.True(battle.player1.health < 15f);
		Do("tap Attack1", "wait 3");
		Assert.Single(battle.cardsController.cards);
		TapUntil("GUI_RightElement", "Tutorial1_Slide11");
		Do("wait 2", "tap card1", "wait 1", "tap card1", "wait 4");
		Assert.Empty(battle.cardsController.cards);
		Assert.Equal("Tutorial1_Slide12", Slide);
		Do("tap GUI_GoToTutorial2");
		Assert.Equal("Tutorial2", Engine.LoadedLevel);
	}

	[Fact]
	public void TheSpanishTutorialsSpeakSpanishAndLeadToTheirSpanishTwins()
	{
		StartTutorial("Spanish");
		Assert.Equal("Tutorial1_SP", Engine.LoadedLevel);
		Assert.Contains("[audio] Minotoro_SP_0", log.ToString());
		Application.LoadLevel("Tutorial2_SP");
		Do("wait 1");
		Assert.Contains("[audio] Minotoro_SP_13", log.ToString());
	}

	[Fact]
	public void TutorialTwoGuidesTheShopABoosterAndAnImprovementThenLoadsTutorialThree()
	{
		host = new Host(null, "Tutorial2", log);
		Do("wait 1");
		TapUntil("GUI_TutorialPopUp", "Tutorial2_Slide4");
		Do("tap ShopButton");
		Assert.True(Shown("Buy1Booster"));
		Do("tap GUI_TutorialPopUp", "tap GUI_TutorialPopUp", "tap GUI_TutorialPopUp", "wait 0.5");
		Assert.Equal("10", Find<GUIText>("guiText_Ambrosia").text);
		Do("tap Buy1Booster", "wait 0.5");
		Assert.False(Shown("Buy1Booster"));
		Assert.Equal("0", Find<GUIText>("guiText_Ambrosia").text);
		Do("tap GUI_TutorialPopUp", "tap GUI_Booster_x3");
		Assert.True(Shown("GUI_BoosterArrow"));
		Do("tap GUI_improve");
		Assert.True(Shown("ImproveWindow"));
		Do("wait 5");
		Assert.True(Shown("GUI_GoToTutorial3"));
		Assert.Contains("go from SubLevel2 - TO SubLevel3", log.ToString());
		Do("tap GUI_GoToTutorial3");
		Assert.Equal("Tutorial3", Engine.LoadedLevel);
	}

	// Tutorial 3 from its start to its lightning run.
	BattleModeTutorial ToTheLightningRun()
	{
		host = new Host(null, "Tutorial3", log);
		BattleModeTutorial battle = Find<BattleModeTutorial>("BattleMode_Spawn");
		TapUntil("GUI_RightElement", "Tutorial3_Slide3");
		Assert.Equal(5, battle.cardsController.cards.Count);
		Do("wait 2", "tap card1", "wait 1", "tap card1", "wait 4");
		Assert.Equal(el.water, battle.player1.increasedStats);
		Do("tap card1", "wait 1", "tap card1", "wait 4");
		Assert.True(battle.player2.health < 1f);
		TapUntil("GUI_RightElement", "Tutorial3_Slide6");
		for (int i = 0; i < 20 && battle.state != stateMachine.defend; i++) Do("tap GUI_RightElement", "wait 0.5");
		Assert.Equal(stateMachine.defend, battle.state);
		TapUntil("GUI_RightElement", "Tutorial3_Slide7");
		Do("tap GUI_RightElement", "wait 3.5");
		Assert.Equal(stateMachine.strike, battle.state);
		return battle;
	}

	[Fact]
	public void TutorialThreeFinishesTheFirstGameAndUnlocksFenrir()
	{
		BattleModeTutorial battle = ToTheLightningRun();
		MyAudioController.instance.DisableLoop(); // as Tutorial 1 leaves the loop sounds
		Do("wait 25");
		Assert.True(battle.player2.health <= 0f);
		Do("tap GUI_GoToTutorial2", "wait 0.5");

		Assert.Equal("MenuBegin", Engine.LoadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstTimePlayed", 1));
		Assert.Equal("Fenrir", Find<GUIText>("GUI_GodName").text);
		Assert.True(PlayerPrefsX.GetBoolArray("charactersArray")[2]);
		Do("tap GUI_Back", "tap GUI_DailyReward", "tap GUI_Play_Button", "wait 2.5");
		Assert.True(Shown("Menu1_spawn"));
		Assert.Contains("[audio] Money_Loop", log.ToString());
	}

	[Fact]
	public void InTutorialThreesLightningRunAnObstacleHitsAPlayerInItsLane()
	{
		BattleModeTutorial battle = ToTheLightningRun();
		float enemyKi = battle.player2.ki;
		Do("swipe up");
		RunIntoTheFirstObstacle(() => battle.state == stateMachine.strike);
		Assert.Equal(stateMachine.onCollisionLightning, battle.state);
		Do("wait 4");
		Assert.Equal(stateMachine.battleMode, battle.state);
		Assert.Equal(enemyKi, battle.player2.ki); // the failed run ends the turn once: the enemy's turn comes
	}

	[Fact]
	public void TheBenchButtonsDriveTheGodsAnimatorWeaponEffectsAndElement()
	{
		host = new Host(null, "CharacterBench", log);
		Do("wait 0.1");
		GameObject god = Find<characterCustomizationScript>("Bench").character;
		Animator animator = god.GetComponent<Animator>();
		Do("button attack");
		Assert.True(animator.GetBool("attack1"));
		Do("button Win");
		Assert.False(animator.GetBool("attack1"));
		Assert.True(animator.GetBool("win"));
		Do("button player1");
		Assert.True(animator.GetBool("player1"));
		god.transform.position = new Vector3(3f, 0f, 0f);
		Do("button Postion=0");
		Assert.Equal(Vector3.zero, god.transform.position);
		Do("button DisableWeapon");
		Assert.False(Shown("Zeus_Weapon"));
		Do("button EnergyBall1");
		Assert.True(Shown("Zeus_Magic"));
		Assert.Contains("[audio] BT_Basic_Attack_Lightning", log.ToString());
		Do("button changeElement", "button changeElement");
		Assert.Equal(el.fire, god.GetComponent<godController>().getElement());
		Assert.True(Shown("Zeus_Fire"));
	}
}

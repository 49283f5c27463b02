/*
 * Drives the BattleMode scene through the host, starting each fight from MenuBegin so that the
 * daily reward, the finished tutorial and levelInformation are set up as a player would leave
 * them. Each test sets up the fighters and sometimes the hand, then runs timed commands and checks
 * health, ki, cards, turn and state against the numbers of GameEconomics. For enemy 0 that row
 * gives enemy health 10, AI level 0 and player health 15. Private state is read by reflection, and
 * the shared log is read from a saved offset so that only new lines count.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The BattleMode scene, played through the host from MenuBegin.
public class BattleTests : Play
{
	BattleMode battle;

	// As the select menu does: the two fighters in levelInformation, then the battle loads.
	void Fight(int god, int enemy)
	{
		// The daily reward popup has to be dismissed first, or its tap target would stay over the
		// menu.
		Do("wait 5.5", "tap GUI_DailyReward");
		FinishedTutorial();
		Find<levelInformation>("levelInformationStorage_Spawn").setCharacters(god, enemy);
		Application.LoadLevel("BattleMode");
		Do("wait 0.5");
		battle = Find<BattleMode>("BattleMode_Spawn");
	}

	/// <summary>
	/// Reads the private field by name; if that field is renamed, GetField returns null and this
	/// throws.
	/// </summary>
	bool PlayersTurn { get { return (bool)typeof(BattleModeGeneric).GetField("turn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(battle); } }

	void Hand(params int[] cardIds)
	{
		battle.cardsController.cards.Clear();
		// Card ids index player1's deck, so Hand(0, 2, 3) holds deck cards 0, 2 and 3 in that
		// order, shown as card1, card2 and card3.
		foreach (int id in cardIds) battle.cardsController.cards.Add(battle.player1.deck.deck[id]);
		// Redraws the card textures so that the shown cards match the replaced list.
		battle.cardsController.SetTexturesOfCards();
	}

	[Fact]
	public void AnAttackHurtsByElementTheAIAnswersAndTheTurnComesBack()
	{
		Fight(2, 0);
		battle.player1.element = el.water;
		battle.player2.element = el.fire;
		Do("tap Attack1", "wait 2.5");
		// Water against fire should land near one point: enemy health starts at 10, so 10 minus
		// what is left must fall between 0.9 and 1.13.
		Assert.InRange(10f - battle.player2.health, 0.9f, 1.13f);
		Assert.False(PlayersTurn);
		Do("wait 10");
		Assert.True(PlayersTurn);
		Assert.True(battle.player1.health < 15f);

		Do("tap PauseButton");
		Assert.True(battle.isPause);
		Assert.True(Shown("GUI_PauseMenu"));
		float health = battle.player2.health;
		// While paused, a tap on Attack1 must do nothing, so the enemy's health stays the same.
		Do("tap Attack1", "wait 5");
		Assert.Equal(health, battle.player2.health);
	}

	[Fact]
	public void EveryAILevelTakesItsTurnAndGivesItBack()
	{
		// Every second enemy: column 2 of GameEconomics.levels gives them AI levels 0 to 5, so
		// level i fights enemyOfLevel[i].
		int[] enemyOfLevel = { 0, 2, 4, 6, 8, 10 };
		for (int level = 0; level < enemyOfLevel.Length; level++)
		{
			// A new host each round starts the next fight from a fresh menu scene.
			host = new Host(null, "MenuBegin", log);
			Fight(12, enemyOfLevel[level]);
			Assert.Equal(level, battle.player2.level);
			float health = battle.player1.health;
			Do("tap Attack1", "wait 12");
			Assert.True(PlayersTurn);
			Assert.True(battle.player1.health < health);
			// Level 0 plays a card less than the other levels, so it keeps 3 cards and the others
			// keep 2.
			Assert.Equal(level == 0 ? 3 : 2, battle.cardsController.cards_player2.Count);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void ACardGrowsThenPlaysWhenThereIsKiForIt()
	{
		Fight(2, 0);
		Hand(0, 2, 3, 1);
		battle.player1.ki = 1;
		// The first tap on a card grows it and the second plays it; with ki 1 the play is refused
		// and the hand and ki stay as they were.
		Do("tap Defend", "wait 3", "tap card1", "wait 1", "tap card1");
		Assert.Contains("No enough ki", log.ToString());
		Assert.Equal(4, battle.cardsController.cards.Count);
		Assert.Equal(1f, battle.player1.ki);

		battle.player1.ki = 6;
		battle.player1.health = 10f;
		Do("tap GUI_RightElement", "wait 1", "tap card2", "wait 1", "tap card2", "wait 3.5");
		Assert.Equal(3, battle.cardsController.cards.Count);
		Assert.Equal(5f, battle.player1.ki);
		Assert.True(battle.player1.health > 10f);
		Assert.Equal(el.water, battle.player1.element);

		// Waiting 9 seconds gives the AI its turn, so the player can play again.
		Do("wait 9", "tap card2", "wait 1", "tap card2", "wait 3.5");
		Assert.Equal(el.water, battle.player1.increasedStats);
		Assert.True(Shown("GUI_Player1Increased"));
		float enemy = battle.player2.health;
		Do("tap card1", "wait 1", "tap card1", "wait 3.5");
		Assert.True(battle.player2.health < enemy - 2f);
		Assert.Equal(el.none, battle.player1.increasedStats);

		enemy = battle.player2.health;
		Do("wait 9", "tap card1", "wait 1", "tap card1", "wait 3.5");
		Assert.Empty(battle.cardsController.cards);
		Assert.True(battle.player2.health < enemy);
	}

	[Fact]
	public void ExchangesTradeHealthCardsAndKiOnceATurn()
	{
		Fight(2, 0);
		Hand(0, 2, 3);
		// One exchange per turn: after Exchange1 the player has 14 health, 2 cards and 3 ki. In
		// the same turn Exchange3 changes nothing.
		Do("tap Attack Lightning", "wait 3", "tap Exchange1");
		Assert.Equal(14f, battle.player1.health);
		Assert.Equal(2, battle.cardsController.cards.Count);
		Assert.Equal(3f, battle.player1.ki);
		Do("wait 3", "tap Attack Lightning", "wait 3", "tap Exchange3");
		Assert.Equal(3f, battle.player1.ki);
		Assert.Equal(2, battle.cardsController.cards.Count);

		Do("tap Back", "wait 3", "tap Attack1", "wait 12");
		Assert.True(PlayersTurn);
		Hand(0, 2, 3);
		Do("tap Attack Lightning", "wait 3", "tap Exchange2");
		Assert.Single(battle.cardsController.cards);

		Do("wait 3", "tap Attack1", "wait 3", "tap Attack1", "wait 12");
		Assert.True(PlayersTurn);
		float ki = battle.player1.ki;
		// In a later turn Exchange3 costs 3 ki and brings the hand back from 1 card to 2.
		Do("tap Attack Lightning", "wait 3", "tap Exchange3");
		Assert.Equal(ki - 3f, battle.player1.ki);
		Assert.Equal(2, battle.cardsController.cards.Count);
	}

	[Fact]
	public void TheFinishingBlowRunsTheLightningWhereAnObstacleFailsIt()
	{
		Fight(2, 0);
		Do("key P", "tap Attack1", "wait 3.5");
		Assert.Equal(stateMachine.strike, battle.state);
		Assert.False(battle.player2.go.activeSelf);
		Do("swipe left", "swipe left");
		// Each swipe moves the lightning one lane of 5 units, so two swipes left put the player at
		// x -5, where an obstacle lies in wait.
		Assert.Equal(-5f, battle.player1.go.transform.position.x);
		int logged = log.ToString().Length;
		Do("wait 0.7");
		Assert.Contains("Collision in :node", log.ToString().Substring(logged));
		Do("swipe right", "swipe right");
		Assert.Equal(0f, battle.player1.go.transform.position.x);
		// The run ends in the first obstacle, and after 4 seconds the battle comes back with the
		// enemy left at 0.5 health.
		RunIntoTheFirstObstacle(() => battle.state == stateMachine.strike);
		Assert.Equal(stateMachine.onCollisionLightning, battle.state);
		Do("wait 4");
		Assert.Equal(stateMachine.battleMode, battle.state);
		Assert.Equal(0.5f, battle.player2.health);
		Assert.True(battle.player2.go.activeSelf);
	}

	[Fact]
	public void TheAIsFinishingBlowIsDefendedByTappingTheGoodBalls()
	{
		Fight(2, 0);
		Do("key O", "tap Attack1", "wait 8.5");
		Assert.Equal(stateMachine.defend, battle.state);
		bool tappedBad = false;
		// The loop is capped at 120 steps of 0.2 seconds, so a defence that never ends fails the
		// test instead of hanging.
		for (int i = 0; i < 120 && battle.state == stateMachine.defend; i++)
		{
			if (!tappedBad && Shown("BadFireBall(Clone)"))
			{
				int counter = battle.defendCounter;
				Do("tapobj BadFireBall(Clone)");
				// Tapping a bad ball takes 5 off the defend counter.
				Assert.Equal(counter - 5, battle.defendCounter);
				tappedBad = true;
			}
			Do("tapobj FireBall(Clone)", "wait 0.2");
		}
		Assert.True(tappedBad);
		Assert.Equal(stateMachine.battleMode, battle.state);
		Assert.Equal(0.5f, battle.player1.health);
	}

	[Fact]
	public void AWinPaysThePrizeAndUnlocksTheNextGodThenContinueShowsIt()
	{
		Fight(2, 0);
		Do("key P", "tap Attack1", "wait 25");
		Assert.True(Shown("UI_Continue"));
		// 5000 from the daily reward plus the 10000 coins and 2 ambrosia of a first win over Thor.
		Assert.Equal(15000, Coins);
		Assert.Equal(2, Ambrosia);
		Assert.Equal(1, PlayerPrefsX.GetIntArray("levelOfProgressArray")[2]);
		Do("tap UI_Continue", "wait 0.5");
		Assert.Equal("MenuBegin", Engine.LoadedLevel);
		Assert.Equal("Anubis", Find<GUIText>("GUI_GodName").text);
		// With one god unlocked, CharacterUnlockedBy picks unlockOrder[1], which is 4, Anubis in
		// Kit.Gods.
		Assert.True(PlayerPrefsX.GetBoolArray("charactersArray")[4]);
	}

	[Fact]
	public void ALossOffersResurrectionForAmbrosiaOrGoesHome()
	{
		Fight(2, 0);
		Do("key O", "tap Attack1", "wait 40");
		Assert.True(Shown("UI_Resurrection"));
		Do("tap UI_Resurrection");
		// Without ambrosia the tap is refused and the offer stays open.
		Assert.True(Shown("UI_Resurrection"));
		Find<gameSystemInformationStorage>("gameSystemInformationStorage_Spawn").AddAmbrosia(40);
		Do("tap UI_Resurrection");
		Assert.False(Shown("UI_Resurrection"));
		Assert.Equal(3f, battle.player1.health);
		// Ambrosia was 0 before the 40 was added, so a resurrection costs 40 and brings the player
		// back with 3 health.
		Assert.Equal(0, Ambrosia);

		Do("key O", "tap Attack1", "wait 3", "tap Attack1", "wait 40", "tap UI_Home", "wait 0.5");
		Assert.Equal("MenuBegin", Engine.LoadedLevel);
		Assert.True(Shown("Menu1_spawn"));
	}

	[Fact]
	public void TheGodsEffectsPlayTheirSoundsWhenTheyAppear()
	{
		Fight(0, 1);
		Hand(0);
		int start = log.ToString().Length;
		Do("tap Defend", "wait 3", "tap card1", "wait 1", "tap card1", "wait 1.2");
		Assert.True(Shown("Thor_Magic"));
		Assert.Contains("[audio] BTC_Card_Explosion", log.ToString().Substring(start));

		host = new Host(null, "MenuBegin", log);
		Fight(6, 0);
		Hand(0);
		start = log.ToString().Length;
		Do("tap Defend", "wait 3", "tap card1", "wait 1", "tap card1", "wait 2");
		Assert.Contains("[audio] BTD_FireBall_Destroyed", log.ToString().Substring(start));
		Assert.Contains("[audio] BTL_ElectricBall_Hit", log.ToString().Substring(start));
	}
}

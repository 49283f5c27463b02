/*
 * Drives the menus of MenuBegin through the host: the splash, the daily reward, options, shop,
 * card improvement, god and level choice, and the return from a battle. Tests that must outlast a
 * relaunch give the host a temporary prefs file and delete it at the end. Other tests build a new
 * Host around the same log. Checks are made on what is shown, on GUIText values, on the wallet and
 * on PlayerPrefs keys. Unibiller never charges real money here, so only ambrosia purchases go
 * through.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menus of MenuBegin, played through the host.
public class MenuTests : Play
{
	static gameSystemInformationStorage Storage { get { return Find<gameSystemInformationStorage>("gameSystemInformationStorage_Spawn"); } }

	/// <summary>
	/// Builds a new host on the given prefs file, so that a later launch sees what the earlier one
	/// saved.
	/// </summary>
	void Relaunch(string prefs) { host = new Host(prefs, "MenuBegin", log); }

	/// <summary>
	/// Reproduces what a finished battle leaves behind: the menu to open next and the god to
	/// unlock, which LoadMenuInformationStorage carries into the next load of MenuBegin.
	/// </summary>
	static void LoadMenuBeginAfterBattle(Menus next, int unlock = -1)
	{
		LoadMenuInformationStorage storage = Find<LoadMenuInformationStorage>("LoadMenuInformationStorage_Spawn");
		storage.SetNextMenu(next);
		storage.SetCharacterToUnlock(unlock);
		UnityEngine.Object.Destroy(GameObject.Find("gameSystemInformationStorage_Spawn"));
		Application.LoadLevel("MenuBegin");
	}

	[Fact]
	public void LaunchCountsDownToTheMainMenuAndComesBackToTheMenuNamedByTheBattle()
	{
		// At 4 seconds the splash is still up, and by 5.5 the main menu has replaced it.
		Do("wait 4");
		Assert.True(Shown("GUI_Splash"));
		Assert.False(Shown("menu_spawn"));
		Do("wait 1.5");
		Assert.True(Shown("menu_spawn"));
		Assert.False(Shown("GUI_Splash"));

		LoadMenuBeginAfterBattle(Menus.MainMenu);
		Do("wait 0.1");
		Assert.True(Shown("menu_spawn"));

		FinishedTutorial();
		LoadMenuBeginAfterBattle(Menus.SelectCharacterMenu);
		Do("wait 0.1");
		Assert.True(Shown("Menu1_spawn"));
		Assert.False(Shown("menu_spawn"));

		// Opening CharacterMenu with god 4 both unlocks Anubis and shows him in the shop.
		LoadMenuBeginAfterBattle(Menus.CharacterMenu, 4);
		Do("wait 0.1");
		Assert.True(Shown("Shop_Anubis"));
		Assert.Equal("Anubis", Find<GUIText>("GUI_GodName").text);
		Assert.True(Storage.IsCharacterUnlocked(4));
	}

	void LaunchDaysAfterTheLastReward(string prefs, int days)
	{
		// Moves the last reward back by the given days; it is stored as a year and a day of the
		// year, so this also works across the turn of a year.
		DateTime last = DateTime.Now.AddDays(-days);
		PlayerPrefs.SetInt("LastDailyRewardYear", last.Year);
		PlayerPrefs.SetInt("LastDailyRewardDay", last.DayOfYear);
		Relaunch(prefs);
		Do("wait 5.5", "tap GUI_DailyReward");
	}

	[Fact]
	public void TheDailyRewardIsPaidOnceADayAndGrowsWithTheStreak()
	{
		string prefs = Path.GetTempFileName();
		Relaunch(prefs);
		Do("wait 5.5");
		Assert.True(Shown("GUI_DailyReward"));
		Do("tap GUI_DailyReward");
		Assert.False(Shown("GUI_DailyReward"));
		// The first reward is 5000 coins, and a second launch on the same day pays nothing.
		Assert.Equal(5000, Coins);

		Relaunch(prefs);
		Do("wait 5.5");
		Assert.False(Shown("GUI_DailyReward"));

		LaunchDaysAfterTheLastReward(prefs, 1);
		// Streak: the next day pays 15000 (5000 to 20000). After a gap of two days the pay drops
		// back to 5000 (25000), and LastDailyReward goes back to 0.
		Assert.Equal(20000, Coins);
		LaunchDaysAfterTheLastReward(prefs, 2);
		Assert.Equal(25000, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("LastDailyReward", -1));
		File.Delete(prefs);
	}

	[Fact]
	public void PlayOnAFirstGameAsksForTheTutorialLanguage()
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Play_Button");
		Assert.True(Shown("PopUpTutorialLanguage"));
		Do("tap ButtonCancel");
		Assert.False(Shown("PopUpTutorialLanguage"));
		Do("tap GUI_Play_Button", "tap Spanish");
		Assert.Equal("Tutorial1_SP", Engine.LoadedLevel);
	}

	[Fact]
	public void TheOptionsChangeVolumeDifficultyWalletCardsAndProgress()
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Options_Button", "tap guiVolume-", "tap guiVolume-", "tap guiVolume+");
		// Volume starts at 1 and moves 0.1 a tap: 1 - 0.1 - 0.1 + 0.1 = 0.9, compared to 3 places.
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("volume"), 3);
		Do("tap GUI Text - Difficulty");
		Assert.Equal(2, Find<levelInformation>("levelInformationStorage_Spawn").level1);
		Do("tap GUI Text - AddCoins", "tap GUI Text - AddAmbrosia");
		// The debug buttons add 1000 coins to the 5000 of the reward, and 10 ambrosia.
		Assert.Equal(6000, Coins);
		Assert.Equal(10, Ambrosia);
		PlayerPrefsX.SetIntArray("CardsLevel", new int[20]);
		Do("tap GUI Text - CleanCards");
		Assert.False(PlayerPrefs.HasKey("CardsLevel"));
		// Unlocks god 2 and marks the first game as played; CleanAll then deletes that key.
		Do("tap GUI Text -Unlock_______________");
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstTimePlayed", 1));
		Assert.True(Storage.IsCharacterUnlocked(2));
		Do("tap GUI Text - CleanAll");
		Assert.False(PlayerPrefs.HasKey("isFirstTimePlayed"));
		Do("tap GUI Text - Play tutorial");
		Assert.Equal("Tutorial1", Engine.LoadedLevel);
	}

	[Fact]
	public void TheShopButtonOpensItsButtonsAndBackAsksBeforeQuitting()
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Shop_Button");
		Assert.True(Shown("ShopButton"));
		Assert.True(Shown("GUI_Characters_Button"));
		Do("tap GUI_Shop_Button");
		Assert.False(Shown("ShopButton"));
		Do("tap GUI_Back");
		Assert.True(Shown("PopUpExit"));
		Do("tap ButtonCancel");
		Assert.False(Shown("PopUpExit"));
		Assert.False(host.Quit);
		Do("tap GUI_Back", "tap ButtonOK");
		Assert.True(host.Quit);
	}

	[Fact]
	public void ChoosingAGodAndAnOpenLevelStartsTheBattleBetweenThem()
	{
		FinishedTutorial();
		Storage.UnlockCharacter(4);
		Do("tap GUI_Play_Button", "wait 5");
		GUIText god = Find<GUIText>("GUI_CharacterName");
		// After the tutorial only Fenrir, god 2, and Anubis, god 4, are open, and the selection
		// starts on Fenrir.
		Assert.Equal("Fenrir", god.text);
		Do("key RightArrow");
		Assert.Equal("Anubis", god.text);
		Do("key LeftArrow");
		Assert.Equal("Fenrir", god.text);
		Do("key DownArrow", "wait 1", "tapobj wheel_slot1", "wait 0.5");
		Assert.Equal("Anubis", god.text);
		int logged = log.ToString().Length;
		Do("key UpArrow");
		Assert.Contains("[audio] M_Character_Select_Up", log.ToString().Substring(logged));
		Do("wait 1", "tapobj wheel_slot0");
		Assert.Equal("Fenrir", god.text);
		Do("swipe up", "wait 1", "tapobj wheel_slot1");
		Assert.Equal("Anubis", god.text);
		Do("swipe up", "wait 1", "tapobj wheel_slot2");
		// After a second swipe up, tapping slot2 leaves Anubis chosen.
		Assert.Equal("Anubis", god.text);

		// Level 2 and the Nile's level 1 do not open LevelMenu, but Asgard's level 1 does.
		Do("tap GUI_level2");
		Assert.False(Shown("LevelMenu"));
		Do("tap GUI_Nile", "wait 1");
		float x = GameObject.Find("LevelsMap_Nile").transform.position.x;
		// One second after the tap the Nile map is still sliding, between x -0.53 and 0.
		Assert.True(x > -0.53f && x < 0f, "the map slides in");
		Do("wait 2", "tap GUI_level1");
		Assert.False(Shown("LevelMenu"));
		Do("tap GUI_Asgard", "wait 3", "tap GUI_level1");
		Assert.Equal("Thor", Find<GUIText>("GUI_EnemyName").text);
		// Thor's first-win prize, from row 0 of GameEconomics.levels.
		Assert.Equal("10000", Find<GUIText>("GUI_EnemyCoins").text);
		Do("tap GUI_play");
		Assert.Equal("BattleMode", Engine.LoadedLevel);
		BattleMode battle = Find<BattleMode>("BattleMode_Spawn");
		Assert.Equal(4, battle.player1.id);
		Assert.Equal(0, battle.player2.id);
	}

	[Fact]
	public void BackFromTheSelectMenuReturnsToTheMainMenu()
	{
		FinishedTutorial();
		Do("tap GUI_Play_Button", "wait 2.5", "tap GUI_Back");
		Assert.True(Shown("menu_spawn"));
		Assert.False(Shown("Menu1_spawn"));
	}

	static int SubLevels()
	{
		// Adds up the sublevels of the cards of all five elements, CardsSubLevel1 to
		// CardsSubLevel5.
		return Enumerable.Range(1, 5).Sum(e => PlayerPrefsX.GetIntArray("CardsSubLevel" + e).Sum());
	}

	[Fact]
	public void ImprovingACardCostsCoinsSpinsAndRaisesASublevel()
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Cards_Button", "tap GUI_Fire");
		Assert.Equal("Card_L1_4", Find<GUITexture>("GUI_ElementCard1").texture.name);
		Do("tap GUI_improve");
		Assert.True(Shown("ImproveWindow"));
		// An improvement costs the 5000 coins of the reward, so a second try with 0 coins opens no
		// window.
		Assert.Equal(0, Coins);
		Do("tap GUI_skip", "wait 2");
		Assert.False(Shown("ImproveWindow"));
		Assert.Equal(1, SubLevels());
		Do("tap GUI_improve");
		Assert.False(Shown("ImproveWindow"));

		Storage.AddCoins(5000);
		Storage.AddAmbrosia(10);
		Storage.AddBoosterX3(10);
		Do("tap GUI_Back", "tap GUI_Cards_Button", "tap GUI_Booster_x3", "tap GUI_improve", "wait 5");
		// With the x3 booster one improvement raises three sublevels, from 1 to 4.
		Assert.Equal(4, SubLevels());
		Assert.Equal(0, IAP_Controller.instance.GetNumberOfBoosterX3());
		Do("tap GUI_Back");
		Assert.True(Shown("menu_spawn"));
	}

	[Fact]
	public void TheCardsStripScrollsAQuarterOfItsLengthASwipeWithinItsEnds()
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Cards_Button", "wait 0.1");
		Assert.Equal("Card_L1_19", Find<GUITexture>("GUI_Card19").texture.name);
		Transform first = GameObject.Find("GUI_Card0").transform;
		// The strip spans 3 units, so a swipe moves it 0.75. Swipes that would pass an end are
		// held there: 0.1 is the right end and 0.1 - 4 × 0.75 = -2.9 the left end.
		Assert.Equal(0.1f, first.position.x, 3);
		Do("swipe right");
		Assert.Equal(0.1f, first.position.x, 3);
		Do("swipe left");
		Assert.Equal(-0.65f, first.position.x, 3);
		Do("swipe left", "swipe left", "swipe left", "swipe left", "swipe left");
		Assert.Equal(-2.9f, first.position.x, 3);
		Do("swipe right");
		Assert.Equal(-2.15f, first.position.x, 3);
	}

	[Fact]
	public void TheShopSellsBoostersAndCoinsForAmbrosiaAndNothingForRealMoney()
	{
		Do("wait 5.5", "tap GUI_DailyReward", "tap GUI_Shop_Button", "tap ShopButton", "tap Buy1Booster");
		Assert.Equal(0, IAP_Controller.instance.GetNumberOfBoosterX3());
		Storage.AddAmbrosia(120);
		Do("tap Buy1Booster");
		// The booster costs 10 ambrosia (120 to 110), and the coin pack costs 99 ambrosia for
		// 100000 coins.
		Assert.Equal(1, IAP_Controller.instance.GetNumberOfBoosterX3());
		Assert.Equal(110, Ambrosia);
		Do("tap GUI_Coins", "tap Buy1Coins");
		Assert.Equal(11, Ambrosia);
		Assert.Equal(105000, Coins);
		Do("tap GUI_Mana", "tap Buy1Mana", "tap Buy2Mana");
		// Mana is sold for real money, which Unibiller answers as unpaid, so the ambrosia stays at
		// 11.
		Assert.Equal(11, Ambrosia);
		Do("tap GUI_Back");
		Assert.True(Shown("menu_spawn"));
	}

	[Fact]
	public void TheCharacterShopShowsTheGodThatASwipeTurns()
	{
		FinishedTutorial();
		Do("tap GUI_Shop_Button", "tap GUI_Characters_Button");
		Transform fenrir = GameObject.Find("Shop_Fenrir").transform;
		Assert.Equal("Fenrir", Find<GUIText>("GUI_GodName").text);
		Do("swipe right");
		Assert.NotEqual(0f, Quaternion.Angle(fenrir.localRotation, Quaternion.identity));
		Do("wait 1");
		// A swipe turns the god's model, and within a second it is back at rest.
		Assert.Equal(0f, Quaternion.Angle(fenrir.localRotation, Quaternion.identity));
		Do("tap GUI_Back");
		Assert.True(Shown("menu_spawn"));
	}

	[Fact]
	public void TheWalletCountsToItsNewValueAndLastsFromOneRunToTheNext()
	{
		string prefs = Path.GetTempFileName();
		Relaunch(prefs);
		Do("wait 5.5", "tap GUI_DailyReward", "wait 0.2");
		int shown = int.Parse(Find<GUIText>("guiText_Coins").text);
		// The coins label counts up toward the new value, so 0.2 seconds in it shows something
		// between 1 and 4999, and 5000 a second later.
		Assert.InRange(shown, 1, 4999);
		Do("wait 1");
		Assert.Equal("5000", Find<GUIText>("guiText_Coins").text);
		Do("tap GUI_Cards_Button", "tap GUI_improve", "wait 0.2");
		Assert.InRange(int.Parse(Find<GUIText>("guiText_Coins").text), 1, 4999);

		Storage.AddCoins(2000);
		Relaunch(prefs);
		Do("wait 5.5");
		// 0 coins after the improvement plus the 2000 added, read back from the prefs file on the
		// next launch.
		Assert.Equal("2000", Find<GUIText>("guiText_Coins").text);
		File.Delete(prefs);
	}
}

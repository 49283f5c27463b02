using UnityEngine;

public class GameEconomics {

	// One row for each enemy (0 Thor ... 12 Zeus): coins and ambrosia for the first win, AI level, enemy health.
	private static readonly int[,] levels = {
		{  10000,  2, 0, 10 },
		{  12000,  2, 0, 11 },
		{  14000,  3, 1, 12 },
		{  16000,  3, 1, 13 },
		{  20000,  4, 2, 13 },
		{  22000,  4, 2, 14 },
		{  24000,  5, 3, 14 },
		{  26000,  5, 3, 15 },
		{  30000,  6, 4, 15 },
		{  35000,  8, 4, 15 },
		{  40000, 10, 5, 15 },
		{  45000, 12, 5, 15 },
		{  50000, 15, 5, 15 }
	};

	// A replay pays the same to every enemy.
	private const int coinsSecondaryPrize = 5000;
	private const int ambrosiaSecondaryPrize = 0;
	private const float playerHealth = 15f;

	// The gods are unlocked in this order (as gameSystemInformationStorage.GetCharacterAvailableIndex lists them).
	private static readonly int[] unlockOrder = { 2, 4, 9, 5, 7, 0, 10, 3, 11, 8, 1, 12, 6 };

	public LevelEconomics GetLevelEconomics(int character, int enemy) {
		int ai = levels[enemy, 2];
		return new LevelEconomics(levels[enemy, 0], levels[enemy, 1], coinsSecondaryPrize, ambrosiaSecondaryPrize, ai,
			playerHealth, levels[enemy, 3], 1f,
			new float[] { 0.6f, 0.9f + ai * 0.04f }, new float[] { 0.65f, 0.95f + ai * 0.03f },
			ai < 3, CharacterUnlockedBy(character, enemy));
	}

	// The first win over the enemy that is the god's current progress unlocks the next god still locked.
	private int CharacterUnlockedBy(int character, int enemy) {
		int[] progress = PlayerPrefsX.GetIntArray("levelOfProgressArray");
		int current = progress.Length > character ? progress[character] : 0;
		if (enemy != current) {
			return -1;
		}
		bool[] unlocked = PlayerPrefsX.GetBoolArray("charactersArray");
		int count = 0;
		foreach (bool u in unlocked) {
			if (u) {
				count++;
			}
		}
		return count < unlockOrder.Length ? unlockOrder[count] : -1;
	}
}

/*
 * Holds one level's tuning: prize amounts, AI level, both players' health, a damage multiplier,
 * two rate arrays, a feedback flag and a character to unlock. The constructor stores each argument
 * in its field, and the getters hand them back; no setter exists.
 */
using UnityEngine;

public class LevelEconomics {

	private int coinsPrize;
	private int ambrosiaPrize;
	private int coinsSecondaryPrize;
	private int ambrosiaSecondaryPrize;
	private int levelAI;
	private float player1Health;
	private float player2Health;
	private float damageMultiplier;
	private float[] rateOfDamage;
	private float[] cardsRateOfDamage;
	private bool feedbackEnable;
	private int unlockNewCharacter;

	/// <summary>
	/// Many neighbouring parameters share a type, so swapping, say, coins and ambrosia still
	/// compiles and silently changes the level.
	/// </summary>
	public LevelEconomics(int coins, int ambrosia, int coinsSecondary, int ambrosiaSecondary, int ai, float health1, float health2,
		float multiplier, float[] attackRates, float[] cardRates, bool feedback, int unlock) {
		coinsPrize = coins;
		ambrosiaPrize = ambrosia;
		coinsSecondaryPrize = coinsSecondary;
		ambrosiaSecondaryPrize = ambrosiaSecondary;
		levelAI = ai;
		player1Health = health1;
		player2Health = health2;
		damageMultiplier = multiplier;
		// The arrays are kept by reference, not copied, so later changes to the caller's array, or
		// to one returned by GetRateOfDamage or GetCardsRateOfDamage, show up in this level's
		// data.
		rateOfDamage = attackRates;
		cardsRateOfDamage = cardRates;
		feedbackEnable = feedback;
		unlockNewCharacter = unlock;
	}

	public int GetCoinsPrize() { return coinsPrize; }
	public int GetAmbrosiaPrize() { return ambrosiaPrize; }
	public int GetCoinsSecondaryPrize() { return coinsSecondaryPrize; }
	public int GetAmbrosiaSecondaryPrize() { return ambrosiaSecondaryPrize; }
	public int GetLevelAI() { return levelAI; }
	public float GetPlayer1Health() { return player1Health; }
	public float GetPlayer2Health() { return player2Health; }
	public float GetDamageMultiplier() { return damageMultiplier; }
	public float[] GetRateOfDamage() { return rateOfDamage; }
	public float[] GetCardsRateOfDamage() { return cardsRateOfDamage; }
	public bool GetFeedbackEnable() { return feedbackEnable; }
	public int GetUnlockNewCharacter() { return unlockNewCharacter; }
}

using UnityEngine;

/// <summary>
/// Base for PositiveFeedBack and NegativeFeedBack. The subclass constructors set all four bounds;
/// this empty constructor leaves them at 0.
/// </summary>
public class FeedBackType
{
	protected float attackDamageMin;
	protected float attackDamageMax;
	protected float cardsDamageMin;
	protected float cardsDamageMax;

	public FeedBackType ()
	{
	}

	// Accessors

	public float GetAttackDamageMin()
	{
		return attackDamageMin;
	}

	public float GetAttackDamageMax()
	{
		return attackDamageMax;
	}

	public float GetCardsDamageMin()
	{
		return cardsDamageMin;
	}

	public float GetCardsDamageMax()
	{
		return cardsDamageMax;
	}


	// Get Random Attack Multiplier

	public float GetRandomAttackMultiplier()
	{
		// Unity's float Random.Range includes both ends, so the result can equal attackDamageMin
		// or attackDamageMax.
		return Random.Range(attackDamageMin, attackDamageMax);
	}

	// Get Random Card Multiplier
	// Multiplier to use in Defend - Other feedback cards (boost and special attack card) uses the standard values

	public float GetRandomCardMultiplier()
	{
		return Random.Range(cardsDamageMin, cardsDamageMax);
	}
}

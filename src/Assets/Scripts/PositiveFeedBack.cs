/*
 * Stores the given attack and card bounds so the inherited getters and random draws use them.
 */
using UnityEngine;

public class PositiveFeedBack : FeedBackType
{
	public PositiveFeedBack(float attackMin, float attackMax, float cardMin, float cardMax)
	{
		attackDamageMax = attackMax;
		attackDamageMin = attackMin;
		cardsDamageMax = cardMax;
		cardsDamageMin = cardMin;
	}
}

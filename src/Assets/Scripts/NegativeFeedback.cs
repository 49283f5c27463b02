/*
 * Holds the four bounds given to the constructor, which the inherited random getters draw between.
 */
using UnityEngine;

public class NegativeFeedBack : FeedBackType
{

	public NegativeFeedBack(float attackMin, float attackMax, float cardMin, float cardMax)
	{
		attackDamageMax = attackMax;
		attackDamageMin = attackMin;
		cardsDamageMax = cardMax;
		cardsDamageMin = cardMin;
	}

}

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Picks damage multipliers and extra cards from the health gap between player1 and player2.
/// </summary>
public class GameFeedback
{
	// Positive feedbacks stores configurations for dificulty
	public PositiveFeedBack[] positive;
	
	// Negative feedbacks stores configurations for dificulty
	public NegativeFeedBack[] negative;
	
	// Constructor initialize feedbacks with standard values
	public GameFeedback ()
	{
		// Index 0 is the outer band, used when the gap is more than 3. Index 1 is the inner band,
		// used when the gap is between 2.5 and 3. GetCardMultiplier only reads index 0.
		positive = new PositiveFeedBack[2];
		negative = new NegativeFeedBack[2];

		// Make it a little bit easier than the standard game.

		positive[0] = new PositiveFeedBack(0.8f, 1.3f, 0.8f, 1.3f);
		positive[1] = new PositiveFeedBack(0.7f, 1.05f, 0.7f, 1.05f);

		// Make it harder than the standard game.
		negative[0] = new NegativeFeedBack(0.6f, 0.75f, 0.6f, 0.75f);
		negative[1] = new NegativeFeedBack(0.7f, 0.9f, 0.7f, 0.9f);
	}

	// Get the attack multiplier to call over any attack action if one or more than one of the parameters
	// is greater than the gamefeedback limit.

	public float GetAttackMultiplier(float player1Health, float player2Health)
	{
		// The more-than-3 checks must come before the 2.5 checks, because any gap past 3 also
		// passes 2.5. Example: health 4 against 8 gives -4 and uses positive[0]; a gap of -2.8
		// uses positive[1]; a gap of 2.6 uses negative[1]. A gap within 2.5 either way returns 0,
		// not 1.
		float diff = player1Health - player2Health;

		if (diff < -3f) {
			return positive[0].GetRandomAttackMultiplier();
		} else if (diff < -2.5f) {
			return positive[1].GetRandomAttackMultiplier();
		} else if (diff > 3f) {
			return negative[0].GetRandomAttackMultiplier();
		} else if (diff > 2.5f) {
			return negative[1].GetRandomAttackMultiplier();
		} else {
			return 0f;
		}
	}

	// Get the attack multiplier to call over any card effect action if one or more than one of 
	// the parameters is greater than the gamefeedback limit.
	// Important in a defend action.
	// The other effects are only increase deck and super action.

	public float GetCardMultiplier(float player1Health, float player2Health)
	{
		// Only the outer band applies here. A gap between 2.5 and 3 returns 0.
		float diff = player1Health - player2Health;
		
		if (diff < -3f) {
			return positive[0].GetRandomCardMultiplier();
		} else if (diff > 3f) {
			return negative[0].GetRandomCardMultiplier();
		} else {
			return 0f;
		}
	}

	//  When the Player gets the card, we have to tell which card is giving to the player
	//  to see if the player gets the SuperAttack or a Increase Deck Card
	//  If the player is having a bad result (compared with the AI), we are gived the SuperAttack
	//  Otherwise, we are given a Card Increase Deck to customize the right card for him.

	public void GetNewPlayer1Card(Player player1, Player player2, CardsController cardsControllerPlayer1)
	{
		// Only a deficit of more than 3 takes the fixed table. Otherwise an increase-deck card is
		// drawn.
		float diff = player1.health - player2.health;
		int newCard = 0;

		if (diff < -3f) {
			// Keyed on player2's element. An element outside 0–4 leaves newCard at 0.
			switch (player2.getElementNumber()) {
			case 0:
				// The int overload of Random.Range excludes the max, so only cases 0–3 occur.
				switch (UnityEngine.Random.Range(0, 4)) {
				case 0:
					newCard = 8;
					break;
				case 1:
					newCard = 9;
					break;
				case 2:
					newCard = 12;
					break;
				case 3:
					newCard = 13;
					break;
				default:
					newCard = 8;
					break;
				}
				break;
			case 1:
				switch (UnityEngine.Random.Range(0, 4)) {
				case 0:
					newCard = 0;
					break;
				case 1:
					newCard = 1;
					break;
				case 2:
					newCard = 16;
					break;
				case 3:
					newCard = 17;
					break;
				default:
					newCard = 0;
					break;
				}
				break;
			case 2:
				switch (UnityEngine.Random.Range(0, 4)) {
				case 0:
					newCard = 4;
					break;
				case 1:
					newCard = 5;
					break;
				case 2:
					newCard = 16;
					break;
				case 3:
					newCard = 17;
					break;
				default:
					newCard = 0;
					break;
				}
				break;
			case 3:
				switch (UnityEngine.Random.Range(0, 4)) {
				case 0:
					newCard = 4;
					break;
				case 1:
					newCard = 5;
					break;
				case 2:
					newCard = 8;
					break;
				case 3:
					newCard = 9;
					break;
				default:
					newCard = 0;
					break;
				}
				break;
			case 4:
				switch (UnityEngine.Random.Range(0, 4)) {
				case 0:
					newCard = 0;
					break;
				case 1:
					newCard = 1;
					break;
				case 2:
					newCard = 12;
					break;
				case 3:
					newCard = 13;
					break;
				default:
					newCard = 0;
					break;
				}
				break;
				
			}
		} else {
			
			// Here we are trying to give a Deck Increase card, but we are checking
			// which card combination we have to avoid adding two Increase cards
			// for the same element.
			
			List<int> elementNumberTaken = new List<int>();
			// Holds the element numbers of the increase cards player1 already holds, so the same
			// element is not drawn twice.
			List<int> elementNumberWithTypeNotAllowed = new List<int>();
			
			for (int i = 0; i < cardsControllerPlayer1.cards.Count; i++) {
				
				if (cardsControllerPlayer1.cards[i].t == Card.type.increase) {
					
					elementNumberWithTypeNotAllowed.Add(cardsControllerPlayer1.cards[i].getElementNumber() );
				}
				
			}
			
			bool goodCard;
			
			// Needs at least one ID in range whose element is not in the list; otherwise the draw
			// keeps repeating.
			do {
				goodCard = true;
				// newCard / 4 is taken as the card's element, so IDs come in blocks of four per
				// element. Example: ID 9 counts as element 2.
				newCard = UnityEngine.Random.Range(0, player1.deck.enableCards.Count);
				
				for (int i = 0; i < elementNumberWithTypeNotAllowed.Count; i++) {
					
					if (newCard / 4 == elementNumberWithTypeNotAllowed[i]) {
						
						goodCard = false;
					}
				}

			} while (goodCard == false);
		}

		// Player1 cards are added with true; the player2 methods pass false.
		cardsControllerPlayer1.NewCardWithID(newCard, true);
	}
	
	// Get NewPlayer2SuperHit. The Player 2 is given two cards, a super wand and 
	// an attack card with the same element as the attack card but with a smaller
	// impact on the AI life.

	public void GetNewPlayer2SuperHit(Player player1, CardsController cardsControllerPlayer2)
	{
		// Keyed on player1's element. Each super ID is paired with the element attack ID at the
		// end of its block of four: 8 and 9 pair with 11, 12 and 13 with 15. An element outside
		// 0–4 leaves both IDs at 0.
		int newCardSuperAttack = 0;
		int newCardElementAttack = 0;

		switch (player1.getElementNumber()) {
			
		case 0:
			
			switch (UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				
				newCardSuperAttack = 8;
				newCardElementAttack = 11;
				break;
				
			case 1:
				newCardSuperAttack = 9;
				newCardElementAttack = 11;
				break;
				
			case 2:
				newCardSuperAttack = 12;
				newCardElementAttack = 15;
				break;
				
			case 3:
				newCardSuperAttack = 13;
				newCardElementAttack = 15;
				break;
				
			default:
				newCardSuperAttack = 8;
				newCardElementAttack = 11;
				break;
			}
			
			break;
			
		case 1:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				
				newCardSuperAttack = 0;
				newCardElementAttack = 3;
				break;
				
			case 1:
				newCardSuperAttack = 1;
				newCardElementAttack = 3;
				break;
				
			case 2:
				newCardSuperAttack = 16;
				newCardElementAttack = 19;
				break;
				
			case 3:
				newCardSuperAttack = 17;
				newCardElementAttack = 19;
				break;
				
			default:
				newCardSuperAttack = 0;
				newCardElementAttack = 3;
				break;
			}
			
			break;
			
		case 2:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				
				newCardSuperAttack = 4;
				newCardElementAttack = 7;
				break;
				
			case 1:
				newCardSuperAttack = 5;
				newCardElementAttack = 7;
				break;
				
			case 2:
				newCardSuperAttack = 16;
				newCardElementAttack = 19;
				break;
				
			case 3:
				newCardSuperAttack = 17;
				newCardElementAttack = 19;
				break;
				
			default:
				newCardSuperAttack = 0;
				newCardElementAttack = 7;
				break;
				
			}
			
			break;
			
		case 3:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				newCardSuperAttack = 4;
				newCardElementAttack = 7;
				break;
				
			case 1:
				newCardSuperAttack = 5;
				newCardElementAttack = 7;
				break;
				
			case 2:
				newCardSuperAttack = 8;
				newCardElementAttack = 11;
				break;
				
			case 3:
				newCardSuperAttack = 9;
				newCardElementAttack = 11;
				break;
				
			default:
				newCardSuperAttack = 0;
				newCardElementAttack =3;
				break;
				
			}
			
			break;
			
		case 4:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				
				newCardSuperAttack = 0;
				newCardElementAttack = 3;
				break;
				
			case 1:
				newCardSuperAttack = 1;
				newCardElementAttack = 3;
				break;
				
			case 2:
				newCardSuperAttack = 12;
				newCardElementAttack = 15;
				break;
				
			case 3:
				newCardSuperAttack = 13;
				newCardElementAttack = 15;
				break;
				
			default:
				newCardSuperAttack = 0;
				newCardElementAttack = 3;
				break;
				
			}
			
			break;
			
		default:
			break;
			
		}

		// Give the new cards to the player

		cardsControllerPlayer2.NewCardWithID(newCardElementAttack, false);
		// The element attack card is added before the super card.
		cardsControllerPlayer2.NewCardWithID(newCardSuperAttack, false);
	}
	
	// When the computer loses over the player and the player has low turns to play
	// it will get a stronger cad in effect but less in power than the normal attack

	public void GetNewPlayer2FeedbackAttackCard(Player player1, CardsController cardsControllerPlayer2)
	{
		// Uses the same four-ID choices per element as GetNewPlayer1Card, but looks up player1's
		// element instead of player2's.
		int newCardElementAttack = 0;
		
		switch (player1.getElementNumber()) {
			
		case 0:
			
			switch (UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				newCardElementAttack = 8;
				break;
				
			case 1:
				newCardElementAttack = 9;
				break;
				
			case 2:
				newCardElementAttack = 12;
				break;
				
			case 3:
				newCardElementAttack = 13;
				break;
				
			default:
				newCardElementAttack = 8;
				break;
			}
			
			break;
			
		case 1:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				newCardElementAttack = 0;
				break;
				
			case 1:
				newCardElementAttack = 1;
				break;
				
			case 2:
				newCardElementAttack = 16;
				break;
				
			case 3:
				newCardElementAttack = 17;
				break;
				
			default:
				newCardElementAttack = 0;
				break;
			}
			
			break;
			
		case 2:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				newCardElementAttack = 4;
				break;
				
			case 1:
				newCardElementAttack = 5;
				break;
				
			case 2:
				newCardElementAttack = 16;
				break;
				
			case 3:
				newCardElementAttack = 17;
				break;
				
			default:
				newCardElementAttack = 0;
				break;
				
			}
			
			break;
			
		case 3:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				newCardElementAttack = 4;
				break;
				
			case 1:
				newCardElementAttack = 5;
				break;
				
			case 2:
				newCardElementAttack = 8;
				break;
				
			case 3:
				newCardElementAttack = 9;
				break;
				
			default:
				newCardElementAttack = 0;
				break;
				
			}
			
			break;
			
		case 4:
			
			switch(UnityEngine.Random.Range(0, 4)) {
				
			case 0:
				newCardElementAttack = 0;
				break;
				
			case 1:
				newCardElementAttack = 1;
				break;
				
			case 2:
				newCardElementAttack = 12;
				break;
				
			case 3:
				newCardElementAttack = 13;
				break;
				
			default:
				newCardElementAttack = 0;
				break;
			}
			
			break;
			
		default:
			break;
			
		}

		// Generate the new card for the Player

		cardsControllerPlayer2.NewCardWithID(newCardElementAttack, false);
	}

}

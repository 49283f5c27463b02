/*
 * Holds 20 cards, ids 0–19, all created at level 0. The level constructor also loads saved levels
 * from the CardsLevel array and adds every card to enableCards. Its level argument is never read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Deck {
	
	public List<Card> deck = new List<Card>();

	public List<Card> enableCards = new List<Card>(); 

	// Constructor **PLAYER1**
	public Deck()
	{
		init();
	}
	//Constructor **AI**
	public Deck(int level)
	{
		init();

		int[] cardsLevel = PlayerPrefsX.GetIntArray("CardsLevel");
		// A saved array is read by deck position, so it needs at least 20 entries.
		if (cardsLevel.Length > 0) {
			for (int i = 0; i < deck.Count; i ++) {
				deck[i].setLevel(cardsLevel[i]);
				enableCards.Add(deck[i]);
			}
		} else {
			for (int i = 0; i < deck.Count; i ++) {
				deck[i].setLevel(0);
				enableCards.Add(deck[i]);
			}
		}
	}

	//Fills the deck with empty cards
	private void init()
	{
		for (int i = 0; i < 20; i++) {
			var c = new Card(i, 0); //id and level
			deck.Add(c);
		}
	}
	
	public void printDeck()
	{
		foreach (var c in deck) {
			Debug.Log (c.name + ": " + c.e + " " + c.t + "\nlevel: " + c.l + "\n id:" + c.id + "\n  enable:" + c.enable);
		}
	}

	public void printEnableCards()
	{
		foreach (var c in enableCards) {
			Debug.Log (c.name + ": " + c.e + " " + c.t + "\nlevel: " + c.l + "\n id:" + c.id + "\n  enable:" + c.enable);
		}
	}
}

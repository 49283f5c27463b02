/*
 * Keeps each card's sublevel progress for five elements of four cards each, loaded from
 * PlayerPrefsX in Awake, with an empty saved array replaced by four zeros. Both improve methods
 * add points, and every ten points raise that card's level in the deck. Only ImproveCard saves the
 * card levels and that element's sublevels back.
 */
using UnityEngine;

public class CardsInformationStorage : MonoBehaviour {

	public Deck deck;
	// Four sublevels for each element; ten make the card go up a level.
	private int[][] subLevels = new int[5][];

	void Awake () {
		deck = new Deck(0);
		for (int e = 0; e < subLevels.Length; e++) {
			subLevels[e] = PlayerPrefsX.GetIntArray("CardsSubLevel" + (e + 1));
			if (subLevels[e].Length == 0) {
				subLevels[e] = new int[4];
			}
		}
	}

	public int[] GetSubLevels(int element) {
		// A copy, so a caller that changes it leaves the stored progress as it was.
		return (int[])subLevels[element].Clone();
	}

	public int ImproveCard(int element, int card, int n) {
		int subLevel = ImproveCardInTutorial(element, card, n);
		int[] levels = new int[deck.deck.Count];
		for (int i = 0; i < levels.Length; i++) {
			levels[i] = deck.deck[i].l;
		}
		PlayerPrefsX.SetIntArray("CardsLevel", levels);
		PlayerPrefsX.SetIntArray("CardsSubLevel" + (element + 1), subLevels[element]);
		return subLevel;
	}

	// The same improvement, kept only while the menu lives.
	public int ImproveCardInTutorial(int element, int card, int n) {
		subLevels[element][card] += n;
		while (subLevels[element][card] >= 10) {
			subLevels[element][card] -= 10;
			deck.deck[element * 4 + card].increaseLevel();
		}
		return subLevels[element][card];
	}
}

/*
 * Keeps two character ids and two level numbers alive across scene loads; the public fields can be
 * set directly or through the setters, and setCharacter2 leaves the first character unchanged.
 */
using UnityEngine;

public class levelInformation : MonoBehaviour {

	public int character1;
	public int character2;
	public int level1;
	public int level2;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void setCharacters(int player1, int player2) {
		character1 = player1;
		character2 = player2;
	}

	public void setCharacter2(int player2) {
		character2 = player2;
	}

	public void setLevels(int player1Level, int player2Level) {
		level1 = player1Level;
		level2 = player2Level;
	}
}

/*
 * Carries across scene loads which menu to show next and two character indices, since
 * DontDestroyOnLoad keeps its object alive; until set, the menu is SplashScreen and both indices
 * are -1.
 */
using UnityEngine;

public class LoadMenuInformationStorage : MonoBehaviour {

	private Menus nextMenu = Menus.SplashScreen;
	private int characterToUnlock = -1;
	private int characterInSelectMenu = -1;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public Menus GetNextMenu() { return nextMenu; }
	public void SetNextMenu(Menus menu) { nextMenu = menu; }
	public int GetCharacterToUnlock() { return characterToUnlock; }
	public void SetCharacterToUnlock(int character) { characterToUnlock = character; }
	public int GetCharacterInSelectMenu() { return characterInSelectMenu; }
	public void SetCharacterInSelectMenu(int index) { characterInSelectMenu = index; }
}

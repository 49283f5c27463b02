/*
 * Shows one god at a time, turns it about y when swiped, and eases it back to face forward
 * afterwards. Show hides the previous god, resets the new one's rotation and sets the name label.
 * init picks the last index the storage lists as available, or 0 if it lists none. rotateCharacter
 * needs init or UnlockCharacter to have run first, since current starts at -1. Tapping GUI_Back
 * reactivates the main menu, calls its init and hides this menu's parent. The storage is found by
 * object name once and then cached.
 */
using UnityEngine;

public class characterShopScript : MonoBehaviour {

	public GUILayer guilayer;
	public GameObject mainMenuGameObject;
	// The god of each index, shown one at a time.
	public GameObject[] characters = new GameObject[13];
	public string[] godNames = new string[13];
	public GUIText characterName;
	// Degrees a second at which a god turned by a swipe comes back to face the player.
	public float returnSpeed = 180f;

	private int current = -1;
	private bool returning;
	private float yaw;
	private gameSystemInformationStorage gameStorage;

	void Update () {
		if (returning && current >= 0) {
			float turn = returnSpeed * Time.deltaTime;
			// With returnSpeed 180 and a 0.02 s frame, turn is 3.6, so a yaw of 10 becomes 6.4,
			// while a yaw of 2 snaps to 0, which ends the return.
			yaw = Mathf.Abs(yaw) <= turn ? 0 : yaw - Mathf.Sign(yaw) * turn;
			returning = yaw != 0;
			characters[current].transform.localRotation = Quaternion.Euler(new Vector3(0, yaw, 0));
		}

		if (Input.GetMouseButtonDown(0) && guilayer.HitTest(Input.mousePosition) != null) {
			if (guilayer.HitTest(Input.mousePosition).name == "GUI_Back") {
				mainMenuGameObject.SetActive(true);
				GameObject.Find("menu_spawn").GetComponent<Menu3>().init();
				transform.parent.gameObject.SetActive(false);
				MyAudioController.instance.PlaySound(Sounds.MI_BackButton);
			}
		}
	}

	// Shows the god unlocked last.
	public void init() {
		int[] available = GetStorage().GetCharacterAvailableIndex();
		Show(available.Length > 0 ? available[available.Length - 1] : 0);
	}

	public void UnlockCharacter(int index) {
		GetStorage().UnlockCharacter(index);
		Show(index);
	}

	public void rotateCharacter(float degrees) {
		returning = false;
		yaw += degrees;
		characters[current].transform.localRotation = Quaternion.Euler(new Vector3(0, yaw, 0));
	}

	public void rotateCharacterEnd() {
		returning = true;
	}

	public void stopRotateCharacter() {
		returning = false;
	}

	private void Show(int index) {
		if (current >= 0) {
			characters[current].SetActive(false);
		}
		current = index;
		yaw = 0;
		characters[current].transform.localRotation = Quaternion.identity;
		characters[current].SetActive(true);
		characterName.text = godNames[current];
	}

	private gameSystemInformationStorage GetStorage() {
		if (gameStorage == null) {
			gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
		}
		return gameStorage;
	}
}

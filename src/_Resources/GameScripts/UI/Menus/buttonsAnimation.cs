/*
 * Hides its own GameObject, and with it all children, when closing() is called.
 */
using UnityEngine;

public class buttonsAnimation : MonoBehaviour {

	public void closing() {
		gameObject.SetActive(false);
	}
}

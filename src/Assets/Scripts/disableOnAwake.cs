/*
 * Deactivates its own GameObject as soon as the object awakes.
 */
using UnityEngine;

public class disableOnAwake : MonoBehaviour {

	void Awake () {
		gameObject.SetActive(false);
	}

}

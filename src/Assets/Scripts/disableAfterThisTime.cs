using UnityEngine;

public class disableAfterThisTime : MonoBehaviour {

	public float time;
	private float countDown;

	// Use this for initialization
	void Start () {	
		countDown = time;
	}
	
	// Update is called once per frame
	void Update () {
		// With time at zero or below, the object turns off on its first frame.
		countDown -= Time.deltaTime;
		if(countDown <= 0){
			gameObject.SetActive(false);
			// Refilled here and again in OnEnable, so each enable gets the full time.
			countDown = time;
		}
	}

	void OnEnable() {
		countDown = time;
	}

	/// <summary>
	/// Only lasts until the next enable, which resets it to time.
	/// </summary>
	public void SetCountDownValue(float countD){
		countDown = countD;
	}

}

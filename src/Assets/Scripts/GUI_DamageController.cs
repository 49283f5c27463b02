using UnityEngine;

public class GUI_DamageController : MonoBehaviour {
	// GUI
	public GUIText guiValue;
	public GameObject guiCritical;
	public GameObject guiDamage;
	
	// Count Down
	private float countDown;
	private float countDown2;
	private float val;
	
	// Damage
	private bool critical;
	private float counter;
	
	// Public
	public float countDownTime = 2f;
	public float stayVisible = 3;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame

	void Update () {
		// Both timers run together. A random number rolls for countDownTime seconds, then the real
		// value shows until stayVisible ends. With 2 and 3, it stays about 1 second.
		if (countDown > 0 && countDown2 > 0) {
			countDown -= Time.deltaTime;
			
			// The integer Random.Range excludes 20, so each frame adds 3 to 19.
			counter += Random.Range(3,20);
			guiValue.text = "" + counter;
			
			if (countDown <= 0) {
				// Enable critical text if applicable
				if (critical) {
					guiDamage.SetActive (false);
					guiCritical.SetActive (true);
				}
				guiValue.text = "" + val;
			}
		}
		else if (countDown2 > 0) {
			countDown2 -= Time.deltaTime;
			
			// Disable all child items after stayVisible seconds
			if (countDown2 <= 0) {
				DisabeChilds();
			}
		}
	}
	
	// Public Functions
	public void SetDamage (float damage, bool isCritical) {
		
		
		print(" IS CRITICALLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLL  " + isCritical);
		EnableChilds();
		guiValue.text = "0";
		counter = 0f;
		
		// EnableChilds turns critical on, so it is hidden again until the roll ends.
		guiCritical.SetActive (false);
		
		critical = isCritical;
		val = damage;
		countDown = countDownTime;
		countDown2 = stayVisible;
	}
	
	// Private Functions
	private void DisabeChilds(){
		guiValue.gameObject.SetActive(false);
		guiCritical.SetActive(false);
		guiDamage.SetActive(false);
	}
	
	private void EnableChilds(){
		guiValue.gameObject.SetActive(true);
		guiCritical.SetActive(true);
		guiDamage.SetActive(true);
	}
}

using UnityEngine;

public class WheelLocked : MonoBehaviour {
	public GameObject[] locks;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetEnable(int unlockedCount)
	{
		int counter;
		// Hides the first unlockedCount locks and shows the rest. A count above locks.Length
		// throws.
		for(counter = 0; counter < unlockedCount; counter ++)
		{
			locks[counter].SetActive(false);
		}
		for(; counter < locks.Length; counter++)
		{
			locks[counter].SetActive(true);
		}
	}
}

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
	public void SetEnable(int i)
	{
		int counter;
		for(counter = 0; counter < i; counter ++)
		{
			locks[counter].SetActive(false);
		}
		for(; counter < locks.Length; counter++)
		{
			locks[counter].SetActive(true);
		}
	}
}

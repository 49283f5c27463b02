/*
 * Makes this GUITexture blink between two textures for seconds, then leaves the second one
 * showing. increaseFromTexture1ToTexture2 starts it, and Update swaps textures every frecuency
 * seconds while countDownTotal is positive. The value -30 means idle.
 */
using UnityEngine;

public class IncreaseSublevelScript : MonoBehaviour 
{
	public float seconds;

	public float frecuency;

	private float countDown;

	private Texture t1;
	private Texture t2;

	private bool switcher;

	private float countDownTotal = -30.0f;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(countDownTotal > 0)
		{
			countDown -= Time.deltaTime;
			countDownTotal -= Time.deltaTime;
			if(countDown <= 0.0f)
			{
				if(switcher)
				{
					guiTexture.texture = t1;
					switcher = false;
				}else
				{
					guiTexture.texture = t2;
					switcher = true;
				}
				countDown = frecuency;
			}

		}else if(countDownTotal != -30.0f)
		{
			// Runs once when the timer expires: it ends on t2 and goes back to the idle value.
			guiTexture.texture = t2;
			countDownTotal = -30.0f;
		}
	}

	public void increaseFromTexture1ToTexture2(Texture texture1, Texture texture2)
	{
		print("go from " + texture1.name + " - TO " + texture2.name);
		t1 = texture1;
		t2 = texture2;
		switcher = true;
		guiTexture.texture = t2;
		countDownTotal = seconds;
		countDown = frecuency;
	}

	void OnDisable()
	{
		// Disabling mid-blink jumps straight to t2 instead of leaving t1 showing.
		if(countDownTotal > 0)
		{
			guiTexture.texture = t2;
			countDownTotal = -30.0f;
		}
	}
}

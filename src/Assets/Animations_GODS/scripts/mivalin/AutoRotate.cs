/*
 * Spins this card, flicking through random textures, then settles on a random element and card and
 * passes that pair to MenuCards1. Awake runs before OnEnable and stores the configured duration
 * and starting rotation. OnEnable restores both timers and the particles each time the object is
 * shown. Update then runs two timers: countDown for texture swaps and countDownTotal for the whole
 * shuffle. FinishShuffle ends the spin early by zeroing countDownTotal, so the next Update
 * finalizes.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour 
{
	public MenuCards1 cardsMenuController;

	public Vector3 speed = new Vector3(0.0f, 0.0f, 1000.0f);

	public Texture2D[] textures;
	private float countDown;
	public float cardChangeFrecuency = 0.5f;
	public float countDownTotal = 3.0f;

	/// <summary>
	/// Keeps the configured duration, because Update counts countDownTotal down to zero and
	/// OnEnable must restore it.
	/// </summary>
	private float totalCoundDown = 3.0f;
	private Quaternion initialRotation;

	private bool finished = false;

	private int elementResult;

	private int cardResult;

	private int cardResultLevel;

	public GameObject particles1;

	public GameObject particles2;
	// Use this for initialization
	void Awake () 
	{
		totalCoundDown = countDownTotal;
		initialRotation = transform.rotation;
		countDown = cardChangeFrecuency;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// finished latches so the reveal runs once per enable, not on every later frame.
		if(countDownTotal <= 0.0f && !finished)
		{
			finished = true;

			MyAudioController.instance.StopCardSpinLoop();

			transform.rotation = initialRotation;
			renderer.material.SetTexture("_MainTex", textures[cardResult]);
			do{
				elementResult = Random.Range(0, 5);
			}while(elementResult == 5);

			do{
				cardResult = Random.Range(0, 4);
			}while(cardResult == 4);

			// Random.Range with int bounds excludes the upper bound, so the element is 0–4 and the
			// card 0–3. Element 2 with card 3 gives index 11, so textures needs at least 20
			// entries.
			renderer.material.SetTexture("_MainTex", textures[elementResult*4 + cardResult]);

			
			particles1.SetActive(false);
			particles2.SetActive(true);

			cardsMenuController.SetElementSelected(elementResult, cardResult);

		}else if(!finished)
		{
			transform.Rotate(speed*Time.deltaTime);
			countDown -= Time.deltaTime;
			countDownTotal -= Time.deltaTime;
			if(countDown <= 0.0f)
			{
				countDown = cardChangeFrecuency;
				// Every cardChangeFrecuency seconds it shows any texture in the array, not only
				// the final candidates.
				renderer.material.SetTexture("_MainTex", textures[Random.Range(0, textures.Length)]);
			}
		}
	}

	void OnEnable()
	{
		finished = false;
		particles1.SetActive(true);
		particles2.SetActive(false);
		countDown = cardChangeFrecuency;
		countDownTotal = totalCoundDown;
	}

	public void FinishShuffle()
	{
		countDownTotal = 0.0f;
		// The parent must carry a disableAfterThisTime component.
		transform.parent.GetComponent<disableAfterThisTime>().SetCountDownValue(1.5f);//so it has enough time to animate the card 
	}
}

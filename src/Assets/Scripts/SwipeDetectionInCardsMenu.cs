/*
 * Scrolls the card row built by CreateCards sideways when the first touch swipes. A touch is
 * recorded at Began and judged at Ended. It counts as a swipe if it took less than maxSwipeTime
 * seconds and travelled more than minSwipeDist pixels. A mostly horizontal swipe shifts the row by
 * a quarter of its width, kept between initialPosition and one full width left of it. Vertical
 * swipes call empty handlers, and the optional guiText shows debug text.
 */
using UnityEngine;

public class SwipeDetectionInCardsMenu : MonoBehaviour {
	
	public float minSwipeDist = 300.0f;
	public float maxSwipeTime = 100000.0f;


	public float comfortZoneVerticalSwipe = 50.0f;
	public float comfortZoneHorizontalSwipe = 50.0f;


	public GUIText guiText;
	
	public float minSwipeDistance = 14.0f;

	private float startTime;
	
	private Vector2 startPos;
	
	private bool couldBeSwipen;
	
	private DeviceOrientation currentOrientation;

	private Vector2 lastRayCast;

	private RaycastHit hit;

	private CreateCards createCardsScript;

	private Vector3 initialPosition;

	private float cardsPositionLongitudeX;
	
	// Use this for initialization
	void Start() {
		currentOrientation = Input.deviceOrientation; //updates the device orientation
		createCardsScript = gameObject.GetComponent<CreateCards>();
		initialPosition = transform.position;
		// Relies on CreateCards having already filled cardList on this object. The full width is
		// the per-card step times 20: a 100-pixel card gives 0.15 per card, 3.0 in total, and 0.75
		// per swipe.
		cardsPositionLongitudeX = createCardsScript.cardList[0].guiTexture.pixelInset.width/1000.0f*1.5f * 20.0f;
		
	}
	// Update is called once per frame
	void Update() {

		if (Input.touchCount>0) {
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began) {
				if(guiText!=null)
				{
					guiText.text = "touchCount Began: "+Input.touchCount;
				}
				couldBeSwipen = true;
				startPos = touch.position;
				startTime = Time.time;
			} else if (touch.phase == TouchPhase.Moved) {
				float diffT = Time.time - startTime;
				float diffPosition = (touch.position - startPos).magnitude;
			} else if (touch.phase == TouchPhase.Stationary) {
				
			} else if (touch.phase == TouchPhase.Ended) {
				float diffT = Time.time - startTime;
				float diffPosition = (touch.position - startPos).magnitude;
				
				if (couldBeSwipen && diffT < maxSwipeTime && diffPosition > minSwipeDist)
				{
					float swipeDirection = Mathf.Sign(touch.position.y - startPos.y);
					float swipeDirectionX = Mathf.Sign(touch.position.x - startPos.x);
					// When the vertical and horizontal distances are equal, the swipe counts as
					// horizontal.
					if(Mathf.Abs(touch.position.y - startPos.y) <= Mathf.Abs(touch.position.x - startPos.x))
					{
						if(swipeDirectionX > 0)
						{
							if(guiText!=null){
								guiText.text= "It's swipe to Right. touch.position.y - startPos.y= "+ (touch.position.y - startPos.y) + " touch.position.x - startPos.x=" + (touch.position.x - startPos.x) + "  swipeDirection= " + swipeDirection;
							}
							swipeRight();
						}
						else
						{
							if(guiText!=null){
								guiText.text= "It's swipe to Left. touch.position.y - startPos.y= "+ (touch.position.y - startPos.y) + " touch.position.x - startPos.x=" + (touch.position.x - startPos.x) + "  swipeDirection= " + swipeDirection;
							}
						  	swipeLeft();
						}
					}
					else if(swipeDirection > 0)
					{
						// A positive y difference means the finger moved up the screen; it still
						// routes to swipeBottom.
						if(guiText!=null){
							guiText.text= "It's swipe to the Bottom";
						}
						swipeBottom();
						
					}
					else
					{
						if(guiText!=null){
							guiText.text= "It's swipe to the Top";
						}
						swipeTop();
					}


				}
			}
		}
	}

	void swipeRight()
	{
		// Moves right only while left of the start, so the row never passes initialPosition.
		if(transform.position.x < initialPosition.x)
		{
			transform.position = new Vector3(transform.position.x + cardsPositionLongitudeX/4.0f, transform.position.y, transform.position.z);
		}
	}

	void swipeLeft()
	{
		// From the start, four left swipes reach initialPosition minus the full width, where
		// further left swipes stop.
		if(transform.position.x > initialPosition.x - (cardsPositionLongitudeX))
		{
			transform.position = new Vector3(transform.position.x - cardsPositionLongitudeX/4.0f, transform.position.y, transform.position.z);
		}
	}

	void swipeTop()
	{
	}
	
	void swipeBottom()
	{
	}
}

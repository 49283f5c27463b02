/*
 * Rotates a shop character by dragging the first touch sideways, through the characterShopScript
 * on the same GameObject. A new touch stops the current rotation, each Moved frame rotates by the
 * distance moved since the previous frame, and a long horizontal swipe ending the touch calls
 * rotateCharacterEnd. When guiText is assigned it shows the phase and swipe direction.
 */
using UnityEngine;

public class SwipeDetectionInCharacterShop : MonoBehaviour
{
	
	public float minSwipeDist = 300f;
	//300f = 3c
	public float maxSwipeTime = 100000f;
	public float comfortZoneVerticalSwipe = 50f;
	//comfort zone in which the finger can move when doing the swipe (vertically)
	public float comfortZoneHorizontalSwipe = 50f;
	//comfort zone in which the finger can move when doing the swipe (horizontally)
	
	//adding this section for another side raycast test
	public float minSwipeDistance = 14f;
	
	
	public GUIText guiText;
	
	private float startTime;
	private Vector2 startPos;
	
	private bool couldBeSwipen;
	
	DeviceOrientation currentOrientation;
	
	Vector2 lastRayCast;
	
	RaycastHit hit;
	
	characterShopScript menuScript;
	/// <summary>
	/// Touch from the previous Began or Moved frame; Moved measures the per-frame drag from it and
	/// then replaces it.
	/// </summary>
	Touch lastTouch;
	
	float swipeDistFromLast;
	
	/// <summary>
	/// Scales drag distance in pixels, together with Time.deltaTime, into the amount passed to
	/// rotateCharacter.
	/// </summary>
	public float characterRotationSpeed = 2f;
	
	void Start()
	{
		currentOrientation = Input.deviceOrientation;
		menuScript = GetComponent<characterShopScript>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches [0];
			
			switch (touch.phase)
			{
			case TouchPhase.Began : 
				
				if (guiText != null)
				{				
					guiText.text = "touchCount Began: " + Input.touchCount;
				}
				
				couldBeSwipen = true;
				startPos = touch.position;
				startTime = Time.time;
				lastTouch = touch;
				
				// Any rotation still running is stopped as soon as a finger lands.
				menuScript.stopRotateCharacter();
				
				break;
				
			case TouchPhase.Moved : 
				
				float deltaTime = Time.time - startTime;
				float currentSwipeDistance = (touch.position - startPos).magnitude;
				
				
				
				swipeDistFromLast = (touch.position - lastTouch.position).magnitude;
				float moveDirectionHorizont = Mathf.Sign(touch.position.x - lastTouch.position.x);
				lastTouch = touch;
			
				// Dragging right gives a negative amount and left a positive one. Example: 20
				// pixels right with speed 2 and a deltaTime of 0.016 passes -0.64.
				if (moveDirectionHorizont > 0f)
				{
					menuScript.rotateCharacter(swipeDistFromLast * -1 * characterRotationSpeed * Time.deltaTime);
				}
				else
				{
					menuScript.rotateCharacter(swipeDistFromLast * characterRotationSpeed * Time.deltaTime);
				}
				
				break;
				
			case TouchPhase.Stationary :
				break;
			case TouchPhase.Ended :

				float swipeTime = Time.time - startTime;
				float swipeDist = (touch.position - startPos).magnitude;
				
				// Same swipe test as the battle input: over minSwipeDist from the start, with the
				// larger axis choosing the direction and ties counted as horizontal.
				if (couldBeSwipen
				    && swipeTime < maxSwipeTime
				    && swipeDist > minSwipeDist)
				{
					
					float swipeDirectionVertical = Mathf.Sign(touch.position.y - startPos.y);
					float swipeDirectionHorizont = Mathf.Sign(touch.position.x - startPos.x);
					
					// Horizontal Swipes (Only)
					if (Mathf.Abs(touch.position.y - startPos.y) <= Mathf.Abs(touch.position.x - startPos.x))
					{
						if (swipeDirectionHorizont > 0f)
						{
							if (guiText != null)
							{
								guiText.text = "It's swipe to Right."
									+ "" + " touch.position.y - startPos.y= " + (touch.position.y - startPos.y)
									+ " touch.position.x - startPos.x=" + (touch.position.x - startPos.x)
									+ "  swipeDirection= " + swipeDirectionVertical;
							}
							swipeRight();
						}
						else
						{
							if (guiText != null)
							{
								guiText.text = "It's swipe to Left."
									+ "" + " touch.position.y - startPos.y= " + (touch.position.y - startPos.y)
									+ " touch.position.x - startPos.x=" + (touch.position.x - startPos.x)
									+ "  swipeDirection= " + swipeDirectionVertical;
							}
							swipeLeft();
						}
					}
					else
					{	// Vertical Swipes
						
						if(swipeDirectionVertical > 0f)
						{
							if (guiText != null)
							{
								guiText.text = "It's swipe to the Bottom";
							}
							swipeBottom();
						}
						else
						{
							if (guiText != null)
							{
								guiText.text = "It's swipe to the Top";
							}
							swipeTop();
						}
					}
				}
				
				
				
				break;
			}
		}
	}
	//COMMUNICATION SWIPE SECTION
	void swipeRight()
	{
		// Both horizontal directions end the rotation the same way; the direction only changes the
		// debug text.
		menuScript.rotateCharacterEnd();
	}
	
	void swipeLeft()
	{
		menuScript.rotateCharacterEnd();
	}
	
	void swipeTop()
	{
		
	}
	
	void swipeBottom()
	{
		
	}
}

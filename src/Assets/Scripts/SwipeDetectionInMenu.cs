/*
 * Spins a wheel of characters around its Y axis while the first touch is dragged vertically, then
 * eases it toward a resting angle after release. Start records the wheel's original rotation,
 * which centering measures against. Update runs any centering step before handling touch, a new
 * touch cancels centering, and the touch's end sets the centering direction from the last
 * movement. Sounds play on touch down and up, and guiText, when assigned, shows the detected
 * swipe.
 */
using UnityEngine;

public class SwipeDetectionInMenu : MonoBehaviour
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
	
	SelectCharacterMenuController menuScript;
	
	/// <summary>
	/// Seconds a touch must be held before Moved frames start turning the wheel.
	/// </summary>
	public float touchSensivility = 0.1f;
	
	float lastSwipeTime;
	Vector2 lastSwipePos;
	
	public GameObject wheelCharacters;
	
	/// <summary>
	/// Degrees turned per second for each pixel of vertical drag since the previous sample.
	/// </summary>
	public float wheelSpeed = 100f;
	bool wheelRotating = false;
	
	bool centerTheWheel = false;
	/// <summary>
	/// Centering speed in degrees per second; only its magnitude is kept, the sign being set on
	/// touch end to pick the direction.
	/// </summary>
	public float centreTheWheelSpeed = 30f;
	
	bool keepRotatingWheel = false;
	
	// Store
	Quaternion wheelCharactersOriginalRotation;

	
	void Start()
	{
		// Stored once so centering is measured against the rotation the wheel had at start.
		wheelCharactersOriginalRotation = wheelCharacters.transform.rotation;
		currentOrientation = Input.deviceOrientation;
		menuScript = GetComponent<SelectCharacterMenuController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Center the wheel after the swipe
		if (centerTheWheel)
		{
			
			float angle = Mathf.Abs(Quaternion.Angle(wheelCharacters.transform.rotation, wheelCharactersOriginalRotation));
			
			// The wheel stops once the angle from its original rotation is within 0.5 degrees past
			// a multiple of 27.7. Example: at 30 degrees the remainder 2.3 is over 2, so it turns
			// at the full centering speed; at 29 the remainder 1.3 sets the rate, slowing the turn
			// as it closes in.
			if ((angle % 27.7f) < 0.5f)
			{
				centerTheWheel = false;
			}
			else
			{
				if ((angle % 27.7f) > 2f)
				{
					wheelCharacters.transform.Rotate(0f, 1f * centreTheWheelSpeed * Time.deltaTime, 0f);
				}
				else
				{
					if (centreTheWheelSpeed > 0f)
					{
						wheelCharacters.transform.Rotate(0f, 1f * (angle % 27.7f) * Time.deltaTime, 0f);
					}
					else
					{
						wheelCharacters.transform.Rotate(0f, -1f * (angle % 27.7f) * Time.deltaTime, 0f);
					}
				}
			}
		}
		
		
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
				lastSwipeTime = startTime;
				lastSwipePos = startPos;
				
				// A new touch cancels centering so the finger takes over the wheel.
				if (centerTheWheel)
				{
					centerTheWheel = false;
				}
				
				
				MyAudioController.instance.PlaySound(Sounds.M_Character_Select_Down);
				
				break;
				
			case TouchPhase.Moved : 
				
				
				float deltaTime = Time.time - lastSwipeTime;
				
				if (Time.time - startTime > touchSensivility )
				{

					float currentSwipeDistance = (touch.position - lastSwipePos).magnitude;
					
					// Horizontal Swipes (Only)
					if (Mathf.Abs(touch.position.y - lastSwipePos.y) <= Mathf.Abs(touch.position.x - lastSwipePos.x))
					{
						
					}
					else
					{	// Vertical Swipes
						
						
						// Only drags with more vertical than horizontal movement turn the wheel,
						// and upward movement gives a negative turn. Example: wheelSpeed 100, a
						// 5-pixel step and a deltaTime of 0.02 turn 10 degrees.
						float swipeDirectionVertical = Mathf.Sign(touch.position.y - lastSwipePos.y);

						if(swipeDirectionVertical > 0f)
						{
							if (guiText != null)
							{
								guiText.text = "It's swipe to the Bottom";
							}
							wheelCharacters.transform.Rotate(0f, wheelSpeed * -1f * Time.deltaTime * currentSwipeDistance , 0f);
						}
						else
						{
							if (guiText != null)
							{
								guiText.text = "It's swipe to the Top";
							}
							wheelCharacters.transform.Rotate(0f, wheelSpeed * Time.deltaTime * currentSwipeDistance, 0f);
						}
					}
					
					
					
				}
				lastSwipeTime = deltaTime;
				// The position is updated on every Moved frame, even before touchSensivility has
				// passed, so the first turn only counts movement since the previous frame.
				lastSwipePos = touch.position;
				
				break;
				
			case TouchPhase.Stationary :
				break;
			case TouchPhase.Ended :

				float swipeTime = Time.time - startTime;
				float swipeDist = (touch.position - startPos).magnitude;
				
				// The release is classified like the other swipe scripts; here it only changes the
				// debug text when guiText is set.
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
				
				
				// To get the character back to place
				MyAudioController.instance.PlaySound(Sounds.M_Character_Select_Up);
				
				centerTheWheel = true;
				float angle = Mathf.Abs(Quaternion.Angle(wheelCharacters.transform.rotation, wheelCharactersOriginalRotation));
				
				
				// The sign of the final movement sets the centering direction: a last move upward
				// makes centreTheWheelSpeed negative, otherwise it is positive.
				if (touch.position.y - lastSwipePos.y > 0f)
				{
					centreTheWheelSpeed = Mathf.Abs(centreTheWheelSpeed) * -1f;
				}
				else
				{
					centreTheWheelSpeed = Mathf.Abs(centreTheWheelSpeed);
				}

				
				break;
			}
		}
	}
	
	void swipeRight()
	{
	}
	
	void swipeLeft()
	{
	}
	
	void swipeTop()
	{
	}
	
	void swipeBottom()
	{
	}
}

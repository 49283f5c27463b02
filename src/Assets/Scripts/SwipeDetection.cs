/*
 * Turns touch and mouse input into battle actions for whichever minigame the BattleMode on the
 * same GameObject is in. In the strike state the first touch is tracked from Began to Ended:
 * upward drags during Moved destroy touched balls, and a finished long swipe moves the character
 * left or right. In the defend state the held mouse button traces a path over the scene, and balls
 * hit directly or crossed between sampled points are destroyed. A ball tagged ball adds one to the
 * defend counter, while ball2 takes five off.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeDetection : MonoBehaviour
{
	
	/// <summary>
	/// Minimum start-to-end distance, in screen pixels, for a finished touch to count as a swipe in
	/// the Ended phase.
	/// </summary>
	public float minSwipeDist = 300f;
	//300f = 3c
	public float maxSwipeTime = 100000f;
	/// <summary>
	/// Maximum horizontal drift from the start a Moved touch may have, while minSwipeDistance is
	/// the distance it must exceed, for the ball raycast to run.
	/// </summary>
	public float comfortZoneVerticalSwipe = 50f;
	//comfort zone in which the finger can move when doing the swipe (vertically)
	public float comfortZoneHorizontalSwipe = 50f;
	//comfort zone in which the finger can move when doing the swipe (horizontally)
	
	//adding this section for another side raycast test
	public float minSwipeDistance = 14f;
	
	
	/// <summary>
	/// Camera through which touch and mouse positions are cast into the scene in both minigames.
	/// </summary>
	public Camera defendMinigameCam;
	
	private float startTime;
	private Vector2 startPos;
	
	private bool couldBeSwipen;
	
	DeviceOrientation currentOrientation;
	
	/// <summary>
	/// Points on the defend path since the last press or destroyed ball, flattened to a height of 2
	/// so consecutive points can be raycast between.
	/// </summary>
	List<Vector3> rayPointsList = new List<Vector3>();
	
	BattleMode bm;
	
	public GameObject explosion;
	
	Vector2 lastRayCast;
	
	RaycastHit hit;
	
	void Start()
	{
		currentOrientation = Input.deviceOrientation;
		// BattleMode is expected on this same GameObject; Update retries the lookup each frame and
		// does nothing until it is found.
		bm = gameObject.GetComponent<BattleMode>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(bm == null)
		{
			bm = gameObject.GetComponent<BattleMode>();
			
			if(bm == null)
				return;
		}
		
		// Lightning Minigame
		if (bm.state == stateMachine.strike)
		{
			// Only the first touch is read, so extra fingers are ignored.
			if (Input.touchCount > 0)
			{
				
				Touch touch = Input.touches [0];
				
				switch (touch.phase)
				{

				case TouchPhase.Began :
					
					// A new touch resets the start position and time that Moved and Ended measure
					// from.
					couldBeSwipen = true;
					startPos = touch.position;
					startTime = Time.time;
					break;
					
				case TouchPhase.Moved :
					float deltaTime = Time.time - startTime;
					float currentSwipeDistance = (touch.position - startPos).magnitude;
					Ray raypoint = defendMinigameCam.ScreenPointToRay(touch.position);
					
					// Vertical Swipe
					if (Mathf.Abs(touch.position.x - startPos.x) < comfortZoneVerticalSwipe
					    && deltaTime < maxSwipeTime
					    && currentSwipeDistance > minSwipeDistance)
					{
						
						// Example: from a start at (200,100), a touch now at (220,160) has drift
						// 20 under 50 and distance about 63 over 14, and its y change is positive,
						// so a ray is cast through the touch point.
						float vertSwipeDirection = Mathf.Sign(touch.position.y - startPos.y);
						
						if (vertSwipeDirection > 0f && Physics.Raycast(raypoint, out hit))
						{
							// Hitting a ball spawns the explosion at its position, hides it and
							// adds one to the defend counter; a ball2 does the same with another
							// sound and takes five off.
							if (hit.transform.gameObject.tag == "ball")
							{
								MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Destroyed);

								Instantiate(explosion, hit.transform.position, hit.transform.rotation);
								hit.transform.gameObject.SetActive(false);
								bm.IncreaseDefendCounter(1);
							}
							else if (hit.transform.gameObject.tag == "ball2")
							{
								MyAudioController.instance.PlaySound(Sounds.MI_Not_Allowed_Action);

								Instantiate(explosion, hit.transform.position, hit.transform.rotation);
								hit.transform.gameObject.SetActive(false);
								bm.DecreaseDefendCounter(5);
							}
						}
					}
					
					// Diagonal Swipe to the Right
					if (Mathf.Abs(touch.position.x - startPos.x) < comfortZoneVerticalSwipe
					    && deltaTime < maxSwipeTime
					    && currentSwipeDistance > minSwipeDistance)
					{
						
						float vertSwipeDirection = Mathf.Sign(touch.position.y - startPos.y);
						
						if (vertSwipeDirection > 0f && !Physics.Raycast(raypoint, out hit))
						{
						}
					}
					
					// Diagonal Swipe to the Left
					if (Mathf.Abs(touch.position.x - startPos.x) < comfortZoneVerticalSwipe
					    && deltaTime < maxSwipeTime
					    && currentSwipeDistance > minSwipeDistance)
					{
						
						float vertSwipeDirection = Mathf.Sign(touch.position.y - startPos.y);
						
						if (vertSwipeDirection < 0f && !Physics.Raycast(raypoint, out hit))
						{
						}
					}
					
					break;
					
				case TouchPhase.Stationary :
					break;
					
				case TouchPhase.Ended :
					float swipeTime = Time.time - startTime;
					float swipeDist = (touch.position - startPos).magnitude;
					// A finished touch counts as a swipe only if its straight-line distance from
					// the start exceeds minSwipeDist; with the default maxSwipeTime of 100000
					// seconds the time test almost never fails.
					if (couldBeSwipen
					    && swipeTime < maxSwipeTime
					    && swipeDist > minSwipeDist)
					{
						
						float swipeDirectionVertical = Mathf.Sign(touch.position.y - startPos.y);
						float swipeDirectionHorizont = Mathf.Sign(touch.position.x - startPos.x);
						
						if (bm.state != stateMachine.magic && bm.state != stateMachine.none)
						{
							// Horizontal Swipes (Only)
							
							if (Mathf.Abs(touch.position.y - startPos.y) <= Mathf.Abs(touch.position.x - startPos.x))
							{
								// The larger axis decides the direction, ties going horizontal.
								// Example: start (100,100), end (450,150) gives dx 350 over dy 50
								// and a distance of about 354, so it is a right swipe.
								if (swipeDirectionHorizont > 0f)
								{
									swipeRight();
								}
								else
								{
									swipeLeft();
								}
							}
							else
							{	// Vertical Swipes
								
								// On a vertical swipe a positive y change, which is upward in
								// Unity screen coordinates, calls swipeBottom.
								if(swipeDirectionVertical > 0f)
								{
									swipeBottom();
								}
								else
								{
									swipeTop();
								}
							}
						}
					}
					break;
				}
			}
		}
		
		// Defend Minigame
		else if (bm.state == stateMachine.defend)
		{
			
			//only works in non-multi touch functions
			
			if (Input.GetMouseButtonDown(0))
				rayPointsList.Clear();
			// The path list is cleared on the frame the button goes down, so each press starts a
			// new path.
			if (Input.GetMouseButton(0))
			{
				Ray raypoint = defendMinigameCam.ScreenPointToRay(Input.mousePosition);
				
				RaycastHit hit;
				if (Physics.Raycast(raypoint, out hit))
				{
					Transform explosionTransform = hit.transform;
					if (hit.transform.gameObject.tag == "ball")
					{
						MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Destroyed);
						Instantiate(explosion, explosionTransform.position, explosionTransform.rotation);
						hit.transform.gameObject.SetActive(false);
						// A direct hit clears the path, so tracing restarts from the next sampled
						// point.
						rayPointsList.Clear();
						bm.IncreaseDefendCounter(1);
					}
					else if (hit.transform.gameObject.tag == "ball2")
					{
						MyAudioController.instance.PlaySound(Sounds.MI_Not_Allowed_Action);

						Instantiate(explosion, explosionTransform.position, explosionTransform.rotation);
						hit.transform.gameObject.SetActive(false);
						rayPointsList.Clear();
						bm.DecreaseDefendCounter(5);						
					}
					else
					{
						// Any other surface under the pointer becomes a path point, so balls
						// skipped over between frames can still be caught by a ray between two
						// points.
						rayPointsList.Add(new Vector3(hit.point.x, 2f, hit.point.z));
						
						float maxDistance = 100f;
						
						if (rayPointsList.Count > 1)
						{
							// Every consecutive pair in the path is re-tested each frame; pairs
							// 100 or more apart are skipped and each ray reaches at most 100
							// units, so only a ball along a segment is hit.
							for (var i = 0; i < rayPointsList.Count - 1; i++)
							{
								if (Vector3.Distance(rayPointsList [i], rayPointsList [i + 1]) < maxDistance)
								{
									if (Physics.Raycast(rayPointsList [i], rayPointsList [i + 1] - rayPointsList [i], out hit, maxDistance))
									{
										if (hit.transform.gameObject.tag == "ball")
										{
											MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Destroyed);
											Instantiate(explosion, hit.transform.position, hit.transform.rotation);
											hit.transform.gameObject.SetActive(false);
											rayPointsList.Clear();
											bm.IncreaseDefendCounter(1);
										}
										else if (hit.transform.gameObject.tag == "ball2")
										{
											MyAudioController.instance.PlaySound(Sounds.MI_Not_Allowed_Action);
											Instantiate(explosion, hit.transform.position, hit.transform.rotation);
											hit.transform.gameObject.SetActive(false);
											rayPointsList.Clear();
											bm.DecreaseDefendCounter(5);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	
	//COMMUNICATION SWIPE SECTION
	void swipeRight()
	{
		// Each handler rechecks the strike state before asking BattleMode to move the character.
		if(bm.state == stateMachine.strike)
		{
			bm.MoveCharacterLightning_Right();
		}
	}
	
	void swipeLeft()
	{
		if(bm.state == stateMachine.strike)
		{
			bm.MoveCharacterLightning_Left();
		}
	}
	
	void swipeTop()
	{
	}
	
	void swipeBottom()
	{
	}
}

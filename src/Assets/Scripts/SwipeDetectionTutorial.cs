/*
 * Reads player input for the tutorial battle according to BattleModeTutorial's state. In the
 * strike state it tracks the first touch. While the touch moves, a short upward stroke that lands
 * on a ball scores it. When the touch ends, a long stroke is sorted into left, right, up or down,
 * and left or right moves the lightning character. In the defend state it follows the held mouse
 * button: it scores balls it points at directly and casts rays between the points it has traced,
 * so fast strokes still hit balls between frames. Tag ball adds 1 to the defend counter and tag
 * ball2 takes away 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeDetectionTutorial : MonoBehaviour {
	
	public Camera defendMinigameCam;
	
	public GUIText guiText; // Debug outputy
    
    /// <summary>
    /// This is the threshold for a finished swipe. The ball check while the touch moves uses the
    /// smaller minSwipeDistance instead.
    /// </summary>
    public float minSwipeDist = 300.0f; // Minimum distance for a swipe to be registered
    public float maxSwipeTime = 100000f; // Maximum time for a swipe to be registered
    
   	public float comfortZoneVerticalSwipe = 50;  // Allow vertical swipes only within 50*2 points.
   	public float comfortZoneHorizontalSwipe = 50;  // Allow horizontal swipes only within 50*2 points.
    
    private float startTime; // Time of swipe start
    private Vector2 startPos; // Position of finger/mouse on swipe start
    private bool couldBeSwipen; // Is the swipe valid?
    private DeviceOrientation currentOrientation; // Device orientation last frame
    private BattleModeTutorial bm;
    public GameObject explosion;
    private List<Vector3> rayPointsList = new List<Vector3>();
    public float minSwipeDistance = 14f;
    Vector2 lastRayCast = new Vector2(0,0);
    RaycastHit hit;
    
    // Use this for initialization
    void Start () {
        currentOrientation = Input.deviceOrientation;
        // BattleModeTutorial must be on the same GameObject as this script.
        bm = gameObject.GetComponent<BattleModeTutorial>();
    }
    
    // Update is called once per frame
    void Update () {
    
        // Handle native touch events
        if (bm.state == stateMachine.strike){
	        #region swipeStrike
	        if(Input.touchCount > 0)
	        {
	            // Only the first touch is read; other fingers are ignored.
	            Touch touch = Input.touches[0];
	            switch (touch.phase) 
	            {
	                case TouchPhase.Began:
	                    if(guiText)
                            guiText.text = "touchCount Began: " + Input.touchCount;
	
	                   // Register swipe start position
	                   couldBeSwipen = true;
	                   startPos = touch.position;
	                   startTime = Time.time;
	                   break;
	                case TouchPhase.Moved:
	                
	            		float swipeTimeMoved = Time.time - startTime;
		                float swipeDistanceMoved = (touch.position  - startPos).magnitude;
                   		
						#region touchBall
						Ray ray = defendMinigameCam.ScreenPointToRay(touch.position);

						// A stroke counts here when it drifts less than comfortZoneVerticalSwipe
						// sideways, is longer than minSwipeDistance and points up the screen
						// (Unity screen y grows upwards). The ray from defendMinigameCam through
						// the current touch must also hit a collider.
						if ((Mathf.Abs(touch.position.x - startPos.x) < comfortZoneVerticalSwipe) && (swipeTimeMoved < maxSwipeTime) && (swipeDistanceMoved > minSwipeDistance)
						&& (Mathf.Sign(touch.position.y - startPos.y) > 0) && Physics.Raycast(ray, out hit))
							{
								if((hit.transform.gameObject.tag == "ball"))
								{
									if(guiText)
										guiText.text = "Up Collide";
									Instantiate(explosion,hit.transform.position,hit.transform.rotation);
									hit.transform.gameObject.SetActive(false);
									bm.IncreaseDefendCounter(1);
								}
								else if((hit.transform.gameObject.tag == "ball2"))
								{
									if(guiText)
										guiText.text = "Up Collide";
									Instantiate(explosion,hit.transform.position,hit.transform.rotation);
									hit.transform.gameObject.SetActive(false);
									bm.DecreaseDefendCounter(5);
								}
							
							}
						#endregion //touchBall
						
						#region verticalSwipe
						// These two checks only write debug text. They fire on the same kind of
						// stroke when the ray hits nothing.
						if ((Mathf.Abs(touch.position.x - startPos.x) < comfortZoneVerticalSwipe) && (swipeTimeMoved < maxSwipeTime) && (swipeDistanceMoved > minSwipeDistance)
							&& (Mathf.Sign(touch.position.y - startPos.y) > 0) && !Physics.Raycast(ray, out hit ))
								{
									if(guiText)
										guiText.text = "Up";
								}
						
						if ((Mathf.Abs(touch.position.x - startPos.x) < comfortZoneVerticalSwipe) && (swipeTimeMoved < maxSwipeTime) && (swipeDistanceMoved > minSwipeDistance)
							&& (Mathf.Sign(touch.position.y - startPos.y) < 0) && !Physics.Raycast(ray, out hit))
								{
									if(guiText)
										guiText.text = "Down";
								}
						#endregion //verticalSwipe
	                   break;
	                case TouchPhase.Stationary: 
	                	// no changes in the touch.
	                break;
	                case TouchPhase.Ended:
	                
	                    // Measure swipe duration and distance
	                    float swipeTime = Time.time - startTime;
	                    // Example: a touch from (100, 200) to (500, 260) covers about 404, which
	                    // is over 300, so it is a swipe. |dy| 60 is not above |dx| 400, so it is
	                    // horizontal, and dx > 0 calls swipeRight.
	                    float swipeDistance = (touch.position  - startPos).magnitude;
	                    
	                    // Verify if it's swipe
	                    if(couldBeSwipen 
	                        && swipeTime < maxSwipeTime 
	                        && swipeDistance > minSwipeDist) 
	                    {
	                        // It's a swipe
	                        var swipeDirection = Mathf.Sign(touch.position.y-startPos.y);
	                        var swipeDirectionSecondaryAxis = Mathf.Sign(touch.position.x-startPos.x);
	                        if (bm.state != stateMachine.magic){
	                            if (bm.state != stateMachine.finish){
		                            // Print quick debug message
		                            if(Mathf.Abs(touch.position.y - startPos.y) <= Mathf.Abs(touch.position.x - startPos.x))
		                            {
		                                if(swipeDirectionSecondaryAxis > 0)
		                                {
		                                	if(guiText)
		                                		guiText.text = "It's swipe to Right. touch.position.y - startPos.y= " + (touch.position.y - startPos.y) + 
		                                		" touch.position.x - startPos.x=" + (touch.position.x - startPos.x) + 
		                                		"  swipeDirection= " + swipeDirection;
				                            swipeRight();
		                                }
				                        else
				                        {
				                        	if(guiText)
			                                guiText.text = "It's swipe to Left. touch.position.y - startPos.y= " + (touch.position.y - startPos.y) + 
			                                " touch.position.x - startPos.x=" + (touch.position.x - startPos.x) + 
			                                "  swipeDirection= " + swipeDirection;
				                            swipeLeft();
				                        }
		                            }
		                            else
		                            {
		                                // A positive y difference (the finger moving up the
		                                // screen) goes to swipeBottom, and a negative one goes to
		                                // swipeTop.
		                                if(swipeDirection > 0){
		                                    if(guiText)
		                                        guiText.text = "It's swipe to the Bottom";
		                                    swipeBottom();
		                                }
			                            else{
		                                    if(guiText)
		                                        guiText.text = "It's swipe to the Top";
		                                    swipeTop();
		                                }
		                            }
	                            }
	                        }
	                    }
	                    break;
	                    
	            }
	        }
            #endregion //swipeStrike
        }
        else if (bm.state == stateMachine.defend){
        	#region minigameMouse
        	RaycastHit hitObject;
		// Pressing the button starts a new trail, which then grows for as long as the button is
		// held.
		if(Input.GetMouseButtonDown(0))
			rayPointsList.Clear();
		if(Input.GetMouseButton(0))
		{   
		
		  Ray ray = defendMinigameCam.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray, out hitObject)) 
		{
				 var _transform = hitObject.transform;
				if((hitObject.transform.gameObject.tag == "ball"))
				{
					Instantiate(explosion,_transform.position,_transform.rotation);
					hitObject.transform.gameObject.SetActive(false);
					rayPointsList.Clear();
					bm.IncreaseDefendCounter(1);
				}
				else if((hitObject.transform.gameObject.tag == "ball2"))
				{
					Instantiate(explosion,_transform.position,_transform.rotation);
					hitObject.transform.gameObject.SetActive(false);
					rayPointsList.Clear();
					bm.DecreaseDefendCounter(5);
				}
				else{ 
				// Points that hit anything other than a ball join the trail at a fixed height of
				// 2, so the rays between them run level.
				rayPointsList.Add(new Vector3(hitObject.point.x,2,hitObject.point.z));
				float maxDistance = 100;
				if(rayPointsList.Count > 1){
					// The whole trail is rescanned every frame, so an earlier segment can still
					// hit a ball that moves into it later. Each pair closer than 100 units casts a
					// ray from the first point toward the next, up to 100 units long. Clearing the
					// list on a hit ends the loop, because Count - 1 drops below i.
					for ( int i = 0; i < rayPointsList.Count - 1; i++ )
					{
					 		if(Vector3.Distance(rayPointsList[i],rayPointsList[i+1]) < maxDistance)
					 		{
					 			if (Physics.Raycast(rayPointsList[i], (rayPointsList[i+1]- rayPointsList[i]),  out hitObject, maxDistance)) 
								 {
								 	if((hitObject.transform.gameObject.tag == "ball"))
									{
										Instantiate(explosion,hitObject.transform.position,hitObject.transform.rotation);
										hitObject.transform.gameObject.SetActive(false);
										rayPointsList.Clear();
										bm.IncreaseDefendCounter(1);
									}
									else if((hitObject.transform.gameObject.tag == "ball2"))
									{
										Instantiate(explosion,hitObject.transform.position,hitObject.transform.rotation);
										hitObject.transform.gameObject.SetActive(false);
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
		#endregion //minigameMouse
        }
    }
    
    /// <summary>
    /// Only left and right swipes move the character, and only in the strike state.
    /// </summary>
    void swipeRight() {
     	if (bm.state == stateMachine.strike){
            bm.MoveCharacterLightning_Right();
        }
    }
    
    void swipeLeft() {
     	if (bm.state == stateMachine.strike){
            bm.MoveCharacterLightning_Left ();
        }
        
    }
    
    void swipeTop() {
     	if (bm.state == stateMachine.strike){
            
        }
        
    }
    
    void swipeBottom() {
     	if (bm.state == stateMachine.strike){
            
        }
    }
    
}

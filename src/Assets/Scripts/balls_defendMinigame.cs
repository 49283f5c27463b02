/*
 * Moves a ball from where init is called toward a target and deactivates it on arrival. Its sound
 * volume comes from the dynamic soundtrack controller.
 */
using UnityEngine;

public class balls_defendMinigame : MonoBehaviour {
	
	public float velocity = 1; // or speed
	private Vector3 direction = Vector3.forward;
	private bool inMovement;
	private Vector3 targetPoint;
	private DynamicSoundtrackController soundController;
	// Use this for initialization
	void Start () {
		soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// direction is the full start-to-target vector, not a unit vector, so the trip takes about
		// 1 / velocity seconds whatever the distance: 1 second with velocity 1.
		transform.position += direction * velocity * Time.deltaTime;
			
		// 1.5 is a squared distance, so the ball stops within about 1.22 units of the target.
		if ((transform.position - targetPoint).sqrMagnitude < 1.5f){
			
			destroyBall();
		}
	}
	
	public void init(Vector3 target){
		
		targetPoint = target;
		
		transform.LookAt(target);
		
		direction = target - transform.position;
		
		inMovement = true;
		
		velocity = 1;
		
		// init can run before Start, so the controller is looked up here if Start has not set it
		// yet.
		if (soundController != null){
			audio.volume = soundController.volumeModifier;
		}
		else{
			soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
			audio.volume = soundController.volumeModifier;
		}
	}
	
	public void init(Vector3 target, float speed){
		
		targetPoint = target;
		
		transform.LookAt(target);
		
		direction = target - transform.position;
		
		inMovement = true;
		
		velocity = speed;
		if (soundController != null)
		{
			audio.volume = soundController.volumeModifier;
		}
		else{
			soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
			audio.volume = soundController.volumeModifier;
		}
	}
	
	public void destroyBall(){
		
		gameObject.SetActive(false);
	}
}

/*
 * Tells BattleMode when an obstacle collides with the player and passes it the obstacle's
 * position. It also sets the obstacle's sound volume from the dynamic soundtrack controller
 * whenever the obstacle is enabled.
 */
using UnityEngine;

public class enemiesCollisionController : MonoBehaviour {
	
	private BattleMode bm;
	private DynamicSoundtrackController soundController;
	// Use this for initialization
	void Start () {
		bm = GameObject.Find("BattleMode_Spawn").GetComponent<BattleMode>();
		soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision){
		print ("Collide cube");
		if (collision.gameObject.tag == "Player") {
			print("You Lose " + transform.name);
			bm.OnCollisionInLightning(transform.position);
		}
	}

	void OnEnable()
	{
		// On first activation OnEnable runs before Start, so the controller may still need to be
		// looked up here.
		if (soundController != null)
		{
			audio.volume = soundController.volumeModifier;
		}
		else{
			soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
			audio.volume = soundController.volumeModifier;
		}
	}
}

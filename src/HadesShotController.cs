using UnityEngine;

public class HadesShotController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Both sounds play on every activation, so a pooled shot replays them each time it is reused.
    /// </summary>
    void OnEnable()
    {
        MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Destroyed);
        // The second call passes 0.7f and the first passes nothing.
        MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Red, 0.7f);
        
    }
}

/*
 * On each enable, requests nine meteor sounds from the shared MyAudioController: one red and one
 * purple fireball, then seven card explosions.
 */
using UnityEngine;

public class MeteorsAudioController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Red, 0.3f);
        MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Purple, 0.4f);
        // The explosion calls pass float arguments 0.9, 1, 1.2, 1.4, 1.6, 1.8 and 2.8, after 0.3
        // and 0.4 for the fireballs.
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 0.9f);
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 1f);
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 1.2f);
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 1.4f);
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 1.6f);
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 1.8f);
        MyAudioController.instance.PlaySound(Sounds.BTC_Card_Explosion, 2.8f);
    }
}

/*
 * Each time the object is enabled, requests the lightning attack sound five times from
 * MyAudioController: once without a float argument, then with 0.5, 0.6, 1.2 and 1.4.
 */
using UnityEngine;

public class ZeusStormAudioController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Lightning);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Lightning, 0.5f);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Lightning, 0.6f);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Lightning, 1.2f);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Lightning, 1.4f);
    }
}

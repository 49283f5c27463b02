using UnityEngine;

public class OdinFrostMeteorAudioController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Plays on every activation, so pooled instances replay the sound each time they are reused.
    /// </summary>
    void OnEnable()
    {
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Air);
    }
}

using UnityEngine;

public class OsirisGreenAudioController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The second call passes 1f and the first passes nothing. Both run on every activation.
    /// </summary>
    void OnEnable()
    {
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Water);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Dark, 1f);
    }
}

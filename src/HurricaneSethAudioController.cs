using UnityEngine;

public class HurricaneSethAudioController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The same sound is requested three times: once without a float argument, then with 0.3f and
    /// 0.8f. This happens on every activation.
    /// </summary>
    void OnEnable()
    {
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Air);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Air, 0.3f);
        MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Air, 0.8f);
    }
}

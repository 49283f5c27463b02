/*
 * Plays one sound on enable and another on disable, and copies volumeModifier from the
 * DynamicSoundtrackController on the object named "Audio DynamicSoundController" into this
 * object's audio volume.
 */
using UnityEngine;

public class ArrowsAudioController : MonoBehaviour {

    private DynamicSoundtrackController soundController;


	// Use this for initialization
	void Start () {        
        if (GameObject.Find("Audio DynamicSoundController") != null)
        {
            soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
        }
	}

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so soundController is still null
    /// then and the else branch does the lookup itself.
    /// </summary>
    void OnEnable()
    {
        if (soundController != null)
        {
            audio.volume = soundController.volumeModifier;
        }
        else
        {
            if (GameObject.Find("Audio DynamicSoundController") != null)
            {
                soundController = GameObject.Find("Audio DynamicSoundController").GetComponent<DynamicSoundtrackController>();
                audio.volume = soundController.volumeModifier;
            }
        }
        MyAudioController.instance.PlaySound(Sounds.BTD_FireBall_Destroyed);
        // When no controller was found, the null soundController throws here and the catch lets
        // OnEnable finish.
        try
        {
            audio.volume = soundController.volumeModifier;
        }
        catch (System.Exception)
        {

        }
    }

    void OnDisable()
    {
        MyAudioController.instance.PlaySound(Sounds.BTL_ElectricBall_Hit);
    }

}

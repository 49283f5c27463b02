using UnityEngine;

public class DynamicSoundtrackController : MonoBehaviour {

	// The layers of the music: intensity n plays the first n of them.
	public AudioSource[] layers;
	public float volumeModifier = 1f;
	private int intensity = 1;

	void Awake () {
		volumeModifier = PlayerPrefs.GetFloat("volume", 1f);
	}

	void Start () {
		foreach (AudioSource layer in layers) {
			layer.loop = true;
			layer.Play();
		}
	}

	void Update () {
		for (int i = 0; i < layers.Length; i++) {
			layers[i].volume = i < intensity ? volumeModifier : 0f;
		}
	}

	public void SetIntensity(int value) {
		intensity = value;
	}

	public int GetIntensity() {
		return intensity;
	}
}

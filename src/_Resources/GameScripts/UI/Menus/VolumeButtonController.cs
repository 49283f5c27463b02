/*
 * Steps the soundtrack's volume up or down, stores it under the volume pref and shows it as a
 * percentage.
 */
using UnityEngine;

public class VolumeButtonController : MonoBehaviour {

	public DynamicSoundtrackController soundtrack;
	public GUIText guiVolume;
	public float step = 0.1f;

	void Start () {
		ShowVolume();
	}

	public void VolumeLess() {
		SetVolume(soundtrack.volumeModifier - step);
	}

	public void VolumeMore() {
		SetVolume(soundtrack.volumeModifier + step);
	}

	private void SetVolume(float volume) {
		// Clamping and then rounding to tenths keeps the value within 0..1 and stops float drift:
		// 0.7 + 0.1 gives 0.8, shown as 80%, and 1.0 + 0.1 stays 1.0.
		soundtrack.volumeModifier = Mathf.Round(Mathf.Clamp01(volume) * 10) / 10f;
		PlayerPrefs.SetFloat("volume", soundtrack.volumeModifier);
		ShowVolume();
	}

	private void ShowVolume() {
		guiVolume.text = "" + Mathf.RoundToInt(soundtrack.volumeModifier * 100) + "%";
	}
}

/*
 * Plays one-shot sounds, delayed sounds and one looping sound, loading each clip from Resources by
 * its name. The first instance to wake becomes the static instance and survives scene loads, and
 * later copies destroy their own object. Delayed sounds wait in a list that Update checks against
 * Time.time every frame. The money and card-spin loops share one source, so starting one replaces
 * the other, and either stop call stops whichever is playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyAudioController : MonoBehaviour {

	public static MyAudioController instance;

	private AudioSource soundSource;
	private AudioSource loopSource;
	private bool loopEnabled = true;

	// Sounds asked with a delay, played when their time comes.
	private List<KeyValuePair<float, AudioClip>> delayed = new List<KeyValuePair<float, AudioClip>>();

	void Awake () {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		soundSource = gameObject.AddComponent<AudioSource>();
		loopSource = gameObject.AddComponent<AudioSource>();
		loopSource.loop = true;
	}

	void Update () {
		for (int i = 0; i < delayed.Count; i++) {
			if (delayed[i].Key <= Time.time) {
				soundSource.PlayOneShot(delayed[i].Value);
				// The i-- keeps the index on the entry that slid into the removed place, so no
				// entry is skipped.
				delayed.RemoveAt(i--);
			}
		}
	}

	private void Play(string clip, float delay) {
		AudioClip sound = Resources.Load<AudioClip>(clip);
		if (delay > 0) {
			delayed.Add(new KeyValuePair<float, AudioClip>(Time.time + delay, sound));
		} else {
			soundSource.PlayOneShot(sound);
		}
	}

	public void PlaySound(Sounds sound, float delay = 0f) {
		Play(sound.ToString(), delay);
	}

	public void PlayVoice(string god, Voices voice, float delay = 0f) {
		Play(god + "_" + voice, delay);
	}

	// The minotaur narrates the tutorials, line by line, in English or Spanish.
	public void PlayMinotoro(int line, bool spanish) {
		Play("Minotoro_" + (spanish ? "SP_" : "EN_") + line, 0f);
	}

	private void PlayLoop(string clip) {
		if (!loopEnabled) {
			return;
		}
		loopSource.clip = Resources.Load<AudioClip>(clip);
		loopSource.Play();
	}

	public void PlayMoneyLoop() { PlayLoop("Money_Loop"); }
	public void StopMoneyLoop() { loopSource.Stop(); }
	public void PlayCardSpinLoop() { PlayLoop("Card_Spin_Loop"); }
	public void StopCardSpinLoop() { loopSource.Stop(); }

	public void EnableLoop() { loopEnabled = true; }

	public void DisableLoop() {
		loopEnabled = false;
		loopSource.Stop();
	}
}

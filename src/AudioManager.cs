using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {
	[SerializeField]
	private List<AudioClip> sounds = null;
	private static AudioManager instance = null;
	private AudioSource audio;

	/// <summary>
	/// Returns a reference to this audio script.
	/// </summary>
	/// <returns>The instance.</returns>
	public static AudioManager Instance() {
		if (!instance) {
			instance = FindObjectOfType<AudioManager>();
		}
		if (!instance) {
			Debug.LogError("There is no active Audio Manager in the scene!");
		}
		return instance;
	}

	void Start() {
		audio = GetComponent<AudioSource>();
		// With sound effects off the source is disabled, so Play below stays silent.
		audio.enabled = PlayerPrefs.GetInt("useSoundEffects", 1) == 1;
	}

	/// <summary>
	/// Plays the specified sound on this audio source.
	/// </summary>
	/// <param name="sound">Sound.</param>
	public void Play(string sound) {
		AudioClip clip = null;
		// Matches by clip asset name, and the first match wins. An unknown name plays nothing.
		foreach (AudioClip aClip in sounds) {
			if (aClip.name == sound) {
				clip = aClip;
				break;
			}
		}
		if (clip) {
			// Replaces any clip still playing on this source.
			audio.clip = clip;
			audio.Play();
		}
	}
}

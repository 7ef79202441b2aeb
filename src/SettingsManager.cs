using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

/// <summary>
/// Mirrors four PlayerPrefs flags into toggles and back; every flag defaults to on (1) when it has
/// never been saved.
/// </summary>
public class SettingsManager : MonoBehaviour {

	[SerializeField]
	private Toggle useGPToggle; // checkbox to toggle GPlay
	[SerializeField]
	private Toggle useVibrationToggle; // checkbox to toggle vibration
	[SerializeField]
	private Toggle useMusicToggle; // checkbox to toggle music
	[SerializeField]
	private Toggle useSoundEffectsToggle; // checkbox to toggle sound effects

	private bool
		useGP,  // variable too keep track whether GPlay is enabled
		useVibration, // variable to keep track whether vibration is enabled
		useMusic, // variable to keep track whether music is enabled
		useSoundEffects; // variable to keep track whether sound effects are enabled

	private void Start () {
		updateUI(); // update the UI at the start
	}

	/// <summary>
	/// Only reads prefs into the toggles; applying audio and sign-out happens in Save, so calling
	/// this alone changes no behaviour.
	/// </summary>
	public void updateUI () {

		useGP = PlayerPrefs.GetInt("useGP", 1) == 1; // set the GPlay variable accordingly to the player's settings
		useGPToggle.isOn = useGP; // toggle the GPlay toggle

		useVibration = PlayerPrefs.GetInt("useVibration", 1) == 1; // set the vibration variable accordingly to the player's settings
		useVibrationToggle.isOn = useVibration; // toggle the vibration toggle

		useMusic = PlayerPrefs.GetInt("useMusic", 1) == 1; // set the music variable accordingly to the player's settings
		useMusicToggle.isOn = useMusic; // toggle the music toggle

		useSoundEffects = PlayerPrefs.GetInt("useSoundEffects", 1) == 1; // set the sound effects variable accordingly to the player's settings
		useSoundEffectsToggle.isOn = useSoundEffects; // toggle the sound effects toggle
	}

	public void Save () {

		useGP = useGPToggle.isOn; // set the variable accordingly to the toggle
		PlayerPrefs.SetInt("useGP", useGP ? 1 : 0); // set the setting according to the variable (in preferences)
		// Unticking signs out straight away, but ticking again does not sign in here; the next
		// GameManager.Awake reads "useGP" and connects.
		if (!useGP) {
			PlayGamesPlatform.Instance.SignOut(); // sign out of Google Play Games if the player does not want to use it
		}

		useVibration = useVibrationToggle.isOn; // set the variable accordingly to the toggle
		PlayerPrefs.SetInt("useVibration", useVibration ? 1 : 0); // set the setting according to the variable (in preferences)

		useMusic = useMusicToggle.isOn; // set the variable accordingly to the toggle
		PlayerPrefs.SetInt("useMusic", useMusic ? 1 : 0); // set the setting according to the variable (in preferences)
		// Needs an object tagged MainCamera with an AudioSource, or this line throws and the
		// sound-effects setting below is never saved.
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().enabled = useMusic; // turn on or off the music

		useSoundEffects = useSoundEffectsToggle.isOn; // set the variable accordingly to the toggle
		PlayerPrefs.SetInt("useSoundEffects", useSoundEffects ? 1 : 0); // set the setting according to the variable (in preferences)
		AudioManager.Instance().GetComponent<AudioSource>().enabled = useSoundEffects; // turn on or off the sound effects
	}
}

using UnityEngine;

public class Shake : MonoBehaviour {
	private static Shake instance = null;
	/// <summary>
	/// anim is static, so it is cached from whichever instance calls shake first.
	/// </summary>
	private static Animator anim;

	/// <summary>
	/// Gets a reference to this shake script.
	/// </summary>
	/// <returns>The instance.</returns>
	public static Shake Instance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(Shake)) as Shake;
			if (!instance) {
				Debug.LogError("There is no Shake Script attached to the Main Camera!");
			}
		}
		return instance;
	}

	/// <summary>
	/// Plays shake animation and vibrates the device if enabled.
	/// </summary>
	public void shake() {
		if (!anim) {
			anim = GetComponent<Animator>();
		}
		// Vibration defaults to on when the preference is unset.
		if (PlayerPrefs.GetInt("useVibration", 1) == 1) {
			Handheld.Vibrate();
		}
		anim.Play("CamShake");
	}
}

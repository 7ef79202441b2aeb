using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attach this skript on a game object to use a global dictionary as Flag Manager and
/// save/read flags with setFlag and getFlag over the whole game.
/// </summary>
public class FlagManager : MonoBehaviour {
	/// <summary>
	/// Flags are kept only in memory and created in Start, so set, increase and get need Start to
	/// have run.
	/// </summary>
	private Dictionary<string, float> flags;

	/// <summary>
	/// This Variable is used to get access for all other scripts.
	/// </summary>
	private static FlagManager instance = null;

	/// <summary>
	/// Returns a reference to the current flagmanager script
	/// </summary>
	public static FlagManager Instance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(FlagManager)) as FlagManager;
		}
		if (!instance) {
			Debug.LogError("Es ist kein aktiver Flag Manager in der Szene vorhanden!");
		}
		return instance;
	}

	void Start() {
		flags = new Dictionary<string, float>();
	}

	/// <summary>
	/// Sets a flag and its value. If the key is already set, the value gets override.
	/// </summary>
	public void setFlag(string key, float value) {
		// Adds or overwrites. Every call fires OnFlagValueChanged, even when the value is the
		// same.
		if (!flags.ContainsKey(key)) {
			flags.Add(key, value);
		}
		else {
			flags[key] = value;
		}
		OnFlagValueChanged(key, value);
	}

	/// <summary>
	/// Increases the value of the specified flag by the amount specified.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="amount">Amount.</param>
	public void increaseFlag(string key, float amount = 1) {
		// A missing flag counts from 0, so the first increase stores amount itself.
		if (!flags.ContainsKey(key)) {
			flags.Add(key, amount);
		} else {
			flags[key] = flags[key] + amount;
		}
		// Passes the new total, not the increment.
		OnFlagValueChanged(key, flags[key]);
	}

	/// <summary>
	/// Gets the value of the given key.
	/// </summary>
	/// <returns>0, if there is no value with the given key, otherwise the value of the key</returns>
	public float getFlag(string key) {
		if (flags.ContainsKey(key)) {
			return flags[key];
		}
		// An unset flag reads the same as a flag set to 0.
		return 0;
	}


	/// <summary>
	/// Called if a flag value has been changed
	/// </summary>
	private void OnFlagValueChanged(string key, float value) {
		// Reports full progress once shotFuelInARow reaches 3, and again on every later change at
		// or above 3 while signed in. The result is ignored.
		if (key == "shotFuelInARow" && value >= 3 && Social.localUser.authenticated) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FUEL_STREAK", 100, success => { });
		}
	}
}

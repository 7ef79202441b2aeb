/*
 * Destroys its game object once more than secondsUntilDestruction seconds of scaled game time have
 * passed since Start.
 */
using UnityEngine;

public class SelfDestructAfterSeconds : MonoBehaviour {
	private float instantiationTime = 0f;
	[SerializeField]
	private float secondsUntilDestruction = 10;

	void Start() {
		instantiationTime = Time.time;
	}

	void Update() {
		if (Time.time > instantiationTime + secondsUntilDestruction) {
			Destroy(gameObject);
		}
	}
}

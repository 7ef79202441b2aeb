using UnityEngine;

public class SelfDestructAfterSeconds : MonoBehaviour {
	private float instatiationTime = 0f;
	[SerializeField]
	private float secondsUntilDestruction = 10;

	void Start() {
		instatiationTime = Time.time;
	}

	void Update() {
		// Scaled time, so time spent at timeScale 0 does not count.
		if (Time.time > instatiationTime + secondsUntilDestruction) {
			Destroy(gameObject);
		}
	}
}

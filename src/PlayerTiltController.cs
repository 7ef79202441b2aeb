using UnityEngine;

/// <summary>
/// Flies the aircraft up and steers it sideways by the device tilt.
/// </summary>
[RequireComponent(typeof(BuyableAircraft))]
public class PlayerTiltController : MonoBehaviour {
	[SerializeField]
	private float speed = 10f; // units per second upwards
	[SerializeField]
	private float maneuveringSpeed = 2f; // sideways units per second at full tilt

	void Start() {
		// The shop saves upgrades by aircraft name.
		maneuveringSpeed = PlayerPrefs.GetFloat(GetComponent<BuyableAircraft>().getName() + "_maneuverSpeed", maneuveringSpeed);
	}

	void Update() {
		transform.Translate(Input.acceleration.x * maneuveringSpeed * Time.deltaTime, speed * Time.deltaTime, 0);
	}

	/// <summary>
	/// Removes an enemy the aircraft flies into and ends the run.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			Destroy(other.gameObject);
			GameManager.Instance().OnEnemyCollision();
		}
	}

	/// <summary>
	/// Gets the maneuvering speed without upgrades.
	/// </summary>
	public float getManeuveringSpeed() {
		return maneuveringSpeed;
	}
}

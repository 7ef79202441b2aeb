using UnityEngine;

/// <summary>
/// The aircraft's weapon; only its rate of fire is used, by the shop.
/// </summary>
public class WeaponSystem : MonoBehaviour {
	[SerializeField]
	private float rateOfFire = 1f; // shots per second

	/// <summary>
	/// Gets the rate of fire without upgrades.
	/// </summary>
	public float getRateOfFire() {
		return rateOfFire;
	}
}

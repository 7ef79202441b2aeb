using UnityEngine;

/// <summary>
/// Burns the aircraft's fuel, shows it and ends the run when it is empty.
/// </summary>
[RequireComponent(typeof(BuyableAircraft))]
public class FuelControl : MonoBehaviour {
	[SerializeField]
	private int maxFuel = 100;
	[SerializeField]
	private float fuelConsumption = 2.5f; // fuel per second
	private float fuel;
	private bool isEmpty = false;

	void Start() {
		// The shop saves upgrades by aircraft name.
		string acName = GetComponent<BuyableAircraft>().getName();
		maxFuel = PlayerPrefs.GetInt(acName + "_maxFuel", maxFuel);
		fuelConsumption = PlayerPrefs.GetFloat(acName + "_fuelConsumption", fuelConsumption);
		fuel = maxFuel;
	}

	void Update() {
		if (isEmpty) {
			return;
		}
		fuel -= fuelConsumption * Time.deltaTime;
		isEmpty = fuel <= 0;
		MenuManager.Instance().updateFuel(isEmpty ? 0 : (int)(fuel * 100 / maxFuel));
		if (isEmpty) {
			GameManager.Instance().OnFuelEmpty();
		}
	}

	/// <summary>
	/// Gets the fuel capacity without upgrades.
	/// </summary>
	public int getMaxFuel() {
		return maxFuel;
	}

	/// <summary>
	/// Gets the fuel burnt per second without upgrades.
	/// </summary>
	public float getFuelConsumption() {
		return fuelConsumption;
	}
}

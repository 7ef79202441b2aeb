using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BuyableAircraft : MonoBehaviour {
	[SerializeField]
	private string name = null;
	[SerializeField]
	private int price;
	[SerializeField]
	private Color32 standardColor;
	private SpriteRenderer spriteRenderer;

	void Start() {

	}

	/// <summary>
	/// Returns the price of this aircraft.
	/// </summary>
	/// <returns>The price.</returns>
	public int getPrice() {
		return price;
	}

	/// <summary>
	/// Gets the name of the aircraft.
	/// </summary>
	/// <returns>The name.</returns>
	public string getName() {
		// Returns the serialized field, which hides Object.name, not the GameObject's name.
		return name;
	}
}

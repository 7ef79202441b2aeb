using UnityEngine;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour {
	[SerializeField]
	private Text moneyLabel;
	private int money;

	void Start() {
		money = PlayerPrefs.GetInt("money");
		moneyLabel.text = money.ToString();
	}

	/// <summary>
	/// Gets the player's money.
	/// </summary>
	/// <returns>The money.</returns>
	public int getMoney() {
		return money;
	}

	/// <summary>
	/// Increases the money of the player and updates all elements, which show the amount of money.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void addMoney(int amount) {
		money = money + amount;
		moneyLabel.text = money.ToString();
		PlayerPrefs.SetInt("money", money);
		// The lifetime total also drops on negative amounts.
		int allMoney = PlayerPrefs.GetInt("moneyAltogether", 0);
		PlayerPrefs.SetInt("moneyAltogether", allMoney + amount);
		RACustomEvents.moneyChanged(amount);

		// Checks the total after this change, so the change that reaches 5000 reports, and every
		// later change at or above 5000 reports again.
		if (allMoney + amount >= 5000 && Social.localUser.authenticated) {
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_MONEY", 100, success => { });
		}
	}
}

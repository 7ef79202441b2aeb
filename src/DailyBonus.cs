using UnityEngine;

/// <summary>
/// Component that grants a consecutive day bonus once per day.
/// </summary>
public class DailyBonus : MonoBehaviour {
	[SerializeField]
	private Sprite coinIcon = null;
	/// <summary>
	/// The basic bonus the player gets on day 1.
	/// </summary>
	[SerializeField]
	private int baseBonus = 10;
	[SerializeField]
	private int hoursOfDay = 24;
	/// <summary>
	/// The maximum amount of consecutive days allowed before reaching max bonus.
	/// </summary>
	[SerializeField]
	private int maxDayStreak = 7;

	void Start() {
		handleBonus();
	}

	void Update() {
		
	}

	/// <summary>
	/// Gives a bonus if at least one day has passed since last session.
	/// </summary>
	private void handleBonus() {
		// With no stored lastStartup, GetInt returns 0, so the gap is the full time since epoch
		// start and a bonus is granted.
		if (getTimeSinceLastStartup() >= getSecondsPerDay()) {
			// The streak is updated before giveBonus so today's bonus uses the new count. The time
			// is recorded last.
			handleConsecutiveDays();
			giveBonus();
			recordTime();
		}
	}

	private void giveBonus() {
		// E.g. baseBonus 10 on day 3 gives 30. At maxDayStreak 7 it stays at 70.
		int bonus = getConsecutiveDays() * baseBonus;
		GameObject moneyManager = GameObject.FindGameObjectWithTag("GameManager");
		moneyManager.GetComponent<MoneyManager>().addMoney(bonus);
		MessageBox mb = MessageBox.Instance();
		mb.Create("You got " + bonus + " Coins for playing today. Come back tomorrow to get more!", coinIcon);
		mb.addButton("OK", MessageBoxAction.CLOSE);
	}

	/// <summary>
	/// A gap of one to two days extends the streak. More than two days restarts it at 1.
	/// </summary>
	private void handleConsecutiveDays() {
		// Reset days if player is inactive for more than 2 days
		if (getTimeSinceLastStartup() > 2 * getSecondsPerDay()) {
			resetConsecutiveDays();
		} else { // Else add day
			increaseConsecutiveDays();
		}
	}

	private int getLastRecordedStartupTime() {
		return PlayerPrefs.GetInt("lastStartup");
	}

	private int getTimeSinceLastStartup() {
		return Epoch.SecondsElapsed(getLastRecordedStartupTime());
	}

	private int getConsecutiveDays() {
		return PlayerPrefs.GetInt("ConsecutivePlayingDays");
	}

	private void increaseConsecutiveDays() {
		int consecutiveDays = getConsecutiveDays();
		// At the cap the value is left unchanged.
		if (consecutiveDays < maxDayStreak) {
			PlayerPrefs.SetInt("ConsecutivePlayingDays", consecutiveDays + 1);
		}
	}

	private void resetConsecutiveDays() {
		PlayerPrefs.SetInt("ConsecutivePlayingDays", 1);
	}

	private void recordTime() {
		PlayerPrefs.SetInt("lastStartup", Epoch.Current());
	}

	private int getSecondsPerDay() {
		// 24 hours gives 86400 seconds.
		return hoursOfDay * 60 * 60;
	}
}

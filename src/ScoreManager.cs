using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	
	[SerializeField]
	private MenuManager menu;
	private int score;

	/// <summary>
	/// Gets the score.
	/// </summary>
	/// <returns>The score.</returns>
	public int getScore() {
		return score;
	}

	/// <summary>
	/// Sets the score.
	/// </summary>
	/// <param name="amount">Current amount of score.</param>
	public void setScore(int amount) {
		score = amount;
		// Every change is pushed to menu, so it must be assigned.
		menu.updateScore(score);
	}

	/// <summary>
	/// Increases the score and updates the score displaying elements.
	/// </summary>
	/// <param name="amount">Amount of score to add.</param>
	public void increaseScore(int amount) {
		// No bounds; negative amounts lower the score.
		score = score + amount;
		menu.updateScore(score);
	}
}

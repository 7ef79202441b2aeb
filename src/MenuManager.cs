using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the HUD and the menu panels: game start, game over, shop, settings, pause, and Google
/// Play screens.
/// </summary>
public class MenuManager : MonoBehaviour {
	[SerializeField]
	private AnimatedGUIElement mainMenu = null;
	[SerializeField]
	private Text fuelLabel = null;
	[SerializeField]
	private Slider fuelBar = null;
	[SerializeField]
	private AnimatedGUIElement gameOverLabel = null;
	[SerializeField]
	private Text scoreLabel = null;
	[SerializeField]
	private Text distanceLabel = null;
	[SerializeField]
	private Text gameOverScoreLabel = null;
	[SerializeField]
	private Text gameOverDistanceLabel = null;
	[SerializeField]
	private Text earnedScoreCoinsLabel = null;
	[SerializeField]
	private Text earnedDistanceCoinsLabel = null;
	[SerializeField]
	private GameObject money = null;
	[SerializeField]
	private AnimatedGUIElement shop = null;
	[SerializeField]
	private GameObject settingsButton = null;
	[SerializeField]
	private GameObject pauseButton = null;
	[SerializeField]
	private Sprite pauseIcon = null;
	[SerializeField]
	private Sprite playIcon = null;
	[SerializeField]
	private Text pausedLabel = null;
	[SerializeField]
	private AnimatedGUIElement settings = null;
	[SerializeField]
	private GameManager gameManager = null;
	[SerializeField]
	private GameObject resurrectButton = null;
	[SerializeField]
	private GameObject credits = null;
	[SerializeField]
	private Text tutorial = null;
	[SerializeField]
	private Text countdown = null;
	private string fuelLabelText = null;
	private string scoreLabelText = null;
	private string distanceLabelText = null;
	/// <summary>
	/// 0 means leaderboard and any other value means achievements. Chooses what handleGPLoginResult
	/// reopens after sign-in.
	/// </summary>
	private int lastGPSite = 0;
	private static MenuManager instance = null;

	/// <summary>
	/// Gets a reference to this menu script.
	/// </summary>
	/// <returns>The instance.</returns>
	public static MenuManager Instance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		}
		if (!instance) {
			Debug.LogError("There is no Menu Manager object in the scene!");
		}
		return instance;
	}

	void Start() {
		PlayerPrefs.DeleteKey("highscore"); // Remove name from older Version

		// The editor texts are kept as templates, and updates always replace %fuel%, %score% or
		// %distance% in them. Updates need Start to have run first.
		fuelLabelText = fuelLabel.text;
		scoreLabelText = scoreLabel.text;
		distanceLabelText = distanceLabel.text;

		// Set tag to tell everyone else they found a menu manager
		gameObject.tag = "MenuManager";
	}

	/// <summary>
	/// Updates the fuel label in the game canvas.
	/// </summary>
	/// <param name="percentage">Percentage.</param>
	public void updateFuel(int percentage) {
		fuelLabel.text = fuelLabelText.Replace("%fuel%", percentage.ToString());
		// With the default slider range of 0 to 1, 75 percent becomes 0.75.
		fuelBar.value = ((float)percentage) / 100;
	}

	/// <summary>
	/// Updates the score label in the game canvas.
	/// </summary>
	/// <param name="score">Score.</param>
	public void updateScore(int score) {
		scoreLabel.text = scoreLabelText.Replace("%score%", score.ToString());
	}

	/// <summary>
	/// Updates the distance label in the game canvas.
	/// </summary>
	/// <param name="distance">Distance.</param>
	public void updateDistance(int distance) {
		distanceLabel.text = distanceLabelText.Replace("%distance%", distance.ToString());
	}

	/// <summary>
	/// Shows the score on the game over menu.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showGameOverScore(bool show) {
		// Copies the formatted in-game label, so the last updateScore sets the shown value.
		gameOverScoreLabel.text = scoreLabel.text;
		gameOverScoreLabel.gameObject.SetActive(show);
	}

	/// <summary>
	/// Shows the distance on the game over menu.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showGameOverDistance(bool show) {
		gameOverDistanceLabel.text = distanceLabel.text;
		gameOverDistanceLabel.gameObject.SetActive(show);
	}

	/// <summary>
	/// Calculates and shows which amount of coins have been earned for score and distance.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showEarnedCoins(bool show) {
		StandardGameMode mode = gameManager.getGameMode();
		// One coin per 100 score and one per 300 distance, both truncated. E.g. score 250 gives 2,
		// distance 950 gives 3.
		int score = mode.getPlayerScoreOnDeath() / 100;
		int distance = (int) (mode.getPlayerDistanceOnDeath() / 10f / 30f);
		// A zero reward hides its label even when show is true.
		earnedScoreCoinsLabel.gameObject.SetActive(show && score > 0);
		earnedDistanceCoinsLabel.gameObject.SetActive(show && distance > 0);
		earnedScoreCoinsLabel.text = "+ " + score.ToString();
		earnedDistanceCoinsLabel.text = "+ " + distance.ToString();
	}

	/// <summary>
	/// Shows the fuel on the game canvas.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showFuel(bool show) {
		fuelLabel.gameObject.SetActive(show);
		fuelBar.gameObject.SetActive(show);
	}

	/// <summary>
	/// Shows the tutorial text.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showTutorial(bool show) {
		tutorial.enabled = show;
	}

	/// <summary>
	/// Coroutine which executes a given action on finish after a desired time
	/// </summary>
	/// <param name="time">Time in seconds.</param>
	/// <param name="onFinished">On finished.</param>
	public IEnumerator Countdown(int time, CountdownAction onFinished) {
		countdown.enabled = true;
		// Shows time, time-1 down to 1. With time 0 or less the action runs at once.
		// WaitForSeconds stalls while Time.timeScale is 0.
		for (int i = time; i > 0; i--) {
			countdown.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		countdown.enabled = false;
		onFinished.Invoke();
	}

	/// <summary>
	/// Gets called by StandardGameMode if player has died.
	/// </summary>
	public void OnGameOver() {
		mainMenu.Show(true);
		gameOverLabel.Show(true);
		showGameOverScore(true);
		showGameOverDistance(true);
		showEarnedCoins(true);
		scoreLabel.gameObject.SetActive(false);
		distanceLabel.gameObject.SetActive(false);
		pauseButton.SetActive(false);
		pausedLabel.gameObject.SetActive(false);
		showFuel(false);
		money.SetActive(true);
		showTutorial(false);
		settingsButton.SetActive(true);
		// Resurrect is offered only when a rewarded ad is ready and the game manager allows it.
		resurrectButton.SetActive(AdManager.getAdIsReady() && gameManager.getCanResurrect());
	}

	/// <summary>
	/// Gets called by StandardGameMode if a new game has started.
	/// </summary>
	public void OnGameStart() {
		showShop(false);
		mainMenu.Show(false);
		// Hidden without animation so the label does not fade over the new run.
		gameOverLabel.Show(false, false);
		showGameOverScore(false);
		showGameOverDistance(false);
		showEarnedCoins(false);
		showCredits(false);
		scoreLabel.gameObject.SetActive(true);
		distanceLabel.gameObject.SetActive(true);
		pauseButton.SetActive(true);
		showFuel(true);
		money.SetActive(false);
		settingsButton.SetActive(false);
		showSettings(false);
		resurrectButton.SetActive(false);
	}

	/// <summary>
	/// Shows or hides the credits.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showCredits(bool show) {
		credits.SetActive(show);
	}

	/// <summary>
	/// Show the shop.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showShop(bool show) {
		shop.Show(show);
		ShopManager sm = shop.GetComponent<ShopManager>();
		// The shop is refreshed both when opening and when closing.
		sm.refresh();
		sm.setIsShown(show);
		showGameOverScore(false);
		showGameOverDistance(false);
		showEarnedCoins(false);
		showCredits(false);
		gameOverLabel.Show(false, false);
		resurrectButton.SetActive(false);
		// Only when opening. showShop and showSettings call each other with false, which stops the
		// recursion.
		if (show) {
			showSettings(false);
		}
	}

	/// <summary>
	/// Show the settings.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void showSettings(bool show) {
		settings.Show(show);
		settings.GetComponent<SettingsManager>().updateUI();
		showGameOverScore(false);
		showGameOverDistance(false);
		showEarnedCoins(false);
		gameOverLabel.Show(false, false);
		showCredits(false);
		resurrectButton.SetActive(false);
		// Only when opening, for the same reason as in showShop.
		if (show) {
			showShop(false);
		}
	}

	/// <summary>
	/// Toggles shop state.
	/// </summary>
	public void toggleShop() {
		ShopManager sm = shop.GetComponent<ShopManager>();
		// The flag is flipped first, and showShop then sets the same value again.
		sm.setIsShown(!sm.getIsShown());
		showShop(sm.getIsShown());
	}

	/// <summary>
	/// Pauses the game.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	public void Pause(bool pause = true) {
		// Expects the icon Image on the button's first child.
		Image icon = pauseButton.transform.GetChild(0).GetComponent<Image>();
		icon.sprite = pause ? playIcon : pauseIcon;
		// Only swaps the icon and the label; Time.timeScale is not touched here.
		pausedLabel.gameObject.SetActive(pause);
	}

	/// <summary>
	/// Shows a leaderboard.
	/// </summary>
	public void showLeaderboard() {
		// Set before the sign-in check so a later successful login reopens this screen.
		lastGPSite = 0;
		if (Social.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
		} else {
			MessageBox mb = MessageBox.Instance();
			mb.Create("You need to activate Google Play and sign in to it in order to show leaderboards. Do you want to do this now?");
			mb.addButton("Yes", reactivateGP);
			mb.addButton("No", MessageBoxAction.CLOSE);
		}
	}

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public void showAchievements() {
		lastGPSite = 1;
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		} else {
			MessageBox mb = MessageBox.Instance();
			mb.Create("You need to activate Google Play and sign in to it in order to show achievements. Do you want to do this now?");
			mb.addButton("Yes", reactivateGP);
			mb.addButton("No", MessageBoxAction.CLOSE);
		}
	}

	/// <summary>
	/// Handles the google play result.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	public void handleGPLoginResult(bool success) {
		if (success) {
			// Any value other than 0 opens achievements.
			if (lastGPSite == 0) {
				showLeaderboard();
			} else {
				showAchievements();
			}
		} else {
			// Login failures are shown only outside a running game, so play is not interrupted.
			if (!gameManager.getGameMode().getIsGameStarted()) {
				MessageBox mb = MessageBox.Instance();
				mb.Create("There was an error logging in to Google Play. Please check your internet connection.");
				mb.addButton("OK", MessageBoxAction.CLOSE);
			}
		}
	}

	/// <summary>
	/// Reactivates the google play login.
	/// </summary>
	public void reactivateGP() {
		MessageBox.Instance().Close();
		// Turns useGP back on before connecting.
		PlayerPrefs.SetInt("useGP", 1);
		gameManager.connectToGooglePlay(handleGPLoginResult);
	}

	/// <summary>
	/// Parameterless callback run when Countdown finishes.
	/// </summary>
	public delegate void CountdownAction();
}

using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements; // for ad stuff
using GooglePlayGames;

/// <summary>
/// Owns the active game mode, passes its scene references on, and handles Play Games login,
/// resurrect ads, pause and save reset.
/// </summary>
public class GameManager : MonoBehaviour {

	[SerializeField]private MenuManager menu; 			// reference to MenuManager
	[SerializeField]private MoneyManager money; 		// reference to Moneymanager
	[SerializeField]private ShopManager shop; 			// reference to ShopManager
	[SerializeField]private GameObject cam;	 			// reference to the camera GameObject
	[SerializeField]private BackgroundDuplication background; // reference to the background image
	[SerializeField] private Sprite lightBulbSprite; 	// reference to messageBox image
	[SerializeField] private GameObject resurrectButton;// reference to button to resurrect after death

	[SerializeField] private Explosion explosion; 		// reference to explosion animation
	/// Delegate sent as callback to GPlay login handling function after login attempt
	public delegate void handleGPLoginResult (bool success);
	private handleGPLoginResult callback; // callback function after gplay login

	private StandardGameMode activeGameMode;

	private static GameManager instance; //singleton
	/// <summary>
	/// Singleton pattern.
	/// </summary>
	/// <returns>The instance.</returns>
	public static GameManager Instance () {
		// Unity's overloaded bool also treats a destroyed instance as missing, so it is searched
		// for again.
		if (!instance) { // if there is no GameManager instance, then find one
			instance = FindObjectOfType<GameManager> ();
		}
		if (!instance) { // after trying to find one, there was no instance
			// Logs only; callers still get null back.
			Debug.LogError ("There is no Game Manager object in the scene!");
		}
		return instance;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Awake () {
		// The game mode is created in Awake so other scripts' Start calls can already reach it
		// through getGameMode.
		GameObject gmObj = new GameObject("GameMode");
		gmObj.AddComponent<StandardGameMode>();
		activeGameMode = gmObj.GetComponent<StandardGameMode>();
		activeGameMode.initialize(getOwnReferences());
		gameObject.tag = "GameManager";
		// Uses the same default of 1 as SettingsManager, so login is tried on first launch.
		if (PlayerPrefs.GetInt ("useGP", 1) == 1) {
			connectToGooglePlay (OnGPLogin);
		}
	}

	void Update () {
		if (Input.GetKey(KeyCode.F1)) { // debug key to get more money
			money.addMoney(100);
		} else if (Input.GetKey(KeyCode.F2)) { // debug key to lose money
			money.addMoney(-100);
		}
	}

	private GameManagerReferences getOwnReferences() {
		// this method is needed for the other scripts to access required references
		return new GameManagerReferences() {
			menu = this.menu,
			money = this.money,
			shop = this.shop,
			cam = this.cam,
			background = this.background,
			lightBulbSprite = this.lightBulbSprite,
			resurrectButton = this.resurrectButton,
			explosion = this.explosion
		};
	}

	public void OnFuelEmpty () {
		activeGameMode.OnFuelEmpty();
	}

	public void OnEnemyCollision () {
		activeGameMode.OnEnemyCollision();
		Debug.Log("GameManger.OnEnemyCollision");
	}

	///<summary> Starts the game with countdown (=> when this function is called, the game has already started)</summary>
	public void startGame (bool resurrect = false) {
		Debug.Log("GameManager.startGame");
		activeGameMode.startGame(resurrect);
	}

	public void spawnPlayer() {
		Debug.Log("GameManager.spawnPlayer()");
	}

	public void clearSpawnedObjects () {
		Debug.Log("GameManger.clearSpawnedObjects");
	}

	public void resetCamera () {
		Debug.Log("GameManger.resetCamera");
	}

	public void handleScore () {
		Debug.Log("GameManger.handleScore");
	}

	public void handleScoreAchievements (int score) {
		Debug.Log("GameManger.handleScoreAchievements");
	}

	public void gameOver () {
		Debug.Log("Called Game over in GameManager");
	}

	public bool getIsGameStarted () { // is the game started?
		
		return activeGameMode.getIsGameStarted();
	}

	public void OnGPLogin (bool success) {
		if (!success) {
			// No hint is shown while offline or in play, so a failed login does not interrupt a
			// run.
			if (Application.internetReachability == NetworkReachability.NotReachable || (activeGameMode.getIsGameStarted())) {
				return;
			}
			MessageBox box = MessageBox.Instance();
			box.Create("Google Play Services can be disabled in the settings.", this.lightBulbSprite);
			box.addButton("OK", MessageBoxAction.CLOSE);
		} else {
			// if the user bought some aircrafts before but he could have not played them, he can at least earn the corresponding achievements
			List<BuyableAircraft> list = shop.getAircrafts ();
			foreach (BuyableAircraft ac in list) {
				string acName = ac.getName ();
				if (PlayerPrefs.GetInt ("ownsAC_" + acName, 0) == 1) {
					switch (acName) {
					case "White Eagle":
						Social.ReportProgress ("ACHIEVEMENT_WHITE_EAGLE_ID", 100f, succ => { });
						break;
					case "A.N.T":
						Social.ReportProgress ("ACHIEVEMENT_ANT_ID", 100f, succ => { });
						break;
					case "Big Boy":
						Social.ReportProgress ("ACHIEVEMENT_BIG_BOY_ID", 100f, succ => { });
						break;
					}
				}
			}
		}
	}

	public void connectToGooglePlay (handleGPLoginResult callback = null) { // call this method to login
		this.callback = callback; // save this for use it by the inlink handler
		PlayGamesPlatform.Activate (); // do some platform settings
		// The callback is captured from the parameter, not the field, so a later connect call does
		// not redirect an earlier login.
		Social.localUser.Authenticate (success => {
			if (callback != null) {
				callback(success);
			}
		}); // login
	}

	public void showResurrectAd () { // user dies, but has option to watch an ad and resurrect
		resurrectButton.SetActive(false); // disable button
		AdManager.showAd (handleShowResult); // show ad
	}

	public StandardGameMode getGameMode () { // get current gamemode (classic, sendyourlove, etc.)
		return activeGameMode;
	}

	public void OnAdFinished () { // resurrect player
		startGame(true);
		MoneyManager mm = GetComponent<MoneyManager>();
		// The resurrect cost is score/100 plus distance/300, both truncated; e.g. score 2500 and
		// distance 900 cost 25 + 3 = 28 coins.
		mm.addMoney(-(activeGameMode.getPlayerScoreOnDeath() / 100) - (int)(activeGameMode.getPlayerDistanceOnDeath() / 10f / 30f));
		// Only one resurrection is allowed per run.
		activeGameMode.setCanResurrect(false);
	}

	public void OnAdFailure () { // ad could not be shown for some given reason
		MessageBox box = MessageBox.Instance();
		box.Create ("An error occured. Please try again.");
		box.addButton ("OK", MessageBoxAction.CLOSE);
	}

	public void OnAdSkipped () { // user skipped the ad
		MessageBox box = MessageBox.Instance();
		box.Create ("You skipped the video. You are only respawned if you watch the whole ad.");
		box.addButton ("OK", MessageBoxAction.CLOSE);
	}

	public void handleShowResult (ShowResult result) { // callback which handles what happens after an ad
		switch (result) {
		case ShowResult.Finished:
			menu.OnGameStart();
			// Resurrect happens after a 3-second countdown; menu.OnGameStart must run first so the
			// game UI shows during it.
			StartCoroutine(menu.Countdown(3, OnAdFinished)); // we can call this now without a button because the user is dead and the game is already started
			break;
		case ShowResult.Failed:
			OnAdFailure();
			break;
		case ShowResult.Skipped:
			OnAdSkipped();
			break;
		default: break;
		}

	}

	public bool getCanResurrect () {
		return activeGameMode.getCanResurrect();
	}

	public void Pause (bool pause = true) {
		// Unpausing always sets 1, so any other time scale would be replaced by normal speed.
		Time.timeScale = pause ? 0 : 1;
		menu.Pause(pause);
	}

	public void togglePause() {
		// Only a time scale of exactly 1 counts as running; any other value unpauses.
		Pause(Time.timeScale == 1);
	}

	public void OnResetButtonPressed () {
		MessageBox box = MessageBox.Instance();
		box.Create ("Are you sure you want to reset all your save data? You will have to buy all aircrafts from the beginning on and you won't have any money.");
		box.addButton ("Yes", ResetSave);
		box.addButton ("No", MessageBoxAction.CLOSE);
	}

	public void ResetSave () {
		// This wipes settings and migration keys too, so settings fall back to their defaults of
		// on.
		PlayerPrefs.DeleteAll ();
		// The money is zeroed through MoneyManager as well, since its in-memory amount is kept
		// apart from the cleared prefs.
		money.addMoney (-(money.getMoney()));
		MessageBox box = MessageBox.Instance();
		box.Create ("All your save data has been deleted.");
		box.addButton ("OK", MessageBoxAction.CLOSE);
	}
}

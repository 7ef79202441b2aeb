using UnityEngine;

/// <summary>
/// The classic game mode: a run starts with a countdown, the selected aircraft flies up, and the
/// run ends when its fuel is empty or it hits an enemy.
/// </summary>
public class StandardGameMode : MonoBehaviour {
	[SerializeField]
	private float spawnDistanceBelowCamera = 3f; // how far below the camera a new aircraft appears
	private GameManagerReferences references;
	private GameObject player = null; // the flying aircraft
	private Vector3 lastPosition; // where the last aircraft was (a resurrected one starts here)
	private float distance = 0f; // how far up the aircraft has flown in this run
	private bool isGameStarted = false;
	private bool canResurrect = true;
	private int playerScoreOnDeath = 0;
	private float playerDistanceOnDeath = 0f;

	/// <summary>
	/// Hands the game mode the scene references of the GameManager.
	/// </summary>
	public void initialize(GameManagerReferences references) {
		this.references = references;
	}

	/// <summary>
	/// Starts a run after a countdown, or goes on with the last one at once when resurrecting.
	/// </summary>
	public void startGame(bool resurrect) {
		isGameStarted = true;
		setBackgroundsMoving(true, !resurrect);
		if (resurrect) {
			spawnAircraft(lastPosition);
			return;
		}
		references.menu.OnGameStart();
		references.menu.showTutorial(true);
		GameManager.Instance().GetComponent<ScoreManager>().setScore(0);
		distance = 0;
		canResurrect = true;
		StartCoroutine(references.menu.Countdown(3, delegate {
			Vector3 camPos = references.cam.transform.position;
			spawnAircraft(new Vector3(camPos.x, camPos.y - spawnDistanceBelowCamera, 0));
		}));
	}

	void Update() {
		if (player) {
			distance += player.transform.position.y - lastPosition.y;
			lastPosition = player.transform.position;
			references.menu.updateDistance((int)distance);
		}
	}

	/// <summary>
	/// Ends the run with an explosion and a camera shake.
	/// </summary>
	public void OnEnemyCollision() {
		if (isGameStarted && player) {
			Instantiate(references.explosion, player.transform.position, Quaternion.identity);
			Shake.Instance().shake();
			OnFuelEmpty();
		}
	}

	/// <summary>
	/// Ends the run: keeps score and distance, pays the earned coins and shows the game over menu.
	/// </summary>
	public void OnFuelEmpty() {
		if (!isGameStarted || !player) {
			return;
		}
		isGameStarted = false;
		FollowPlayer.Instance().Follow(false);
		lastPosition = player.transform.position;
		Destroy(player);
		player = null;
		setBackgroundsMoving(false, false);
		playerScoreOnDeath = GameManager.Instance().GetComponent<ScoreManager>().getScore();
		playerDistanceOnDeath = distance;
		references.money.addMoney(playerScoreOnDeath / 100 + (int)(distance / 10f / 30f));
		RACustomEvents.gameScore(playerScoreOnDeath);
		if (Social.localUser.authenticated) {
			Social.ReportScore(playerScoreOnDeath, "YOUR_LEADERBOARD_ID", success => { });
		}
		references.menu.OnGameOver();
	}

	public bool getIsGameStarted() {
		return isGameStarted;
	}

	public int getPlayerScoreOnDeath() {
		return playerScoreOnDeath;
	}

	public float getPlayerDistanceOnDeath() {
		return playerDistanceOnDeath;
	}

	public bool getCanResurrect() {
		return canResurrect;
	}

	public void setCanResurrect(bool canResurrect) {
		this.canResurrect = canResurrect;
	}

	private void spawnAircraft(Vector3 position) {
		GameObject prefab = references.shop.getAircraft(PlayerPrefs.GetString("selectedAircraft")) ?? references.shop.getAircraft(0);
		player = Instantiate(prefab, position, Quaternion.identity);
		player.tag = "Player";
		lastPosition = position;
		FollowPlayer.Instance().Follow();
	}

	private void setBackgroundsMoving(bool move, bool reset) {
		foreach (BackgroundMovement background in FindObjectsOfType<BackgroundMovement>()) {
			if (reset) {
				background.reset();
			}
			background.setIsMoving(move);
		}
	}
}

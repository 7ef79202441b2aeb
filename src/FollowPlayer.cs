using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	private float yDistanceToKeep = 0;
	private GameObject player = null;
	private bool isFollowing = false;
	private static FollowPlayer instance = null;

	/// <summary>
	/// Returns a reference to this follow player script.
	/// </summary>
	/// <returns>The instance.</returns>
	public static FollowPlayer Instance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(FollowPlayer)) as FollowPlayer;
		}
		if (!instance) {
			Debug.LogError("There is no active Follow Player Script in the scene!");
		}
		return instance;
	}

	void Start() {
		// Music defaults to on when the useMusic preference is unset.
		GetComponent<AudioSource>().enabled = PlayerPrefs.GetInt("useMusic", 1) == 1;
	}

	/// <summary>
	/// Starts or stops following the player.
	/// </summary>
	/// <param name="follow">If set to <c>true</c> follow.</param>
	public void Follow(bool follow = true) {
		if (follow) {
			player = GameObject.FindGameObjectWithTag("Player");
			// The gap is captured when following starts, and the object keeps that gap afterwards.
			yDistanceToKeep = getDistanceToPlayer();
			isFollowing = true;
		} else {
			isFollowing = false;
		}
	}

	void Update() {
		if (isFollowing) {
			// Moves by the drift from the kept gap. E.g. kept 5, now 3: moves up 2, back to 5.
			transform.Translate(0, yDistanceToKeep - getDistanceToPlayer(), 0);
		}
	}

	/// <summary>
	/// Calculates the distance on the y-axis between this object and the player.
	/// </summary>
	/// <returns>The distance to the player.</returns>
	private float getDistanceToPlayer() {
		// Needs player, which only Follow(true) sets.
		return transform.position.y - player.transform.position.y;
	}
}

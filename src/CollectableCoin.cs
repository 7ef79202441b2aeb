using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CollectableCoin : MonoBehaviour {

	[SerializeField]
	private AudioClip soundCollect = null;
	private MoneyManager moneyManager = null;

	void Start() {
		// Needs an object tagged GameManager with a MoneyManager when the coin starts.
		moneyManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<MoneyManager>();
	}

	void Update() {

	}

	/// <summary>
	/// Play the sound and add money as soon as the player collides with this object.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Player") {
			if (PlayerPrefs.GetInt("useSoundEffects", 1) == 1) {
				// PlayClipAtPoint uses a temporary source, so the sound outlives the Destroy
				// below.
				AudioSource.PlayClipAtPoint(soundCollect, this.transform.position);
			}
			moneyManager.addMoney(1);
			Destroy(gameObject);
		}
	}
}

/*
 * Clones this background tile height units above itself, at x and z zero, when the player enters
 * its trigger, and has the clone destroy the tile it came from once the player leaves the clone.
 */
using UnityEngine;

public class BackgroundDuplication : MonoBehaviour {
	[SerializeField]
	private float height = 0f;
	private GameObject creator = null;
	private bool duplicated = false;

	/// <summary>
	/// Sets the object of which this object was created.
	/// </summary>
	/// <param name="creator">Creator.</param>
	public void setCreator(GameObject creator) {
		this.creator = creator;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Player" && !duplicated) {
			GameObject duplicate = Instantiate(gameObject, new Vector3(0, gameObject.transform.position.y + height, 0), Quaternion.identity);
			BackgroundDuplication bd = duplicate.GetComponent<BackgroundDuplication>();
			bd.setCreator(gameObject);

			// Keeps this tile from spawning a second clone if the player enters again.
			duplicated = true;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.tag == "Player" && creator) {
			Destroy(creator);
		}
	}
}

/*
 * Scrolls this object along its own y axis at ySpeed units per second while setIsMoving has
 * switched it on; reset stops it and restores its starting local position.
 */
using UnityEngine;

public class BackgroundMovement : MonoBehaviour {
	private bool isMoving = false;
	private Vector3 startingPos;
	[SerializeField]
	private float ySpeed = -0.1f;

	void Start() {
		startingPos = transform.localPosition;
	}

	void Update() {
		if (isMoving) {
			transform.Translate(new Vector3(0, ySpeed * Time.deltaTime, 0));
		}
	}

	public void setIsMoving(bool move) {
		isMoving = move;
	}

	public void reset() {
		isMoving = false;
		transform.localPosition = startingPos;
	}
}

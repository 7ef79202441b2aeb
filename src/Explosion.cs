using UnityEngine;

public class Explosion : MonoBehaviour {

	/// <summary>
	/// Destroys this Game Object at the end of the exlosion animation.
	/// </summary>
	public void DestroyOnAnimationEnd() {
		// Removes the whole GameObject at the end of the explosion clip.
		Destroy(gameObject);
	}
}

using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatedGUIElement : MonoBehaviour {
	[SerializeField]
	private string animFadein = null;
	[SerializeField]
	private string animFadeout = null;
	[SerializeField]
	private bool isShown = false;

	/// <summary>
	/// Shows or hides this element.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	/// <param name="animate">If set to <c>true</c> animate.</param>
	public void Show(bool show, bool animate = true) {
		// Repeating the current state does nothing, so a running animation is not restarted.
		if (show != isShown) {
			isShown = show;
			Animator anim = GetComponent<Animator>();
			if (anim) {
				// Speed 1000 makes the clip finish almost at once, jumping to its end state.
				anim.speed = animate ? 1 : 1000;
				anim.Play(show ? animFadein : animFadeout);
			}
		}
	}
}

/*
 * Wraps one unlock marker. StartUnlockAnimation activates it and restarts its Animator in the
 * UnlockIdle state. The other methods toggle the marker object or its inner image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockController : MonoBehaviour {
	public Animator UnlockAnimator;
	public Image Unlock;

	public void StartUnlockAnimation () {
		this.gameObject.SetActive (true);
		// Rebind resets the Animator, so each call starts UnlockIdle from a clean state.
		UnlockAnimator.Rebind ();
		UnlockAnimator.Play ("UnlockIdle");
	}

	public void ShowUnlockObject () {
		Unlock.gameObject.SetActive (true);
	}

	public void HideUnlockObject () {
		Unlock.gameObject.SetActive (false);
	}

	public void HideObject () {
		this.gameObject.SetActive (false);
	}
}

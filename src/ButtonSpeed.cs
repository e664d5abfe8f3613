/*
 * Toggles game speed between 1x and 2x. Each toggle keeps Time.timeScale, the header's
 * currentTimeScale and the button sprite in step. InitButtonSpeed shows the button for status 1
 * and hides it for status 2. Any other status hides it and resets speed, flag and sprite to
 * normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSpeed : MonoBehaviour {

	/// <summary>
	/// Only ChangeSpeed reads this flag, so any reset must also restore the sprite and time scale,
	/// as the default branch of InitButtonSpeed does.
	/// </summary>
	bool X2 = false;

	public void InitButtonSpeed (int status) {
		if (status == 1) {
			this.gameObject.SetActive (true);
		} else if (status == 2) {
			this.gameObject.SetActive (false);
		} else {
			this.gameObject.SetActive (false);
			PopupController.Instance.HeaderGame.currentTimeScale = 1;
			Time.timeScale = 1;
			X2 = false;
			// Sprite index 0 is the 1x image and index 1 the 2x image, matching ChangeSpeed.
			GetComponent<Image> ().sprite = ResourcesManager.Instance.ChangeSpeed [0];
		}
	}

	public void ChangeSpeed () {
        
		SoundManager.Instance.PlaySE ("tap_1");
		if (X2 == false) {
			X2 = true;
			GetComponent<Image> ().sprite = ResourcesManager.Instance.ChangeSpeed [1];
			PopupController.Instance.HeaderGame.currentTimeScale = 2;
			// The header's value is written first and then copied into Time.timeScale, so both
			// hold the same value after every tap.
			Time.timeScale = PopupController.Instance.HeaderGame.currentTimeScale;
		} else {
			X2 = false;
			GetComponent<Image> ().sprite = ResourcesManager.Instance.ChangeSpeed [0];
			PopupController.Instance.HeaderGame.currentTimeScale = 1;
			Time.timeScale = PopupController.Instance.HeaderGame.currentTimeScale;
		}
	}
}

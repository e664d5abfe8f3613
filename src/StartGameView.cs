/*
 * Fades a header image's alpha in or out with a tween. When the fade ends, it shows or hides a
 * small background. Two tap handlers call optional callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGameView : MonoBehaviour {
	public Image HeaderImg;

	public GameObject SmallBG;

	public GameObject SmallBGForEnd;

	public OnTap RecruitCb;

	public OnTap WatcherCb;

	public void ShowHeaderImg(bool isShow){
		// The header is activated in both branches, so hiding it only sets its alpha to zero and
		// leaves the object active.
		HeaderImg.gameObject.SetActive (true);
		if (isShow) {
			// Cancelling first keeps an earlier fade still running from overwriting the alpha.
			LeanTween.cancel(HeaderImg.gameObject);
			LeanTween.value(HeaderImg.gameObject,0.0f,1f,0.5f).setOnUpdate(delegate(float val){
				Color newColor = HeaderImg.color;
				newColor.a = val;
				HeaderImg.color = newColor;

			}).setOnComplete(delegate() {
				ShowSmallBG(true);
			});
		} else {
			LeanTween.cancel(HeaderImg.gameObject);

			// The tween runs for zero seconds, so the alpha goes to zero at once and the
			// completion then hides SmallBG.
			LeanTween.value(HeaderImg.gameObject,1f,0,0f).setOnUpdate(delegate(float val){
				Color newColor = HeaderImg.color;
				newColor.a = val;
				HeaderImg.color = newColor;

			}).setOnComplete(delegate() {
				ShowSmallBG(false);
			});
		}
	}

	public void ShowSmallBG(bool isShow){
		SmallBG.gameObject.SetActive (isShow);
	}

	public void TapToRecruit(){
		if (RecruitCb != null) {
			RecruitCb ();
		}
	}

	public void TapToWatcher(){
		if (WatcherCb != null) {
			WatcherCb ();
		}
	}
}

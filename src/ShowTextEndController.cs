/*
 * Plays the ending sequence. After a one-second delay the background fades in, then each text line
 * appears five seconds after the previous one. After a further five-second delay the end image
 * fades in, and only then can a tap close it. TapToClose restores the header, hides the ending
 * objects, clears the header's ending flag and opens a notification popup.
 */
using UnityEngine;
using MitaVik;
using AnimationExtensions;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShowTextEndController : MonoBehaviour {
	
	public Image EndText;
	public List<GameObject> listText;
	private bool isShowText = false;
	public CallBack closeEnding;
	public bool canTap;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowEndingText () {
		canTap = false;
		// Alpha is tweened toward 1.5 over two seconds, so it passes 1 about 1.33 seconds in.
		LeanTween.value (this.gameObject, 0, 1.5f, 2f).setOnUpdate ( (float value) => {
			Image bg = this.gameObject.GetComponent<Image>();
			Color ColorImg = new Color(bg.color.r, bg.color.g, bg.color.b, value);
			bg.color = ColorImg;   
		}).setOnComplete ( () => {
			InitShowText (0);
		}).setOnStart ( () => {
			this.gameObject.SetActive (true);
		}).setDelay (1);
	}

	public void InitShowText (int i) {
		// The tween only serves as a five-second timer. listText must hold at least one entry,
		// because index 0 is shown unconditionally.
		LeanTween.value (this.gameObject, 0, 1f, 5f).setOnComplete ( () => {
			listText[i].SetActive (true);
			i++;
			if (i < listText.Count) {
				InitShowText (i);
			} else {
				// Runs once, after the last line is shown. The setDelay of 5 adds a pause before
				// the three-second fade.
				LeanTween.value (this.gameObject, 0, 1f, 3f).setOnUpdate ((float value) => {
					Color ColorImg = new Color(EndText.color.r, EndText.color.g, EndText.color.b, value);
					EndText.color = ColorImg;
				}).setOnComplete ( () => {
					canTap = true;
				}).setDelay (5);
			}
		});
	}
		
	/// <summary>
	/// Sets both alphas to zero and hides every line, so the sequence can replay from the start.
	/// </summary>
	public void Reset () {
		this.gameObject.SetActive (true);
		Image bg = this.gameObject.GetComponent<Image>();
		Color ColorImg = new Color(bg.color.r, bg.color.g, bg.color.b, 0);
		bg.color = ColorImg;
		ColorImg = new Color(EndText.color.r, EndText.color.g, EndText.color.b, 0);
		EndText.color = ColorImg;
		foreach (GameObject text in listText) {
			text.SetActive (false);
		}
	}

	public void TapToClose () {
		// Taps are ignored until the end image has finished fading in.
		if (canTap) {
			PopupController.Instance.HeaderGame.gameObject.SetActive (true);
			PopupController.Instance.BgWhiteFull.gameObject.SetActive (false);
			Reset ();
			this.gameObject.SetActive (false);
			PopupController.Instance.ListUnitEnding.SetActive (false);
			StartGameController.Instance.View.SmallBGForEnd.SetActive (false);
			PopupController.Instance.HeaderGame.isEnding = false;
			PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "クリア特典の裏ステージです！\n存分にお楽しみください！", null, null, null, false, false, false, 20, 1.3f, false, 0, false, true, 0, 0, false, true);
		}
	}
}

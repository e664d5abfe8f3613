/*
 * Loops a two-frame sprite animation on one ending unit. InitUnitEnding caches the Image and shows
 * frame 0. ChangeSprite then alternates frames 0 and 1 every 0.33 seconds, resizes to native size
 * each time, and schedules itself again.
 */
using UnityEngine;
using MitaVik;
using AnimationExtensions;
using UnityEngine.UI;


public class UnitEndingController : MonoBehaviour {

	public Sprite[] sprites;
	private Image image;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void InitUnitEnding () {
		image = this.gameObject.GetComponent<Image> ();
		image.sprite = sprites [0];
		ChangeSprite ();
	}

	void ChangeSprite () {
		// The check runs at each restart, so the loop stops once the object is inactive.
		// Restarting it needs a new InitUnitEnding call.
		if (this.gameObject.activeInHierarchy) {
			LeanTween.value (this.gameObject, 0, 1, 0.33f).setOnComplete ( () => {
				image.sprite = sprites [0];
				image.SetNativeSize ();
				LeanTween.value (this.gameObject, 0, 1, 0.33f).setOnComplete ( () => {
					image.sprite = sprites [1];
					image.SetNativeSize ();
					ChangeSprite();
				});
			});
		}
	}

}

using UnityEngine;
using UnityEngine.UI;

public class Reload : MonoBehaviour {

	public Slider slider;
	public bool isReloading;
	// Use this for initialization
	void Start () {
		isReloading = false;
	}
	
	/// <summary>
	/// The slider fills over one second. Until the tween completes, the deck button ignores taps.
	/// If stones drop below numberBall mid-reload, the tween is cancelled with the slider at 0 and
	/// isReloading left true.
	/// </summary>
	public void ReloadImage(int numberBall){
		isReloading = true;
		LeanTween.value (gameObject, 0, 1, 1).setOnUpdate ((float value) => {
			slider.value = value;
			if(Singleton<PopupController>.Instance.FooterGame.NumberStoneRed < numberBall){
				LeanTween.cancel(this.gameObject);
				slider.value = 0;
			}
		}).setOnComplete(()=>{
			isReloading = false;
		});
	}
}

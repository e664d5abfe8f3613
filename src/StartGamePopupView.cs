/*
 * Holds a popup's number and message texts, two arrow images and four callbacks. Each tap handler
 * calls its callback when one is assigned; with no callback assigned, the tap does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGamePopupView : MonoBehaviour {
	public Text Number;

	public Text Message;

	public Image ArrowBack;

	public Image ArrowCome;

	public OnTap BackCB;

	public OnTap ComeCB;
	
	public CallBack NoCB;

	public RectTransform noRect;

	public CallBack YesCB;

	public RectTransform yesRect;

	public void SetNumberText(string input){
			
		Number.text = input;
			
	}

	public void SetMessageText(string input){
		
		Message.text = input;
	}

	public void SetArrowBack(Sprite input){
		
		ArrowBack.sprite = input;
	}

	public void SetArrowCome(Sprite input){
		
		ArrowCome.sprite = input;
	
	}

	public void TapToBack(){
		if (BackCB != null) {
			BackCB ();
		}
	}

	public void TapToCome(){
		if (ComeCB != null) {
			ComeCB ();
		}

	}

	/// <summary>
	/// Only the No tap plays a sound, and it plays only when NoCB is set, before the callback runs.
	/// </summary>
	public void TapToNo(){
		if (NoCB != null) {
			Singleton<SoundManager>.Instance.PlaySE ("tap_2");
			NoCB ();
		}
	}
		
	public void TapToYes(){
		if (YesCB != null) {
			YesCB ();
		}
	}
}

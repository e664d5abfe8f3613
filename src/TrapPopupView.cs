/*
 * Fills a trap popup that has six fixed slots, together with an area-level image and title and
 * message texts. Each slot has a decoy image, a lock icon and an unlock icon. Callers pass a list
 * of traps to fill the decoy images and switch each slot's icons by index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class TrapPopupView : MonoBehaviour {
	public Image ImgAreaLevel;

	public Text TxtDecoyTitle;

	public Text TxtDecoyMessage;

	public Image ImgDecoy0;

	public Image ImgDecoy1;

	public Image ImgDecoy2;

	public Image ImgDecoy3;

	public Image ImgDecoy4;

	public Image ImgDecoy5;

	public Image UnlockIcon0;

	public Image UnlockIcon1;

	public Image UnlockIcon2;

	public Image UnlockIcon3;

	public Image UnlockIcon4;

	public Image UnlockIcon5;

	public Image LockIcon0;

	public Image LockIcon1;

	public Image LockIcon2;

	public Image LockIcon3;

	public Image LockIcon4;

	public Image LockIcon5;

	public void SetImgAreLevel(Sprite sp){
		
		ImgAreaLevel.sprite = sp;
		// SetNativeSize resizes the image to the new sprite's pixel size, so differently sized
		// area images keep their own proportions.
		ImgAreaLevel.SetNativeSize ();
	}

	public void SetTxtDecoyTitle(string output){
		
		TxtDecoyTitle.text = output;
	}

	public void SetTxtDecoyMessage(string output){
		
		TxtDecoyMessage.text = output;
	
	}

	public void SetImgDecoy(List<AnimationTrap> listDecoy){
	
		// Slot i gets the first icon sprite of entry i. With 8 entries, slots 0 to 5 are filled
		// and entries 6 and 7 match no case, so they are skipped. With 2 entries, slots 2 to 5
		// keep the sprites they had before.
		for (int i = 0; i < listDecoy.Count; i++) {
			switch (i) {
			case 0:
				ImgDecoy0.sprite = listDecoy [0].IconTrap [0];
				ImgDecoy0.SetNativeSize();
				break;
			case 1:
				ImgDecoy1.sprite = listDecoy [1].IconTrap [0];
				ImgDecoy1.SetNativeSize();
				break;
			case 2:
				ImgDecoy2.sprite = listDecoy [2].IconTrap [0];
				ImgDecoy2.SetNativeSize();
				break;
			case 3:
				ImgDecoy3.sprite = listDecoy [3].IconTrap [0];
				ImgDecoy3.SetNativeSize();
				break;
			case 4:
				ImgDecoy4.sprite = listDecoy [4].IconTrap [0];
				ImgDecoy4.SetNativeSize();
				break;
			case 5:
				ImgDecoy5.sprite = listDecoy [5].IconTrap [0];
				ImgDecoy5.SetNativeSize();
				break;
			
			}
		}
	}

	public void ShowLock(int index, bool isShow){
		
		// An index outside 0 to 5 matches no case and does nothing. Lock and unlock icons are
		// switched by separate calls, so the caller decides which of the two appear.
		switch (index) {
		case 0:
			LockIcon0.gameObject.SetActive(isShow);
			break;
		case 1:
			LockIcon1.gameObject.SetActive(isShow);
			break;
		case 2:
			LockIcon2.gameObject.SetActive(isShow);
			break;
		case 3:
			LockIcon3.gameObject.SetActive(isShow);
			break;
		case 4:
			LockIcon4.gameObject.SetActive(isShow);
			break;
		case 5:
			LockIcon5.gameObject.SetActive(isShow);
			break;
		}
	}

	public void ShowUnlock(int index, bool isShow){
		
		switch (index) {
		case 0:
			UnlockIcon0.gameObject.SetActive(isShow);
			break;
		case 1:
			UnlockIcon1.gameObject.SetActive(isShow);
			break;
		case 2:
			UnlockIcon2.gameObject.SetActive(isShow);
			break;
		case 3:
			UnlockIcon3.gameObject.SetActive(isShow);
			break;
		case 4:
			UnlockIcon4.gameObject.SetActive(isShow);
			break;
		case 5:
			UnlockIcon5.gameObject.SetActive(isShow);
			break;
		}
	}
}

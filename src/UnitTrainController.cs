/*
 * Plays the training result for one unit. The game is paused, an experience bar fills over two
 * seconds, the gained number rises, and a level-up animation plays when the room's record flags a
 * level-up. Each step starts from the completion of the previous tween. The last step clears the
 * room's training and level-up flags, restores preparation mode and then calls the finish callback
 * passed to InitUnitTrain.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitTrainController : MonoBehaviour
{
	public LevelAnimation LevelUp;
	public UnitAnimation UnitIcon;
	public Slider SliderExp;
	public Text NumberExp;
	public GameObject NumberObject;
	Vector2 TextPos = new Vector2(40, 50);
	int RoomID, ExpReceive;
	/// <summary>
	/// roomID and unitID are 1-based indexes into the room data list and the unit resource list.
	/// </summary>
	public void InitUnitTrain (int roomID, int unitID, int level, int exp, int skill, CallBack finishCb) {
		// active game object
		gameObject.SetActive (true);
		//dung game
		AppMannager.Mode = PlayMode.Pause;
		RoomID = roomID;
		ExpReceive = exp;
		FinishCb = finishCb;
		UnitIcon.StartUnitAnimation (ResourcesManager.Instance.UnitList [unitID - 1].UnitLevel [skill]);
		SetText (ExpReceive);
		//chay slider
		SliderExp.value = 0;
		SetSlider ();
	}

	public void SetText(int exp) {
		NumberExp.text = string.Empty + exp;
		NumberExp.gameObject.GetComponent<RectTransform> ().anchoredPosition = TextPos;
		NumberExp.gameObject.SetActive (false);
	}

	public void SetSlider () {
		LeanTween.value (gameObject, 0, 1, 2).setOnUpdate ((float value) => {
			SliderExp.value = value;
		}).setOnComplete (() => {
			ShowTextNumber ();
		});
	}

	public void ShowTextNumber() {
		// An amount of exactly 50 plays the "training" sound; any other amount plays "training_h".
		if (ExpReceive == 50) {
			SoundManager.Instance.PlaySE ("training");
		} else {
			SoundManager.Instance.PlaySE ("training_h");
		}
		NumberExp.gameObject.SetActive (true);
		LeanTween.moveLocalY (NumberObject, 80, 0.5f).setEase (LeanTweenType.easeOutQuart).setOnComplete (ShowLevelUp);
	}

	public void ShowLevelUp() {
		LeanTween.value (gameObject, 0, 1, 0.5f).setOnComplete (()=>{

			NumberExp.gameObject.SetActive(false);
			if (LocalStorage.ListRoomData [RoomID - 1].UnitLevelUp == 1) {
				//show level up animation
				LevelUp.StartLevelAnimation ();
				SoundManager.Instance.PlaySE ("levelup");
			} else {
				LevelUp.CloseLevelAnimation ();
			}
			// Without a level-up the final wait is zero seconds, so cleanup follows at once; with
			// one it waits one second for the animation.
			float time = 0;
			if (LocalStorage.ListRoomData [RoomID - 1].UnitLevelUp == 1) {
				time = 1f;
			}
			LeanTween.value (gameObject, 0, 1, time).setOnComplete (()=>{
				LocalStorage.ChangeUnitTrain (RoomID, false);
				LocalStorage.DeleteUnitLevelUp ();
				HideUnitTrain ();
				if (FinishCb != null) {
					FinishCb ();
				}
			});
		});
	}

	/// <summary>
	/// Set in InitUnitTrain and invoked once after the whole sequence finishes; a null callback is
	/// skipped.
	/// </summary>
	CallBack FinishCb;
	public void HideUnitTrain() {
		LevelUp.CloseLevelAnimation ();
		AppMannager.Mode = PlayMode.Prepair;
		if (TutorialController.IsTutorial) {
			PopupController.Instance.tutorial.InitPartTutorial ();
		}

		gameObject.SetActive (false);
	}
}

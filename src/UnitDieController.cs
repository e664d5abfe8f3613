/*
 * Shows one dead unit as an icon with a two-digit level, and lets the player tap it to move that
 * unit into a free grave slot in local storage. InitUnitDie copies the unit's fields and wires the
 * view's tap callback to GoToInter. GoToInter records this object's list index in
 * AppMannager.Instance.IndexUnitDie and opens a confirmation popup. Confirming runs
 * InterUnitEnterGrave, which either writes the grave or, when no slot is free, opens grave
 * selection; cancelling resets the index to -1. Each placed unit lowers numberUnitNotYetGoToGrave,
 * and reaching zero shows the banner ad.
 */
using UnityEngine;

[RequireComponent(typeof(UnitDieView))]
public class UnitDieController : MonoBehaviour
{
	public UnitDieView View;
	private UnitLevelResources TempUnitRs;
	private UnitDieData MainData;
	private int unitID, unitLevel, unitExp, unitRank, unitSize, unitLevelSkill;
	private string unitNewName, unitCurrentName, nameLevel;
	public int indexInListUnitDie;

	/// <summary>
	/// InitUnitDie must run before any tap, since GoToInter and InterUnitEnterGrave read the fields
	/// copied here. unitID is 1-based, so the resource lookup subtracts one, and the skill level
	/// picks the icon variant.
	/// </summary>
	public void InitUnitDie (UnitDieData unitDieData, Vector2 pos, int index) {
		ShowUnitDie (true);
		MainData = unitDieData;
		unitID = MainData.UnitDieID;
		unitLevel = MainData.UnitDieLevel;
		unitExp = MainData.UnitDieExp;
		unitRank = MainData.UnitRank;
		unitSize = MainData.UnitSize;
		unitLevelSkill = MainData.UnitLevelSkill;
		unitNewName = MainData.UnitNewName;
		unitCurrentName = AppMannager.GetUnitCurrentName (unitNewName);
		indexInListUnitDie = index;
		TempUnitRs = ResourcesManager.Instance.UnitList[unitID - 1].UnitLevel[MainData.UnitLevelSkill];
		View.SetUnitIcon (TempUnitRs);
		View.SetPositionUnitDie (pos);
		// Pads the level to two digits: level 7 gives "07" and level 12 gives "12", while levels
		// above 99 keep all their digits.
		if (unitLevel > 9) {
			nameLevel = string.Empty + unitLevel;
		} else {
			nameLevel = "0" + unitLevel;
		}
		View.SetNumberStone (nameLevel);
		View.UnitDieCb = GoToInter;
	}

	public void GoToInter() {
		AppMannager.Instance.IndexUnitDie = indexInListUnitDie;
		PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, unitCurrentName + "Lv." + nameLevel + "の墓を建てますか？", null, HidePopupNotification, InterUnitEnterGrave);
	}

	public void InterUnitEnterGrave() {
		// A result of 0 means no grave is empty. Otherwise the value is a 1-based grave id, which
		// is why the grave is redrawn with IdEmty - 1.
		int IdEmty = LocalStorage.GetIdGraveEmtryInList ();
		if (IdEmty == 0) {
			TouchGraveToDelete ();
		} else {
			SoundManager.Instance.PlaySE ("tap_1");
			LocalStorage.ChangeGraveDataInList (IdEmty, MainData.RoomID, unitID, unitLevel, unitExp, unitRank, unitSize, unitLevelSkill, unitNewName);
			StartGameController.Instance.ShowAgainOneGrave (IdEmty - 1);
			PopupController.Instance.GraveShow.CloseGravePopup ();
            AppMannager.Instance.IndexUnitDie = -1;
			PopupController.Instance.HeaderGame.ShowNumberOfGame ();
			// ShowUnitDie(false) also recycles this object, so it needs a new InitUnitDie before
			// it is used again.
			ShowUnitDie (false);
			AppMannager.Instance.numberUnitNotYetGoToGrave--;
			if (AppMannager.Instance.numberUnitNotYetGoToGrave == 0) {
				AppMannager.Instance.adsManager.AdsBanner.Show ();
				if (TutorialController.IsTutorial) {
					PopupController.Instance.tutorial.InitPartTutorial ();
				}
			}
		}
	}

	public void ShowUnitDie(bool isShow) {
		gameObject.SetActive (isShow);
		if (!isShow) {
			gameObject.Recycle ();
		}
	}

	public void HidePopupNotification() {
		AppMannager.Instance.IndexUnitDie = -1;
		PopupController.Instance.NotificationPopup.CloseNotificationPopup ();
	}

	public void GoToBuyStone() {
		PopupController.Instance.OpenOnePopupButton ((int)PopupController.TYPE_POPUP.StonePopup, TrapType.None, null);
	}

	public void CloseNotificationPopup() {
		PopupController.Instance.NotificationPopup.CloseNotificationPopup ();
	}

	public void CloseNotificationPopupAndResetIndexUnitDie() {
		AppMannager.Instance.IndexUnitDie = -1;
		PopupController.Instance.NotificationPopup.CloseNotificationPopup ();
	}

	public void TouchGraveToDelete() {
		PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "お墓がいっぱいです取り壊す墓\n石をタップで選んでください", null, CloseNotificationPopup);
		PopupController.Instance.GraveShow.InitGraveObject ();
	}
}

/*
 * Represents one occupied grave on the map, built from its entry in LocalStorage.ListGraveData.
 * InitUnitTomb loads the dead unit's stats, derives its revival stone cost and its damage, and
 * wires the view tap to GoToRevival. In preparation mode a tap offers revival: RevivalUnitDie
 * checks stones and opens room selection, and SaveUnitRevival then charges the stones, empties the
 * grave record and redraws every grave. While the grave popup is open, a tap offers to demolish
 * the grave instead, or, when a dead unit is waiting (IndexUnitDie not -1), to replace the buried
 * unit with it. During a fight the tomb is hidden after its first enemy contact.
 */
using UnityEngine;

[RequireComponent (typeof (UnitTombView))]
public class UnitTombController : MonoBehaviour
{
	public UnitTombView View;
	private UnitLevelResources TempUnitRs;
	private GraveData graveData;
	public int UnitDamage,	GraveID;
	private int UnitID,	UnitLevel,	UnitExp,	UnitRank,	UnitSize,	numberStone, UnitLevelSkill;
	private string UnitNewName, UnitCurrentName;
	int NumberAttackEnemy;
	const int MaxAttackEnemy = 1;
	private Vector2 position;

	/// <summary>
	/// graveID is 1-based: the storage entry is ListGraveData[graveID - 1], and the same id is
	/// passed back whenever the record is changed.
	/// </summary>
	public void InitUnitTomb (int graveID, Vector2 pos, bool showLevel) {
		//active object
		gameObject.SetActive (true);

		GraveID = graveID;
		position = pos;
		//init data from local storage
		graveData = LocalStorage.ListGraveData [GraveID - 1];
		NumberAttackEnemy = 0;
		UnitID = graveData.UnitDieID;
		UnitLevel = graveData.UnitLevel;
		UnitExp = graveData.UnitExp;
		UnitRank = graveData.UnitRank;
		UnitSize = graveData.UnitSize;
		UnitNewName = graveData.UnitNewName;
		View.ShowLevel (showLevel, UnitLevel);
		UnitCurrentName = AppMannager.GetUnitCurrentName (UnitNewName);
		UnitLevelSkill = graveData.UnitLevelSkill;
		// A grave flagged for free revival costs nothing; otherwise the cost is level + rank +
		// size, so level 5, rank 2 and size 1 give 8 stones.
		if (graveData.FreeStoneRevival == 1) {
			numberStone = 0;
		} else {
			numberStone = UnitLevel + UnitRank + UnitSize;
		}
		// Damage is the stored unit damage tripled, and doubled again for UnitID 4: a base of 10
		// gives 30, or 60 for that unit.
		UnitDamage = AppMannager.GetUnitDamage (UnitNewName);
		UnitDamage *= 3;
		if (UnitID == 4) {
			UnitDamage *= 2;
		}
		TempUnitRs = ResourcesManager.Instance.UnitList[UnitID - 1].UnitLevel[graveData.UnitLevelSkill];
		View.SetUnitIcon (TempUnitRs);
		View.SetPositionUnitTomb (pos);
		View.UnitTombCb = GoToRevival;
	}

	public void GoToRevival() {
        // The two conditions are checked independently, so if both hold, both popup requests are
        // made in this order.
        if (AppMannager.Mode == PlayMode.Prepair) {
            AppMannager.Instance.IsSelectUnit = true;
            PopupController.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                UnitCurrentName + (UnitLevel < 10 ? "Lv.0" + UnitLevel : "Lv." + UnitLevel) + "を復活させますか？", numberStone + "$", HideUnitTomb, RevivalUnitDie);
        }
        if (PopupController.Instance.GraveShow.isActiveAndEnabled) {
            if (AppMannager.Instance.IndexUnitDie == -1) {
                PopupController.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                UnitCurrentName + (UnitLevel < 10 ? "Lv.0" + UnitLevel : "Lv." + UnitLevel) + "の墓を取り壊しますか？", null, null, DeleteGrave);
            } else {
                UnitDieData unit = AppMannager.Instance.ListUnitDieData [AppMannager.Instance.IndexUnitDie];
                PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                    UnitCurrentName + (UnitLevel < 10 ? "Lv.0" + UnitLevel : "Lv." + UnitLevel) + "のお墓を取り壊し\n" + AppMannager.GetUnitCurrentName (unit.UnitNewName) + (unit.UnitDieLevel < 10 ? "Lv.0" + unit.UnitDieLevel : "Lv." + unit.UnitDieLevel) + "のお墓を建てますか？",
                    null, null, ReplaceUnitInGrave);
            }
        }
	}

	public void ReplaceUnitInGrave() {
        SoundManager.Instance.PlaySE("tap_1");
		// IndexUnitDie must still point at the waiting dead unit here; it is reset to -1 only
		// after the grave record and that unit's marker have been updated.
		UnitDieData unit = AppMannager.Instance.ListUnitDieData [AppMannager.Instance.IndexUnitDie];
		LocalStorage.ChangeGraveDataInList (GraveID, unit.RoomID, unit.UnitDieID, unit.UnitDieLevel, unit.UnitDieExp, unit.UnitRank, unit.UnitSize, unit.UnitLevelSkill, unit.UnitNewName);
		StartGameController.Instance.ShowAgainOneGrave (GraveID - 1);
		StartGameController.Instance.ListUnitDie [AppMannager.Instance.IndexUnitDie].ShowUnitDie (false);
        AppMannager.Instance.IndexUnitDie = -1;
		PopupController.Instance.HeaderGame.ShowNumberOfGame ();
		// Re-initialising at the current anchored position reloads this tomb from the record just
		// written, so it now shows the newly buried unit.
		InitUnitTomb (GraveID, View.RectTrans.anchoredPosition, true);
		AppMannager.Instance.numberUnitNotYetGoToGrave--;
		if (AppMannager.Instance.numberUnitNotYetGoToGrave == 0) {
			AppMannager.Instance.adsManager.AdsBanner.Show ();
		}
	}

	public void RevivalUnitDie() {
		// Stones are only checked here before room selection; they are deducted in SaveUnitRevival
		// once a room is chosen.
		if (LocalStorage.StoneMoney < numberStone) {
			PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？",
				null, HideUnitTomb, GoToBuyStone);
		} else {
            PopupController.Instance.InitTip(UnitCurrentName + "が住む部屋を決めてください", 22, new Vector2(0, 270));
			PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.RoomShowPopup, 0, false, 0, UnitID, UnitLevel, UnitExp, SaveUnitRevival, UnitNewName, 0, UnitLevelSkill);
			if (TutorialController.IsTutorial) {
				PopupController.Instance.tutorial.InitPartTutorial ();
			}
		}
	}

	public void SaveUnitRevival() {
		LocalStorage.StoneMoney -= numberStone;
		PopupController.Instance.HeaderGame.ShowNumberOfGame ();
		// Writing zero fields and an empty name clears the grave slot; every grave is then
		// recycled, shown again and recoloured.
		LocalStorage.ChangeGraveDataInList (GraveID, 0, 0, 0, 0, 0, 0, 0, string.Empty);
		StartGameController.Instance.RecycleAllGrave ();
		StartGameController.Instance.ShowAllGrave ();
		StartGameController.Instance.ShowAgainColorAllGrave (GraveType.Light);
		PopupController.Instance.CloseCurrentPopup ();
		if (TutorialController.IsTutorial) {
			PopupController.Instance.tutorial.InitPartTutorial ();
		}
		gameObject.SetActive (false);
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (AppMannager.Mode != PlayMode.Fight) {
			return;
		}
		if (other.tag == "Enemy") {
			// With MaxAttackEnemy at 1, the first collider tagged "Enemy" in fight mode hides the
			// tomb; the counter is reset only in InitUnitTomb.
			NumberAttackEnemy++;
			if (NumberAttackEnemy == MaxAttackEnemy) {
				gameObject.SetActive (false);
			}
		}
	}

	void DeleteGrave() {
		LocalStorage.ChangeGraveDataInList (GraveID, 0, 0, 0, 0, 0, 0, 0, string.Empty);
		gameObject.SetActive (false);
		//tat cac cai grave co GraveID do di
		foreach (var grave in StartGameController.Instance.ListGrave) {
			if (grave.GraveID == GraveID) {
				grave.gameObject.SetActive (false);
			}
		}
		foreach (var grave in PopupController.Instance.GraveShow.LisTombNew) {
			if (grave.GraveID == GraveID) {
				grave.gameObject.SetActive (false);
			}
		}
	}

	public void HideUnitTomb() {
        AppMannager.Instance.IsSelectUnit = false;
		PopupController.Instance.CloseCurrentPopup ();
	}
	public void GoToBuyStone() {
		// After the stone purchase, the callback closes the current popup, calls GoToGrave on this
		// grave's map object and then GoToRevival on the first entry of ListUnitTomb.
		PopupController.Instance.OpenOnePopupButton ((int)PopupController.TYPE_POPUP.StonePopup, TrapType.None, new CallBack(()=> {
			PopupController.Instance.CloseCurrentPopup ();
			StartGameController.Instance.ListUnitTomb.Clear ();
			StartGameController.Instance.ListGrave [GraveID - 1].GoToGrave ();
			StartGameController.Instance.ListUnitTomb [0].GoToRevival ();
		}));
	}
}

/*
 * Turns a tap on a placement area into placing the chosen trap, either inside a room (saw, shield
 * or demon heal) or at an outside trap slot (rope, bat or wall). InitAreaEnemy or
 * ShowAgainAreaEnemy must run first: they store the trap type and the room or slot data, and wire
 * the view's tap callback to GoToTrapEnemy. The trigger callbacks count tagged colliders
 * overlapping the area. They hide its image while any overlap and block outside-slot placement
 * while occupied.
 */
using UnityEngine;

[RequireComponent(typeof(AreaEnemyView))]
public class AreaEnemyController : MonoBehaviour {

	public AreaEnemyView View;
	/// <summary>
	/// Placement targets set by InitAreaEnemy or ShowAgainAreaEnemy. Either may be null, and
	/// GoToTrapEnemy runs a branch for each one that is set.
	/// </summary>
	RoomData tempRoomData;
	TrapOutRoomData tempTrapOutRoomData;
	TrapType tempTrapType;
	int tempRoomID;
	int trapOutRoomID;
	/// <summary>
	/// Flags handed to ChangeAllTrapOutRoom; the rope, bat and wall flags are recomputed from the
	/// trap type on every outside-slot placement.
	/// </summary>
	bool useTrapRope;
	bool useTrapBat;
	bool useTrapWall;
	bool useTrapDevil;

	/// <summary>
	/// Number of tagged colliders overlapping right now. Only InitAreaEnemy resets it to zero;
	/// ShowAgainAreaEnemy keeps the count.
	/// </summary>
	int numberTrigger;
	bool IsHaveEnemy;
	/// <summary>
	/// Full setup: clears the occupied flag and counter, moves the view, stores the targets and
	/// binds the tap callback.
	/// </summary>
	public void InitAreaEnemy(Vector2 pos,TrapType tempType = TrapType.None, RoomData dataRoom = null, TrapOutRoomData dataTrap = null) {
		IsHaveEnemy = false;
		this.tempTrapType = tempType;
		tempRoomData = dataRoom;
		tempTrapOutRoomData = dataTrap;
		numberTrigger = 0;
		View.SetPositionAreaEnemy(pos);
		View.TrapEnemyCb = new OnTap(GoToTrapEnemy);
	}

	/// <summary>
	/// Rebinds the same area to a new trap type and targets without moving it or resetting the
	/// overlap counter.
	/// </summary>
	public void ShowAgainAreaEnemy(TrapType tempType = TrapType.None, RoomData dataRoom = null, TrapOutRoomData dataTrap = null) {
		IsHaveEnemy = false;
		this.tempTrapType = tempType;
		tempRoomData = dataRoom;
		tempTrapOutRoomData = dataTrap;
		View.TrapEnemyCb = new OnTap(GoToTrapEnemy);
	}
	public void GoToTrapEnemy() {
		// Clears the deck selection before placing, so the chosen trap is consumed by this tap.
		Singleton<PopupController>.Instance.FooterGame.indexDeckSelected = -1;
		if (tempRoomData != null) {
			Singleton<PopupController>.Instance.FooterGame.View.ResetImage();
			// Room IDs are 1-based here: ListRoom and the floor math below both subtract one.
			tempRoomID = tempRoomData.RoomID;
			if (tempTrapType == TrapType.TrapSaw) {
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				LocalStorage.ChangeSawID(tempRoomID, true);
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(3);
				// The equipment refresh is invoked only when a RoomController has registered a
				// delegate.
				if(Singleton<StartGameController>.Instance.ListRoom[tempRoomID-1].GetComponent<RoomController>().updateUnitEquipment != null) {
					Singleton<StartGameController>.Instance.ListRoom[tempRoomID - 1].GetComponent<RoomController>().updateUnitEquipment();
                }
				if (TutorialController.IsTutorial) {
					Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
				}
			}
			if (tempTrapType == TrapType.TrapShield) {
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				LocalStorage.ChangeShieldID(tempRoomID, true);
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(3);
				if (Singleton<StartGameController>.Instance.ListRoom[tempRoomID - 1].GetComponent<RoomController>().updateUnitEquipment != null) {
					Singleton<StartGameController>.Instance.ListRoom[tempRoomID - 1].GetComponent<RoomController>().updateUnitEquipment();
				}
			}
			if (tempTrapType == TrapType.TrapDemon) {
				Singleton<SoundManager>.Instance.PlaySE("heal");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(4);
				UnitController unit;
				// Maps a room ID to a floor and slot, with slot order reversed on even floors. For
				// room 5: floor 4/3=1 (odd), slot (4%3)*2+2=4. For room 1: floor 0 (even), slot
				// (2-0)*2+2=6. For room 3: floor 0, slot (2-2)*2+2=2.
				if ((((tempRoomID - 1) / 3) % 2) == 1) {
					unit = Singleton<StartGameController>.Instance.ListFloor[(tempRoomID - 1) / 3][((((tempRoomID-1) % 3))* 2)+2].unitController;
				}
				else {
					unit = Singleton<StartGameController>.Instance.ListFloor[(tempRoomID - 1) / 3][(((2 - (((tempRoomID - 1) % 3)))) * 2)+2].unitController;
				}
				if (unit != null) {
					// Heals by the support value of ListTrapData[5] at the stored LevelTrapDevil
					// level; nothing happens if the slot has no unit.
					unit.RetryHpByUnitOther(Singleton<LoadJsonGameData>.Instance.GetSupportLevelOfTrap(Singleton<LoadJsonGameData>.Instance.ListTrapData[5],(TrapLevel)LocalStorage.LevelTrapDevil));
				}
			}
			// Once any room trap is placed, every room placement area is hidden and the footer
			// buttons come back.
			Singleton<StartGameController>.Instance.HideAllAreaTrapRoom();
			Singleton<PopupController>.Instance.ShowAgainButtonFooter();
		}

		// This branch is independent of the room branch and is skipped while a tagged collider
		// still overlaps the area.
		if (tempTrapOutRoomData != null && !IsHaveEnemy) {
			Singleton<PopupController>.Instance.FooterGame.View.ResetImage();
			trapOutRoomID = tempTrapOutRoomData.TrapOutRoomID;
			if (tempTrapType == TrapType.TrapRope) {
				useTrapRope = true;
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(2);
			}
			else {
				useTrapRope = false;
			}

			if (tempTrapType == TrapType.TrapBat) {
				useTrapBat = true;
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(2);
			}
			else {
				useTrapBat = false;
			}
			if (tempTrapType == TrapType.TrapWall) {
				useTrapWall = true;
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(2);
			}
			else {
				useTrapWall = false;
			}
			// Passes the slot ID with the flags; at most one of rope, bat and wall is true,
			// because each is set from the same trap type.
			Singleton<AppMannager>.Instance.ChangeAllTrapOutRoom(trapOutRoomID, useTrapRope, useTrapBat, useTrapWall, useTrapDevil);
			Singleton<StartGameController>.Instance.HideAllAreaTrapEnemy();
			Singleton<StartGameController>.Instance.HideAllAreaTrapRope();
			// Shows the enemy-side trap visual for this slot, whichever of the three types was
			// placed.
			Singleton<StartGameController>.Instance.BodyGame.ShowTrapEnemyByID(trapOutRoomID);
			Singleton<PopupController>.Instance.ShowAgainButtonFooter();
		}
	}

	public void ShowAreaEnemy(bool isShow) {
		gameObject.SetActive(isShow);
	}

	private void OnTriggerEnter2D(Collider2D other) {
		// Only these three tags count toward occupancy; other colliders are ignored.
		if (other.tag == "Enemy" || other.tag == "Mao" || other.tag == "Trap") {
			IsHaveEnemy = true;
			numberTrigger++;
			this.transform.GetComponent<UnityEngine.UI.Image>().enabled = false;
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "Enemy" || other.tag == "Mao" || other.tag == "Trap") {
			numberTrigger--;
			// The image comes back only when the last counted collider leaves. With two
			// overlapping enemies, the first exit brings the count from 2 to 1 and the area stays
			// hidden.
			if (numberTrigger == 0) {
				IsHaveEnemy = false;
				this.transform.GetComponent<UnityEngine.UI.Image>().enabled = true;
			}
		}
	}
}

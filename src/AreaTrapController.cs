/*
 * Handles a tap on an outside trap slot's placement area for rope, bat or wall traps. It records
 * the choice through ChangeAllTrapOutRoom, hides all placement areas and shows the placed trap.
 * InitAreaTrap or ShowAgainAreTrap must store the trap type and slot data and bind the view's tap
 * callback first. Overlap with a TrapRope collider only toggles the image and does not block
 * placement.
 */
using UnityEngine;

[RequireComponent(typeof(AreaTrapView))]
public class AreaTrapController : MonoBehaviour {

	public AreaTrapView View;
	TrapOutRoomData tempTrapOutRoomData;
	TrapType tempTrapType;
	int trapOutRoomID;
	bool useTrapRope;
	bool useTrapBat;
	bool useTrapWall;
	bool useTrapDevil;
	/// <summary>
	/// Positions the area, stores the trap type and slot, and binds GoToTrap as the view's tap
	/// callback.
	/// </summary>
	public void InitAreaTrap(Vector2 pos, TrapType tempType, TrapOutRoomData dataTrap = null) {
		this.tempTrapType = tempType;
		tempTrapOutRoomData = dataTrap;
		View.SetPositionAreaTrap(pos);
		View.TrapRopeCb = new OnTap(GoToTrap);
	}

	/// <summary>
	/// Rebinds to a new type and slot without moving the area.
	/// </summary>
	public void ShowAgainAreTrap(TrapType tempType, TrapOutRoomData dataTrap = null)
	{
		this.tempTrapType = tempType;
		tempTrapOutRoomData = dataTrap;
		View.TrapRopeCb = new OnTap(GoToTrap);
	}
	public void GoToTrap() {
		// With no slot data the tap does nothing, and the deck selection is left as it was.
		if (tempTrapOutRoomData != null) {
			Singleton<PopupController>.Instance.FooterGame.indexDeckSelected = -1;
			Singleton<PopupController>.Instance.FooterGame.View.ResetImage();
			trapOutRoomID = tempTrapOutRoomData.TrapOutRoomID;
			if (tempTrapType == TrapType.TrapRope) {
				useTrapRope = true;
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(2);
				// The tutorial advances for rope and bat placements but not for wall.
				if (TutorialController.IsTutorial) {
					Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
				}
			}	else {
				useTrapRope = false;
			}

			if (tempTrapType == TrapType.TrapBat) {
				useTrapBat = true;
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(2);
				if (TutorialController.IsTutorial) {
					Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
				}
			}	else {
				useTrapBat = false;
			}
			if (tempTrapType == TrapType.TrapWall) {
				useTrapWall = true;
				Singleton<SoundManager>.Instance.PlaySE("trap_put");
				Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(2);
			}	else {
				useTrapWall = false;
			}
			Singleton<AppMannager>.Instance.ChangeAllTrapOutRoom(trapOutRoomID, useTrapRope, useTrapBat, useTrapWall, useTrapDevil);
			Singleton<StartGameController>.Instance.HideAllAreaTrapEnemy();
			Singleton<StartGameController>.Instance.HideAllAreaTrapRope();
			// Always shows the rope-side visual for the slot, whichever of the three types was
			// chosen.
			Singleton<StartGameController>.Instance.BodyGame.ShowTrapRopeByID(trapOutRoomID);
			Singleton<PopupController>.Instance.ShowAgainButtonFooter();
		}
	}

	public void ShowAreaTrap(bool isShow) {
		gameObject.SetActive(isShow);
	}
	/// <summary>
	/// Enter and exit are not counted, unlike the enemy area. The first TrapRope exit re-enables
	/// the image even if another TrapRope collider still overlaps it.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "TrapRope") {
			this.transform.GetComponent<UnityEngine.UI.Image>().enabled = false;
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "TrapRope") {
			this.transform.GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
	}
}

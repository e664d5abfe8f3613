/// <summary>
/// Popup ids, stored as ints in AppMannager.CurrentMainPopup; 0 there means no popup.
/// </summary>
public partial class PopupController {

	public enum TYPE_POPUP {
		TrapAllTypePopup = 1,
		TrapLadderPopup = 2,
		TrapPitPopup = 3,
		TrapGolemPopup = 4,
		TrapPlantPopup = 5,
		TrapMushroomPopup = 6,
		StonePopup = 7,
		ResultPopup = 8,
		SelectUnitPopup = 9,
		NotificationPopup = 10,
		RoomPopup = 11,
		SettingPopup = 12,
		SalePopup = 13,
		RoomShowPopup = 14,
		LevelPopup = 15,
		StartPopup = 16,
		PetPopup = 17,
		PausePopup = 18,
		UnitFriendPopup = 19,
		WatcherPopup = 20,
		HeaderPopup = 21,
		FooterPopup = 22
	}
}

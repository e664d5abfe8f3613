/// <summary>
/// Popup ids under the names some callers use; each equals a PopupController.TYPE_POPUP id.
/// </summary>
public static class PopupType {

	public const int NORMAL_2_BUTTON = (int)PopupController.TYPE_POPUP.NotificationPopup;
	public const int ROOM_SHOW = (int)PopupController.TYPE_POPUP.RoomShowPopup;
	public const int SHOP_NORMAL = (int)PopupController.TYPE_POPUP.StonePopup;
	// Reopens the room popup after a gem purchase; the room index is passed with it.
	public const int SALE = (int)PopupController.TYPE_POPUP.RoomPopup;
}

/// <summary>
/// The footer buttons' popups.
/// </summary>
public static class PopupName {

	public const int BUSH = (int)PopupController.TYPE_POPUP.TrapAllTypePopup;
	public const int STOME = (int)PopupController.TYPE_POPUP.TrapLadderPopup;
	public const int WAX = (int)PopupController.TYPE_POPUP.TrapPitPopup;
	public const int PIPE = (int)PopupController.TYPE_POPUP.TrapGolemPopup;
	public const int CHAIR = (int)PopupController.TYPE_POPUP.TrapPlantPopup;
	public const int BARREL = (int)PopupController.TYPE_POPUP.TrapMushroomPopup;
	public const int BUY = (int)PopupController.TYPE_POPUP.StonePopup;
	public const int OTHER = (int)PopupController.TYPE_POPUP.SettingPopup;
}

/// <summary>
/// The popups of the room-show flow.
/// </summary>
public static class HomePopup {

	public const int LinkToUnitPopup = (int)PopupController.TYPE_POPUP.RoomPopup;
	public const int ErrorFireUnit = (int)PopupController.TYPE_POPUP.NotificationPopup;
	public const int ListUnitToLinkPopup = (int)PopupController.TYPE_POPUP.SelectUnitPopup;
}

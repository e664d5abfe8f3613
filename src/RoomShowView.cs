/*
 * A tappable room whose door and window images are shown with a given sprite or hidden when passed
 * null or nothing; taps go to RoomCb when set, and the room is placed by anchored position.
 */
using UnityEngine;

public class RoomShowView : MonoBehaviour {

    #region Declare gameobject
    public UnityEngine.UI.Image DoorIcon;
    public UnityEngine.UI.Image UnitWindow;
    public OnTap RoomCb;
	public RectTransform RecTrans;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetDoorIcon(Sprite sp = null)
    {
        if (sp == null)
        {
            DoorIcon.gameObject.SetActive(false);
        }
        else
        {
            DoorIcon.gameObject.SetActive(true);
            DoorIcon.sprite = sp;
            // Only the door is resized to its sprite; the window keeps its set size, unlike
            // RoomView.SetUnitWindow, which resizes it as well.
            DoorIcon.SetNativeSize();
        }
    }

    public void SetUnitWindow(Sprite sp = null)
    {
        if (sp == null)
        {
            UnitWindow.gameObject.SetActive(false);
        }else
        {
            UnitWindow.gameObject.SetActive(true);
            UnitWindow.sprite = sp;
        }
    }

    #endregion

    #region Function Tap
    public void TapToRoom()
    {
        if (RoomCb != null)
        {
            RoomCb();
        }
    }
    #endregion

    #region function set position
    public void SetPositionRoom(Vector2 pos)
    {
        RecTrans.anchoredPosition = pos;
    }
    #endregion

    #endregion
}

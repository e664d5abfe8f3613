/*
 * A room on the map with door and window sprites, show or hide and window alpha, taps forwarded to
 * RoomCb, anchored placement and a spend label. SetNumberStone both lowers the stored CoinMoney
 * and shows the amount for one second, so each call is a real deduction, not only a display.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RoomView : MonoBehaviour
{

    #region Declare gameobject
    public Image DoorIcon;
    public Image UnitWindow;
	public Text CoinStone;
    public OnTap RoomCb;
	public RectTransform RecTrans;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetDoorIcon(Sprite imageDoor)
    {
        DoorIcon.gameObject.SetActive(true);
        DoorIcon.sprite = imageDoor;
        DoorIcon.SetNativeSize();
    }

    public void SetAlphaForIconUnit(float alpha)
    {
        // Only alpha changes; the copy and reassignment are needed because Color is a struct.
        Color color = UnitWindow.color;
        color.a = alpha;
        UnitWindow.color = color;
    }

    public void SetUnitWindow(Sprite unitWindow = null)
    {
        if (unitWindow == null)
        {
			UnitWindow.gameObject.SetActive(false);
        }
        else
        {
			UnitWindow.gameObject.SetActive(true);
			UnitWindow.sprite = unitWindow;
			UnitWindow.SetNativeSize();
        }
    }

    public void ShowDoorAndWindow(bool isShow)
    {
        DoorIcon.gameObject.SetActive(isShow);
        UnitWindow.gameObject.SetActive(isShow);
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

	#region Function set position
	public void SetPositionRoom(Vector2 pos)
	{
		RecTrans.anchoredPosition = pos;
	}
	#endregion

	#region Fucntion set number coin or stone
	public void SetNumberStone(int number)
	{
		// For 5 the label reads -5# and CoinMoney drops by 5; the header is refreshed right after
		// so it shows the new total.
		CoinStone.text = "-" + number + "#";
		LocalStorage.CoinMoney -= number;
        PopupController.Instance.HeaderGame.ShowNumberOfGame();
		CoinStone.gameObject.SetActive (true);
		// Tweening a dummy value from 0 to 1 over 1 s works as a timer whose completion hides the
		// label again.
		LeanTween.value(this.gameObject,0,1,1).setOnComplete(() => { CoinStone.gameObject.SetActive (false); });
	}

	#endregion

    #endregion
}

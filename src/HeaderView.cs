/*
 * Header with a control and a close button: taps go to ControlCb or CloseCb when set, the control
 * image can be swapped and resized to its sprite, and each button's object can be shown or hidden
 * on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderView : MonoBehaviour {

    #region Declare game Object
    public Image ControlImg;
    public OnTap ControlCb;
    public Image CloseImg;
    public OnTap CloseCb;
    #endregion

    #region Initialization

    #region Function Tap
    public void TapControl()
    {
        if (ControlCb != null)
        {
            ControlCb();
        }
    }

    public void TapClose()
    {
        if (CloseCb != null)
        {
            CloseCb();
        }
    }
    #endregion

    #region Set Image
    public void SetControlImg(Sprite sp)
    {
        ControlImg.sprite = sp;
        ControlImg.SetNativeSize();
    }
    #endregion

    #region Active Object

    public void ShowControlImg(bool isShow)
    {
        ControlImg.gameObject.SetActive(isShow);
    }

    public void ShowCloseImg(bool isShow)
    {
        CloseImg.gameObject.SetActive(isShow);
    }
	
	#endregion

    #endregion
}

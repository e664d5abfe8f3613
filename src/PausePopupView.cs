/*
 * Forwards four popup button taps to assignable delegates and sets the popup's message text. Each
 * tap plays a sound effect just before its delegate runs.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class PausePopupView : MonoBehaviour
{
    public OnTap StopCB, RestartCB;
    public Text Message;
    public OnTap NoCB, YesCB;

    public void SetMessage(string input)
    {
        Message.text = input;
    }

    public void TapToStop()
    {
        if(StopCB != null)
        {
            // The sound plays only when a delegate is assigned, so an unwired button stays silent.
            SoundManager.Instance.PlaySE("window");
            StopCB();
        }
    }

    public void TapToRestart()
    {
        if (RestartCB != null)
        {
            SoundManager.Instance.PlaySE("tap_1");
            RestartCB();
        }
    }

    public void TapToNo()
    {
        if (NoCB != null)
        {
            SoundManager.Instance.PlaySE("tap_2");
            NoCB();
        }
    }

    public void TapToYes()
    {
        if(YesCB != null)
        {
            SoundManager.Instance.PlaySE("tap_1");
            YesCB();
        }
    }
}

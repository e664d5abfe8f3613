/*
 * Controls a sales popup of seven button images, one tap delegate per button, and a close
 * delegate. Buttons 0 to 3 are on/off toggles whose sprite comes from
 * ResourcesManager.Instance.ControlBtn. Buttons 4 to 6 take any sprite the caller supplies. Each
 * TapTo method invokes its delegate only when one is assigned.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class SalesPopupView : MonoBehaviour
{

    public Image Btn0;
    public Image Btn1;
    public Image Btn2;
    public Image Btn3;
    public Image Btn4;
    public Image Btn5;
    public Image Btn6;

    
    public OnTap CloseCb;
    public OnTap BtnCb0,BtnCb1,BtnCb2,BtnCb3,BtnCb4,BtnCb5,BtnCb6;

    public void TapToCloseCb()
    {
        if(null != CloseCb)
        {
            CloseCb();
        }
    }

    

    public void SetBtn0(bool On)
    {
        // On uses ControlBtn entry 6 and off uses entry 7, so ControlBtn must hold at least eight
        // sprites. SetBtn1 to SetBtn3 follow the same rule.
        if (On)
        {
            Btn0.sprite = ResourcesManager.Instance.ControlBtn[6];

        }
        else
        {
            Btn0.sprite = ResourcesManager.Instance.ControlBtn[7];
        }
        
    }
    public void SetBtn1(bool On)
    {
        if (On)
        {
            Btn1.sprite = ResourcesManager.Instance.ControlBtn[6];

        }
        else
        {
            Btn1.sprite = ResourcesManager.Instance.ControlBtn[7];
        }
    }
    public void SetBtn2(bool On)
    {
        if (On)
        {
            Btn2.sprite = ResourcesManager.Instance.ControlBtn[6];

        }
        else
        {
            Btn2.sprite = ResourcesManager.Instance.ControlBtn[7];
        }
    }
    public void SetBtn3(bool On)
    {
        if (On)
        {
            Btn3.sprite = ResourcesManager.Instance.ControlBtn[6];

        }
        else
        {
            Btn3.sprite = ResourcesManager.Instance.ControlBtn[7];
        }
    }

    public void SetBtn4(Sprite sp)
    {
        Btn4.sprite = sp;
    }
    public void SetBtn5(Sprite sp)
    {
        Btn5.sprite = sp;
    }
    public void SetBtn6(Sprite sp)
    {
        Btn6.sprite = sp;
    }


    public void TapToBtn0()
    {
        if(null != BtnCb0)
        {
            BtnCb0();
        }
    }
    public void TapToBtn1()
    {
        if (null != BtnCb1)
        {
            BtnCb1();
        }
    }
    public void TapToBtn2()
    {
        if (null != BtnCb2)
        {
            BtnCb2();
        }
    }
    public void TapToBtn3()
    {
        if (null != BtnCb3)
        {
            BtnCb3();
        }
    }
    public void TapToBtn4()
    {
        if (null != BtnCb4)
        {
            BtnCb4();
        }
    }
    public void TapToBtn5()
    {
        if (null != BtnCb5)
        {
            BtnCb5();
        }
    }
    public void TapToBtn6()
    {
        if (null != BtnCb6)
        {
            BtnCb6();
        }
    }


    public void ShowSaleBtn(bool isShow)
    {
        // Toggles the whole popup's GameObject, not a single button. While it is inactive, none of
        // its buttons receive taps.
        gameObject.SetActive(isShow);
    }
}

/*
 * Shows the detail box of one unit offered for use: images, name, stats, a row of defence blocks,
 * text built by InputRoomData, and choose and cancel delegates. MoveStartUnitBoxImg resets the box
 * to a start position. MoveUnitBoxImg then raises it through three chained LeanTween moves, ending
 * in ShowButtonForUse. That method reveals the action buttons and hides the cancel image when Type
 * is GachaType.Relief. In tutorial mode, it first asks the PopupController's tutorial to set up
 * its current part.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class ShowContinueUnitView : MonoBehaviour
{
    public GameObject UnitBox;
    public Image UnitBoxDetail;
    public RectTransform UnitBoxRectTrans;
    public Image UnitImg;
    public Image RankImg;
    public GameObject ListObjectChange;  // Button waiting after use stone
    public Image CancelImg;

    public Text UnitNameTxt;
    public Text UnitHpTxt;
    public Text UnitAttackTxt;
    public GameObject Rectrangle1, Rectrangle2, Rectrangle3, Rectrangle4;
    public Text UnitSizeTxt;
    public Text UnitLimitTxt;
    public Text UnitSkillTxt;
    public Text UnitDescriptionTxt;
    public Text BonusCoinTxt;
    public GachaType Type;
    public RectTransform btnRentUnit;

    public OnTap ChooseCb;
    public OnTap CancelCb;

    // Set Image
    public void SetUnitBoxImg(Sprite sp)
    {
        UnitBoxDetail.sprite = sp;
    }
    public void SetUnitImg(Sprite sp)
    {
        UnitImg.sprite = sp;
    }
    public void SetRankImg(Sprite sp)
    {
        RankImg.sprite = sp;
    }

    // Set Text 
    public void SetUnitNameTxt(string ouput)
    {
        UnitNameTxt.text = ouput;
    }
    public void SetUnitHpTxt(string ouput)
    {
        UnitHpTxt.text = ouput;
    }
    public void SetUnitAttackTxt(string ouput)
    {
        UnitAttackTxt.text = ouput;
    }
    public void SetUnitDefense(int ouput) {
        // All four are hidden first. Values 1 to 4 light that many blocks from Rectrangle1 up, and
        // any other value, including 0, shows none.
        Rectrangle1.gameObject.SetActive(false);
        Rectrangle2.gameObject.SetActive(false);
        Rectrangle3.gameObject.SetActive(false);
        Rectrangle4.gameObject.SetActive(false);
        switch(ouput) {
            case 1: Rectrangle1.gameObject.SetActive(true);break;
            case 2:Rectrangle1.gameObject.SetActive(true);
                   Rectrangle2.gameObject.SetActive(true);break;
            case 3:Rectrangle1.gameObject.SetActive(true);
                   Rectrangle2.gameObject.SetActive(true);
                   Rectrangle3.gameObject.SetActive(true);break;
            case 4:Rectrangle1.gameObject.SetActive(true);
                   Rectrangle2.gameObject.SetActive(true);
                   Rectrangle3.gameObject.SetActive(true);
                   Rectrangle4.gameObject.SetActive(true);break;
        }
    }

    public void SetUnitSizeTxt(int input)
    {
        UnitSizeTxt.text = InputRoomData.GetUnitSizeTxt(input);
    }

    public void SetUnitLimitTxt(int limit)
    {
        UnitLimitTxt.text = InputRoomData.GetUnitLimitTxt(limit);
    }

    public void SetUnitSkillTxt(string skill)
    {
        UnitSkillTxt.text = InputRoomData.GetUnitSkillTxt(skill);
    }

    public void SetUnitDescriptionTxt(string ouput)
    {
        UnitDescriptionTxt.text = ouput;
    }

    public void SetBonusCoinTxt(string ouput)
    {
        BonusCoinTxt.text = ouput;
    }

    public void TapToChooseCb()
    {
        if(null != ChooseCb)
        {
            ChooseCb();
        }
    }

    public void TapToCancelCb()
    {
        if(null != CancelCb)
        {
            CancelCb();
        }
    }

    public void ShowListObjectChange(bool isShow)
    {
        ListObjectChange.gameObject.SetActive(isShow);
    }

    public void ShowCancelImg(bool isShow)
    {
        CancelImg.gameObject.SetActive(isShow);
    }

    public void ShowButtonForUse()
    {
        // The tutorial is prepared before the buttons appear, so it is in place when they become
        // tappable.
        if(TutorialController.IsTutorial)
        {
            PopupController.Instance.tutorial.InitPartTutorial();
        }
        ShowListObjectChange(true);
        // Relief draws show no cancel image; every other gacha type shows one.
        if(Type == GachaType.Relief)
        {
            ShowCancelImg(false);
        } else
        {
            ShowCancelImg(true);
        }
    }

    public void HideButtonForUse()
    {
        // Hides both the buttons and the cancel image, undoing ShowButtonForUse whatever Type is.
        ShowListObjectChange(false);
        ShowCancelImg(false);
    }

    /// <summary>
    /// Anchored start position for the box. MoveStartUnitBoxImg applies it before the rise, so
    /// repeated shows start from the same place.
    /// </summary>
    Vector2 UnitBoxPos = new Vector2(0, -250);
    public void MoveStartUnitBoxImg()
    {
        UnitBoxRectTrans.anchoredPosition = UnitBoxPos;
    }


    public void MoveUnitBoxImg()
    {
        // Rises to local Y 49 in 0.15 s with ease-out, dips to 42 over 0.06 s in BoxEffect, then
        // returns to 49 over 0.05 s. The buttons appear about 0.26 s after the start.
        LeanTween.moveLocalY(UnitBox.gameObject, 49, 0.15f).setEase(LeanTweenType.easeOutQuad).setOnComplete(BoxEffect);
    }

    

    public void BoxEffect()
    {

        LeanTween.moveLocalY(UnitBox.gameObject, 42, 0.06f).setOnComplete(BoxMoveUpFinal);
    }

    public void BoxMoveUpFinal()
    {
        LeanTween.moveLocalY(UnitBox.gameObject, 49, 0.05f).setOnComplete(ShowButtonForUse);
    }

}

/*
 * Drives one notification popup's widgets. Callers pick a body mode: plain text, a train line with
 * a unit name, a skill line with a stone count, or a share line. They can also fill a coin label,
 * move panels by anchored position, and receive taps through the CloseCb and YesCb delegates. The
 * mode setters share the TextTrain, TextSkill and TextShare objects, so the last mode call wins.
 * The train, skill and share setters also clear ShowText and NumberCoin and hide Insurance, so a
 * later SetShowText or SetNumberCoin call is needed to show them again.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class NotificationPopupView : MonoBehaviour
{

    public Text ShowText;
    public Text NumberCoin;
    public Text Insurance;
    public Text NameUnit;
    public GameObject TextTrain, TextSkill,TextShare,BlackIcon;
    public Text NumberStoneSkill;
    public GameObject Line1;
    public OnTap CloseCb,YesCb;
    public RectTransform RectTransText, RectTransClose, RectTransYes, NotificationRect;


    public Text CoinSmall, StoneSmall;
    public void SetCoinAndStoneSmall(int coinSmall,int stoneSmall)
    {
        // Appends a literal marker after each count, so 5 and 3 become "5#" and "3$".
        CoinSmall.text = coinSmall+"#";
        StoneSmall.text = stoneSmall+"$";
    }



    public void SetShowText(string output)
    {
        TextTrain.SetActive(false);
        TextSkill.SetActive(false);
        TextShare.SetActive(false);
        ShowText.text = output;
    }

    public void SetNumberCoin(string output,Vector2 pos, string message)
    {
        // Null or empty output blanks the coin label and hides Insurance, and the label's anchored
        // position is left where it was.
        if (string.IsNullOrEmpty(output))
        {
            NumberCoin.text = string.Empty;
            Insurance.gameObject.SetActive(false);
        } else
        {
            NumberCoin.text = output;
           
                // Insurance shows only when the amount string is exactly "0$" and the message
                // differs from one specific confirmation text. Because of the short-circuit,
                // message is read only when output is "0$".
                if (output == "0$"&& !message.Equals("魔界石を獲得して魔物を解雇しますか？"))
            
            {
                Insurance.gameObject.SetActive(true);
            }
                else { Insurance.gameObject.SetActive(false); }
                NumberCoin.GetComponent<RectTransform>().anchoredPosition = pos;
            
            
        }
        
    }


    public void SetTextForTrain(string nameUnit){
        // Width grows 15 units per character plus one for the appended bracket. A 4-character name
        // gives 75 wide, and Line1 gets 75 + 250 = 325; height is fixed at 25.
        NameUnit.text = nameUnit+"（";
        NameUnit.rectTransform.sizeDelta = new Vector2(15 * (nameUnit.Length+1),25);
        Line1.GetComponent<RectTransform>().sizeDelta = new Vector2(15 * (nameUnit.Length+1)+250, 25);
        ShowText.text = null ;
        NumberCoin.text = null ;
        Insurance.gameObject.SetActive(false);
        TextSkill.SetActive(false);
        TextShare.SetActive(false);
        TextTrain.SetActive(true);
    }

    public void SetTextUpSkill(string numberStone)
    {
        NumberStoneSkill.text = numberStone;
        ShowText.text =null;
        NumberCoin.text = null;
        Insurance.gameObject.SetActive(false);
        TextTrain.SetActive(false);
        TextShare.SetActive(false);
        TextSkill.SetActive(true);
    }

    public void SetTextShare()
    {
        ShowText.text=null;
        NumberCoin.text=null;
        Insurance.gameObject.SetActive(false);
        TextTrain.SetActive(false);
        TextShare.SetActive(true);
        TextSkill.SetActive(false);
    }

    public void SetPosText(Vector2 pos)
    {
        RectTransText.anchoredPosition = pos;
    }

    public void SetPosClose(Vector2 pos)
    {
        RectTransClose.anchoredPosition = pos;
    }

    public void SetPosYes(Vector2 pos)
    {
        RectTransYes.anchoredPosition = pos;
    }

    public void SetPosNotification(Vector2 pos)
    {
        NotificationRect.anchoredPosition = pos;
    }

    public void SetSizeXBlackIcon(float sizeX,float sizeY)
    {
        // Both zero restores the sprite's native size. A single zero keeps that axis at its
        // current size, so (0, 40) changes only the height.
        if (sizeX == 0 && sizeY == 0)
        {
            BlackIcon.GetComponent<Image>().SetNativeSize();
        }
        else
        {
            BlackIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX == 0 ? BlackIcon.GetComponent<RectTransform>().sizeDelta.x : sizeX, sizeY == 0 ? BlackIcon.GetComponent<RectTransform>().sizeDelta.y : sizeY);
        }
    }


    //  Can Tap
    public void TapToCloseCb()
    {
        // An unassigned delegate makes the tap do nothing.
        if(null != CloseCb)
        {
            CloseCb();
        }
    }

    public void TapToYesCb()
    {
        if(null != YesCb)
        {
            YesCb();
        }
    }

}

/*
 * Drives a gacha selection screen: labels, the mode and box images, two tap delegates, and a box
 * shake animation that ends by revealing a card. StartBoxAnimation stores the reveal callback in
 * ShowCard and starts a coroutine that chains LeanTween moves on BoxGaChaImg. The reveal fires
 * when a tween completes, not when the coroutine ends.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class SelectUnitView : MonoBehaviour
{
    public Text NameGacha;
    public Text OutPutText;
    public Text NumberStoneText;
    public GameObject ListObjectChange; // Button waiting after use stone
    public Image ModeGachaImg;
    public Image BoxGaChaImg;
    public OnTap ChangeGaChaCb;
    public OnTap UseStoneCb;
    public CallBack ShowCard;

    public void SetNameGacha(string outPut)
    {
        NameGacha.text = outPut;
    }

    public void SetOutPutText(string outPut)
    {
        OutPutText.text = outPut;
    }
    public void SetNumberStoneText(string outPut)
    {
        NumberStoneText.text = outPut;
    }

    public  void SetModeGaCha(Sprite sp)
    {
        ModeGachaImg.sprite = sp;
    }

    public  void SetBoxGaCha(Sprite sp)
    {
        BoxGaChaImg.sprite = sp;
    }

    public void TapToChangeGaCha()
    {
        if(null != ChangeGaChaCb)
        {
            ChangeGaChaCb();
        }
    }

    public void TapToUseStone()
    {
        if(null != UseStoneCb)
        {
            UseStoneCb();
        }
    }

    
    public void ShowAllTextForUseStone(bool IsShowObject)
    {
        ListObjectChange.SetActive(IsShowObject);
    }

    public void ShowBoxGacha(bool IsShowObject)
    {
        BoxGaChaImg.gameObject.SetActive(IsShowObject);
    }

    public void StartBoxAnimation(CallBack showCb)
    {
        ShowCard = showCb;
        // The callback must be stored before the coroutine starts, because ShowCardWhenSelect
        // reads ShowCard about 1.53 s later. A second call within that window replaces it.
        StartCoroutine(BoxAnimation());
    }

    public IEnumerator BoxAnimation()
    {
        // Four quick hops: each drops the box to local Y -12 in 0.07 s and brings it back to 0 in
        // another 0.07 s. The 0.14 s waits let each hop finish before the next one starts.
        MoveFirstDownLastUp();
        yield return new WaitForSeconds(0.14f);
        MoveFirstDownLastUp();
        yield return new WaitForSeconds(0.55f);
        MoveFirstDownLastUp();
        yield return new WaitForSeconds(0.14f);
        MoveFirstDownLastUp();
        yield return new WaitForSeconds(0.6f);
        // Final lift to 40 in 0.1 s, starting at 1.43 s. Its completion plays the sound and
        // invokes ShowCard, while MoveDownFinal, started after the 0.1 s wait, brings the box back
        // to 0.
        MoveFirstUpLastDown();
        yield return new WaitForSeconds(0.1f);
        MoveDownFinal();
    }
    

    public void MoveFirstDownLastUp()
    {
        LeanTween.moveLocalY(BoxGaChaImg.gameObject, -12, 0.07f).setOnComplete(MoveUp);
    }

    public void MoveUp()
    {
        LeanTween.moveLocalY(BoxGaChaImg.gameObject, 0, 0.07f);
    }

    public void MoveFirstUpLastDown()
    {
        LeanTween.moveLocalY(BoxGaChaImg.gameObject, 40, 0.1f).setOnComplete(ShowCardWhenSelect);
    }

    public void MoveDownFinal()
    {
        LeanTween.moveLocalY(BoxGaChaImg.gameObject, 0, 0.1f);
    }

    public void ShowCardWhenSelect()
    {
        SoundManager.Instance.PlaySE("gacha");
        // The sound plays even when no callback is set.
        if (null != ShowCard)
        {
            ShowCard();
        }
    }

    public void ShowGachaBtn(bool isShow)
    {
        ModeGachaImg.gameObject.SetActive(isShow);
    }
}

/*
 * Shows an optional fire overlay whose frames come from a sprite array; a null array hides the
 * image and makes frame changes do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireAnimation : MonoBehaviour
{
    public Animator FireAnimator;
    public Image ImgFire;

    Sprite[] TempFireRs;

    bool isRun;

    public void StartFireAnimation(Sprite[] FireRs = null)
    {
        TempFireRs = FireRs;

        if (TempFireRs == null)
        {
            isRun = false;
            ImgFire.gameObject.SetActive(false);
        }
        else
        {
            isRun = true;
            ImgFire.gameObject.SetActive(true);
            ChangeImgFire(0);
            FireAnimator.Rebind();
            FireAnimator.Play("FireIdle", 0, 0);
        }    
    }

    public void ChangeImgFire(int index)
    {
        if (isRun)
        {
            ImgFire.sprite = TempFireRs[index];
            ImgFire.SetNativeSize();
        }
    }

    /// <summary>
    /// Toggles this whole object rather than the fire image that StartFireAnimation shows or hides.
    /// </summary>
    public void ShowFireIcon(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }
}

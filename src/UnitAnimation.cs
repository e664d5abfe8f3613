/*
 * Shows a unit's two-frame idle animation from a level resource, moving optional sword and shield
 * images with the frame; a null resource hides the object and disables frame changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitAnimation : MonoBehaviour
{
    public Animator UnitAnimator;
    public Image ImgUnit;

    UnitLevelResources TempUnitRs;

    bool isRun;
    public Image sword;
    public Image shield;

    public void StartUnitAnimation(UnitLevelResources tempRs = null)
    {
        // The resource is stored before the null check, so ChangeImgUnit reads the new one.
        TempUnitRs = tempRs;
        if (TempUnitRs == null)
        {
            this.gameObject.SetActive(false);
            isRun = false;
            ImgUnit.sprite = null;
        }
        else
        {
            this.gameObject.SetActive(true);
            isRun = true;
            ChangeImgUnit(0);
            UnitAnimator.Rebind();
            UnitAnimator.Play("UnitIdle", 0, 0);
        }
    }

    /// <summary>
    /// Index 0 uses the first image with the sword and shield at their origin, and 1 uses the
    /// second image with both lowered by 5 units. Any other index keeps the current sprite but
    /// still resizes it.
    /// </summary>
    public void ChangeImgUnit(int index)
    {
        if (isRun)
        {
            if (index == 0)
            {
                ImgUnit.sprite = TempUnitRs.UnitImg01;
                if (sword != null)
                {
                    sword.GetComponent<Transform>().localPosition = Vector3.zero;
                }
                if (shield != null)
                {
                    shield.GetComponent<Transform>().localPosition = Vector3.zero;
                }
            }
            if(index == 1)
            {
                ImgUnit.sprite = TempUnitRs.UnitImg02;
                if (sword != null)
                {
                    sword.GetComponent<Transform>().localPosition = new Vector3(0, -5, 0);
                }
                if (shield != null)
                {
                    shield.GetComponent<Transform>().localPosition = new Vector3(0, -5, 0);
                }
            }
            
            ImgUnit.SetNativeSize();
        }
    }
}

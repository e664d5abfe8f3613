/*
 * Animates the Mao image through move, stair and drag animator states, swapping its sprite from a
 * resource and shifting optional sword and shield images with the frame. Unlike EnemyAnimation,
 * the isRun, isStair and isDrag guards are only set true here, so they block a state only when
 * changed from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaoAnimation : MonoBehaviour
{
    public Animator MaoAnimator;
    public Image ImgMao;

    MaoResources TempMaoRs;

    public bool isRun;
    public bool isStair;
    public bool isDrag;

    /// <summary>
    /// InitMaoAnimation does not set this. MaoStairAnimation turns it on, and outside code turns it
    /// off to stop the jitter.
    /// </summary>
    public bool isVibrate;
    public Image swordForEnding;
    public Image shieldForEnding;

    public void InitMaoAnimation(MaoResources Rs)
    {
        TempMaoRs = Rs;
        isRun = true;
        isStair = true;
        isDrag = true;    
    }

    public void MaoMoveAnimation()
    {
        if (isRun)
        {
            MaoAnimator.Rebind();
            MaoAnimator.Play("MaoIdle", 0, 0);
        }
    }

    /// <summary>
    /// Each call past the guard restarts the state and starts another jitter loop of 0.06-second
    /// steps between local Y 2.4 and -1.2.
    /// </summary>
    public void MaoStairAnimation()
    {
        if (isStair)
        {
            MaoAnimator.Rebind();
            MaoAnimator.Play("MaoDownIdle", 0, 0);

            isVibrate = true;
            VibrateBoss();
        }
    }

    public void VibrateBoss()
    {
        if (isVibrate)
        {
            LeanTween.moveLocalY(ImgMao.gameObject, 2.4f, 0.06f).setOnComplete(MoveIconDown);
        }
        else
        {
            LeanTween.moveLocalY(ImgMao.gameObject, 0f, 0);
        }
    }

    void MoveIconDown()
    {
        if (isVibrate)
        {
            LeanTween.moveLocalY(ImgMao.gameObject, -1.2f, 0.06f).setOnComplete(VibrateBoss);
        }
        else
        {
            LeanTween.moveLocalY(ImgMao.gameObject, 0f, 0);
        }
    }

    public void MaoDragAnimation()
    {
        if (isDrag)
        {
            MaoAnimator.Rebind();
            MaoAnimator.Play("MaoDragIdle", 0, 0);
        }
    }

    /// <summary>
    /// Frame 0 puts the sword and shield at their local origin, and every other frame lowers them
    /// by 5 units; either image may be unassigned.
    /// </summary>
    public void ChangeImgMao(int index)
    {
        ImgMao.sprite = TempMaoRs.MaoIcon[index];
        ImgMao.SetNativeSize();
        if (index == 0)
        {
            if(swordForEnding != null)
            {
                swordForEnding.GetComponent<Transform>().localPosition = Vector3.zero;
            }
            if (shieldForEnding != null)
            {
                shieldForEnding.GetComponent<Transform>().localPosition = Vector3.zero;
            }
        }
        else
        {
            if (swordForEnding != null)
            {
                swordForEnding.GetComponent<Transform>().localPosition = new Vector3(0, -5, 0);
            }
            if (shieldForEnding != null)
            {
                shieldForEnding.GetComponent<Transform>().localPosition = new Vector3(0, -5, 0);
            }
        }
    }

    public void ChangeImgStairMao()
    {
        ImgMao.sprite = TempMaoRs.MaoIcon[2];
        ImgMao.SetNativeSize();
    }

    /// <summary>
    /// Unlike ChangeImgMao, this leaves the sword and shield where they are.
    /// </summary>
    public void ChangeImgDrag(int index)
    {
        ImgMao.sprite = TempMaoRs.MaoIcon[index];
        ImgMao.SetNativeSize();
    }

    public void ShowMaoObject(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }
}

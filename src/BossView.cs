/*
 * Drives the boss sprite by handing resources to the MaoAnimation, switching between its move,
 * stair and drag animations, and placing and flipping the RectTransform. Each animation call also
 * rewrites the MaoAnimation's isRun, isStair, isDrag and isVibrate flags, so right after a call
 * those flags show which of the three actions was started here.
 */
using UnityEngine;
using DG.Tweening;

public class BossView : MonoBehaviour {

    #region Declare gameobject
    public MaoAnimation BossIcon;
    public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetBossIcon(MaoResources maoRs)
    {
        BossIcon.InitMaoAnimation(maoRs);
    }
    #endregion

    #region Function Set Action animation
    public void MoveMaoAnimation()
    {
        BossIcon.MaoMoveAnimation();
        // Each action sets its own flag false and the other two true; Move and Drag also clear
        // isVibrate, while Stair leaves isVibrate as it was.
        BossIcon.isRun = false;
        BossIcon.isStair = true;
        BossIcon.isDrag = true;
        BossIcon.isVibrate = false;
    }

    public void StairMaoAnimation()
    {
        BossIcon.MaoStairAnimation();
        BossIcon.isRun = true;
        BossIcon.isStair = false;
        BossIcon.isDrag = true;
    }

    public void DragAnimation()
    {
        BossIcon.MaoDragAnimation();
        BossIcon.isRun = true;
        BossIcon.isStair = true;
        BossIcon.isDrag = false;
        BossIcon.isVibrate = false;
    }

    #endregion

    #region Function Set Position
    public void SetPositionBossObject(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Function Set default Rotation
    public void SetDefaultRotation()
    {
        RectTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    #endregion

    #region Look function
    /// <summary>
    /// The mapping is the reverse of EnemyView.LookLeft: here true gives 0 degrees and false
    /// mirrors the boss with 180 degrees about Y.
    /// </summary>
    public void LookLeft(bool left)
    {
        if (left == true)
        {
            RectTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            RectTrans.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }

    #endregion

    #endregion
}

/*
 * Places a retry marker whose AttackAnimation is either started from attack resources or set to a
 * single still sprite, positioned by anchored position.
 */
using UnityEngine;

public class RetrySkillView : MonoBehaviour {

    #region Declare gameobject
    public AttackAnimation RetryImg;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function Set Image

    //Set animation none
    public void SetRetryNoneAnimation(Sprite sp)
    {
        RetryImg.InitNoneAnimation(sp);
    }

    //Set animation default
    public void SetRetryAnimation(EnemyAttackResources AttackRs)
    {
        RetryImg.InitAnimation(AttackRs);
    }

    #endregion

    #region Function Set Position
    public void SetPositionRetry(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }

    #endregion

    #endregion
}

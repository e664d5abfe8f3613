/*
 * Places a tappable marker by anchored position and, on tap, invokes TrapEnemyCb if one is
 * assigned; with no callback set the tap does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class AreaEnemyView : MonoBehaviour {

    #region Declare gameobject
	public RectTransform RectTrans;
    public OnTap TrapEnemyCb;
    #endregion

    #region Initialization

    #region Function of title
    public void SetPositionAreaEnemy(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Button Tap
    public void TapToTrapEnemyCb()
    {
        if(TrapEnemyCb != null)
        {
            TrapEnemyCb();
        }
    }
    #endregion

    #endregion
}

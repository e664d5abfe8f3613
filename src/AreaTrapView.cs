/*
 * Places a tappable marker by anchored position and forwards each tap to TrapRopeCb when it is
 * set; an unassigned callback makes the tap a no-op.
 */
using UnityEngine;

public class AreaTrapView : MonoBehaviour {

    #region Declare gameobject
	public RectTransform RectTrans;
    public OnTap TrapRopeCb;
    #endregion

    #region Initialization

    #region Function set Position
    public void SetPositionAreaTrap(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Function of Tap
    public void TapToRopeCb()
    {
        if(TrapRopeCb != null)
        {
            TrapRopeCb();
        }
    }
    #endregion

    #endregion
}

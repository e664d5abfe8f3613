/*
 * A tappable level marker that starts the LevelAnimation on its icon, is placed by anchored
 * position, and forwards taps to LevelCb when one is assigned.
 */
using UnityEngine;

public class LevelObjectView : MonoBehaviour {

    #region Declare gameobject
	public LevelAnimation IconLevel;
	public RectTransform RectTrans;
    public OnTap LevelCb;
    #endregion

    #region Initialization

    #region Function Actions
    public void SetIconAnimation()
    {
        IconLevel.StartLevelAnimation();
    }
    #endregion

    #region Function Set Position
    public void SetPosLevelObject(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Function Tap
    public void TapToLevel()
    {
        if(LevelCb != null)
        {
            LevelCb();
        }
    }
    #endregion

    #endregion
}

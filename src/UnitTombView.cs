/*
 * A tappable unit tomb: it starts the unit animation, is placed by anchored position, forwards
 * taps to UnitTombCb when set, and can show or hide a level badge.
 */
using UnityEngine;

public class UnitTombView : MonoBehaviour {

    #region Declare gameobject
    public UnitAnimation UnitIcon;
	public RectTransform RectTrans;
    public OnTap UnitTombCb;
	public UnityEngine.UI.Text textLevel;
	public UnityEngine.UI.Image imgLevel;
    #endregion

    #region Initialization

    #region Function Set Image

    public void SetUnitIcon(UnitLevelResources Rs)
    {
		UnitIcon.StartUnitAnimation(Rs);
    }
    #endregion

    #region Fucntion Set Position

    public void SetPositionUnitTomb(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }

    #endregion

    #region Function Tap
    public void TapToUnitTomb()
    {
        if(UnitTombCb != null)
        {
            UnitTombCb();
        }
    }
    #endregion

	#region show level
	public void ShowLevel(bool isShow , int level = 0)
	{
		// Hiding leaves the last text in place; it is only rewritten when the badge is shown
		// again.
		if (isShow == false) {
			textLevel.gameObject.SetActive(false);
			imgLevel.gameObject.SetActive(false);
		} else {
			// Pads the level to two digits: 7 shows as 07, 12 as 12, and the default 0 as 00.
			if(level <10)
			{
				textLevel.text = "0" + level;
			}else
			{
				textLevel.text = string.Empty + level;
			}
			textLevel.gameObject.SetActive (true);
			imgLevel.gameObject.SetActive (true);
		}
	}
	#endregion

    #endregion
}

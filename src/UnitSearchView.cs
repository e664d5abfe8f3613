/*
 * Shows a unit animation at an anchored position with one number label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitSearchView : MonoBehaviour {

    #region Declare gameobject
    public UnitAnimation UnitIcon;
	public RectTransform RectTrans;
    public UnityEngine.UI.Text Number;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetUnitIcon(UnitLevelResources Rs)
    {
        UnitIcon.StartUnitAnimation(Rs);
    }
    #endregion

    #region Function Set Position

    public void SetPositionUnitSearch(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Function Set Number

    public void SetNumberCoin(int coin)
    {
        // Coin and stone share the Number text, so the later call replaces the earlier: coin 12
        // shows 12#, stone 12 shows 12$.
        Number.text = coin + "#";
    }

    public void SetNumberStone(int stone)
    {
        Number.text = stone + "$";
    }
	#endregion

	#endregion
}

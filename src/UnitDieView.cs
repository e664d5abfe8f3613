/*
 * A tappable marker for a dead unit: it starts the unit animation from level resources, is placed
 * by anchored position, shows a stone count passed in as ready-made text, and forwards taps to
 * UnitDieCb when set.
 */
using UnityEngine;

public class UnitDieView : MonoBehaviour {

    #region Declare gameobject
	public UnitAnimation UnitIcon;
	public RectTransform RectTrans;
	public UnityEngine.UI.Text NumberStone;
    public OnTap UnitDieCb;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetUnitIcon(UnitLevelResources Rs)
    {
		UnitIcon.StartUnitAnimation(Rs);
    }
    #endregion

    #region Function Set Position
    public void SetPositionUnitDie(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Function set number stone
    public void SetNumberStone(string numberStone)
    {
        NumberStone.text = numberStone;
    }
	#endregion

	#region Function Tap
	public void TapToUnitDie()
    {
        if(UnitDieCb != null)
        {
            UnitDieCb();
        }
    }
    #endregion

    #endregion
}

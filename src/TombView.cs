/*
 * A tappable tomb: its sprite can be set, it is placed by anchored position through Rectrans, and
 * taps reach TombCb only when one is assigned.
 */
using UnityEngine;

public class TombView : MonoBehaviour {

    #region Declare gameobject
    public UnityEngine.UI.Image TombIcon;
	public RectTransform Rectrans;
    public OnTap TombCb;
    #endregion

    #region Initialization

    #region Function Set Image
	//Set Tomp
    public void SetTombIcon(Sprite sp)
    {
        TombIcon.sprite = sp;
    }

	#endregion

	#region Function SetPosition

	public void SetPositionTombOject(Vector2 pos)
	{
		Rectrans.anchoredPosition = pos;
	}
	#endregion

    #region Function Tap
    public void TapToTomb()
    {
        if (TombCb != null)
        {
            TombCb();
        }
    }
    #endregion

    #endregion
}

/*
 * Holds a stair image whose sprite can be swapped without resizing, and whose RectTransform is
 * placed by anchored position.
 */
using UnityEngine;
using DG.Tweening;

public class StairView : MonoBehaviour {

    #region Declare gameobject
    public UnityEngine.UI.Image StairIcon;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetStairIcon(Sprite sp)
    {
        StairIcon.sprite = sp;
    }
	#endregion

	#region Function Set Position
	public void SetPositionStairObject(Vector2 pos)
	{
		RectTrans.anchoredPosition = pos;
	}
	#endregion

	#endregion
}

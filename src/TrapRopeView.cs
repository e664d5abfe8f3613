/*
 * A rope trap with separate rope and trap images: the rope image can be shown or hidden, the trap
 * sprite swapped, and the whole placed by anchored position.
 */
using UnityEngine;

public class TrapRopeView : MonoBehaviour {

    #region Declare gameobject
    public UnityEngine.UI.Image RopeIcon;
    public UnityEngine.UI.Image TrapIcon;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function show Rope Icon
	/// <summary>
	/// true shows the rope icon.
	/// </summary>
	public void ShowRopeIcon(bool isShow)
	{
		RopeIcon.gameObject.SetActive (isShow);
	}

	#endregion

	#region Function Set Image
	public void SetTrapIcon(Sprite sp)
	{
		TrapIcon.sprite = sp;
	}

	#endregion

	#region Set Position
	public void SetPositionTrapRope(Vector2 pos)
	{
		RectTrans.anchoredPosition = pos;
	}
	#endregion

	#endregion
}

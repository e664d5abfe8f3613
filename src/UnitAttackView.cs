/*
 * Shows a unit attack image, resized to its sprite on each change, placed by anchored position.
 */
using UnityEngine;

public class UnitAttackView : MonoBehaviour {

    #region Declare gameobject
	public UnityEngine.UI.Image AttackImg;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Functione Set Image
    public void SetAttackImg(Sprite sp)
    {
        AttackImg.sprite = sp;
        AttackImg.SetNativeSize();
    }

	#endregion

	#region Function Set Position
	public void SetPositionUnitAttack(Vector2 pos)
	{
		RectTrans.anchoredPosition = pos;
	}

	#endregion

	#endregion
}

/*
 * Sets up an enemy attack sprite by passing resources to its AttackAnimation and placing the
 * RectTransform by anchored position, with an optional half-turn about Y.
 */
using UnityEngine;

public class EnemyAttackView : MonoBehaviour {
    #region Declare gameobject
    public AttackAnimation AttackImg;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetAttackImg(EnemyAttackResources AttackRs)
    {
        AttackImg.InitAnimation(AttackRs);
    }
    #endregion

    #region Function Set Position

    public void SetPositionEnemyAttack(Vector2 pos, bool isRotation)
    {
        RectTrans.anchoredPosition = pos;
        if (isRotation == true)
        {
            // Adds 180 to the current Y angle instead of setting it, so each true call flips
            // facing: 0 becomes 180, and a second call gives 360, back to the start.
            RectTrans.localRotation = Quaternion.Euler(RectTrans.localRotation.eulerAngles + new Vector3(0,180,0));
        }
    }
	#endregion

	#endregion
}

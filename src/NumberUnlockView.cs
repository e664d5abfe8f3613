/*
 * Shows a number over a ball image at an anchored position; SetNumber writes the integer with
 * ToString, so 7 shows as 7 with no padding.
 */
using UnityEngine;

public class NumberUnlockView : MonoBehaviour {

    #region Declare gameobject
	public UnityEngine.UI.Image Ball;
	public UnityEngine.UI.Text Number;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function Set Position
    public void SetPositionNumberUnlock(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
	#endregion

    #region Function Set Image
    public void SetImgBall(Sprite sp)
    {
        Ball.sprite = sp;
    }
	#endregion

    #region Function Set Text
    public void SetNumber(int number)
    {
        Number.text = number.ToString();
    }
    #endregion

	#endregion
}

/*
 * Shows a fire object: a background image resized to its sprite, an animated fire icon started
 * from an array of frames, a show or hide switch passed on to the FireAnimation, and placement by
 * anchored position.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FireView : MonoBehaviour {

    #region Declare gameobject
    public Image FireBg;
    public FireAnimation FireIcon;
	public RectTransform RectTrans;
    #endregion

    #region Initialization

    #region Function Set Image
    public void SetFireBg(Sprite sp)
    {
        FireBg.sprite = sp;
        // Resizes the background to the sprite's pixel size, so backgrounds of differing sizes are
        // not stretched to the old rect.
        FireBg.SetNativeSize();
    }

    public void SetFireIcon(Sprite[] FireRs)
    {
        FireIcon.StartFireAnimation(FireRs);
    }
	#endregion

    #region Function Set Position
    public void SetPositionFireObject(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
	#endregion

    #region Function show Fire Icon
    public void ShowFireIcon(bool isShow)
    {
        FireIcon.ShowFireIcon(isShow);
    }
	#endregion

	#endregion
}

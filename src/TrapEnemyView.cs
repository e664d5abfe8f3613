/*
 * Shows an enemy trap with an icon, an HP slider and anchored placement, and can turn it to face
 * either side. The body and the slider are always set to the same Y angle, 180 for right and 0 for
 * left, so either call fully undoes the other.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TrapEnemyView : MonoBehaviour {

    #region Declare gameobject
	public Image TrapIcon;
	public RectTransform RectTrans;
    public Slider SliderHp;
    #endregion
    #region Initialization

    #region Function set Image
    public void SetTrapIcon(Sprite sp)
    {
        TrapIcon.sprite = sp;
    }
    #endregion
    #region Set Position
    public void SetPositionTrapEnemy(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    #endregion

    #region Function Show slider
    public void ShowSliderHp(bool isActive)
    {
        SliderHp.gameObject.SetActive(isActive);
    }
    #endregion

    #region Other Action
    public void SetTrendRightDevil()
    {
        RectTrans.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        SliderHp.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    public void SetTrendLeftDevil()
    {
        RectTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        SliderHp.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void SetSliderHp(float value)
    {
        // The value is passed through as is; the Slider clamps it to its own range.
        SliderHp.value = value;
    }
    #endregion

	#endregion
}

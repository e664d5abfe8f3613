/*
 * Displays one unit on the field: its animated icon, position, facing, an HP slider, a smoke puff
 * and a brief damage material. Tapping the unit calls ShowRoomCb.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class UnitView : MonoBehaviour
{
    public UnitAnimation UnitIcon;
    public RectTransform RectTrans;
    public RectTransform RectTransIcon;
    public Slider SliderHp;
    public CallBack ShowRoomCb;
    public Image ImgSmoke;

    public Material effect;

    public void SetUnitIcon(UnitLevelResources Rs)
    {
        UnitIcon.StartUnitAnimation(Rs);
    }

    public  void ShowSmoke()
    {
        // Fades the smoke alpha from 0 to 0.8 over 0.3 s, then HideSmoke fades it back to 0 over
        // another 0.3 s. One call therefore shows a 0.6 s puff, and the other colour channels are
        // kept.
        LeanTween.value(ImgSmoke.gameObject, 0f,0.8f, 0.3f).setOnUpdate((float value) =>
        {
            Color col = ImgSmoke.color;
            col.a = value;
            ImgSmoke.color = col;
        }).setOnComplete(HideSmoke);
    }

    public void HideSmoke()
    {
        LeanTween.value(ImgSmoke.gameObject, 0.8f,0f, 0.3f).setOnUpdate((float value) =>
        {
            Color col = ImgSmoke.color;
            col.a = value;
            ImgSmoke.color = col;
        });
    }

    public void EffectGetDamge()
    {
        // Swaps in the effect material for 3/18 s, about 0.167 s. Setting the material back to
        // null makes the image fall back to its default material.
        UnitIcon.ImgUnit.material = effect;
        LeanTween.value(gameObject, 0f, 1f, 3f / 18f).setOnComplete(() =>
        {
            UnitIcon.ImgUnit.material = null;
        });
    }

    //  Set Pos, rot
    public void SetPositionUnitObject(Vector2 pos)
    {
        RectTrans.anchoredPosition = pos;
    }
    public void SetTrendLeft()
    {
        RectTransIcon.localRotation = Quaternion.Euler(new Vector3(0,0,0));
    }

    public void SetTrendRight()
    {
        // A 180-degree turn about Y mirrors the icon; SetTrendLeft restores zero rotation.
        RectTransIcon.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    //  HP Slider
    public void SetSliderHp(float value)
    {
        SliderHp.value = value;
    }

    public void ShowSliderHpView(bool isShow)
    {
        SliderHp.gameObject.SetActive(isShow);
    }

    public void TapToShowRoom()
    {
        if(null != ShowRoomCb)
        {
            ShowRoomCb();
        }
    }



}

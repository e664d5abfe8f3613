/*
 * Presents one enemy on the UI: it starts the enemy animation, places and flips the RectTransform,
 * tints the icon for status effects, drives an HP slider and fades ghost and smoke overlays with
 * LeanTween. The fades change only the alpha of each Image's color, leaving its RGB as set
 * elsewhere. ShowSmoke chains into HideSmoke, so one call gives a full flash in and out.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EnemyView : MonoBehaviour {

    #region Declare gameobject
    public EnemyAnimation EnemyIcon;
	public RectTransform RectTrans;
	public Slider SliderHp;
	public Image ImgGhost;
    public Image ImgSmoke;
	public Material effect;
	public Text NameEnemy;
    /// <summary>
    /// Records the facing from the last LookLeft call; it is only written there.
    /// </summary>
    public bool lookLeft;
    #endregion

    #region Initialization

    #region Function set Image
    public void SetImageOfEnemy(EnemyStairResources EnemyRs)
    {
        EnemyIcon.InitAnimation(EnemyRs);
    }

	#endregion

    #region Function Show Ghost
    public void ShowGhost(bool isShow)
    {
        if (isShow == true)
        {
            // Fades the ghost from alpha 0 to 0.6 over 0.5 s, and the false branch runs the
            // reverse, so each fade starts from these fixed ends, not from the current alpha.
            LeanTween.value(ImgGhost.gameObject, 0f, 0.6f, 0.5f).setOnUpdate((float value) => {
                // Color is a struct, so the copy is edited and assigned back; writing
                // ImgGhost.color.a directly would not compile.
                Color s = ImgGhost.color;
                s.a = value;
                ImgGhost.color = s;
            });
        }
        else
        {
            LeanTween.value(ImgGhost.gameObject, 0.6f, 0f, 0.5f).setOnUpdate((float value) => {
                Color s = ImgGhost.color;
                s.a = value;
                ImgGhost.color = s;
            });
        }
    }

    public void ShowSmoke()
    {
        // Rises to alpha 0.8 in 0.3 s, then HideSmoke falls back to 0 over another 0.3 s, 0.6 s in
        // all.
        LeanTween.value(ImgSmoke.gameObject, 0f, 0.8f, 0.3f).setOnUpdate((float value) => {
                Color s = ImgSmoke.color;
                s.a = value;
                ImgSmoke.color = s;
            }).setOnComplete(HideSmoke);
    }
	#endregion

    #region Function Actions
	public void HideSmoke()
    {
        LeanTween.value(ImgSmoke.gameObject, 0.8f, 0f, 0.3f).setOnUpdate((float value) => {
                Color s = ImgSmoke.color;
                s.a = value;
                ImgSmoke.color = s;
            });
    }

    public void AnimationMove()
    {
        EnemyIcon.MoveAnimation();
    }

    public void EffectBlind()
    {
		// The Image color multiplies the sprite: 125 of 255 darkens each channel to about half,
		// the stun tint keeps red and green but halves blue, and ClearEffect restores plain white.
		EnemyIcon.GetComponent<Image>().color = new Color32(125, 125, 125, 255);
    }

    public void EffectStun()
    {
		EnemyIcon.GetComponent<Image> ().color = new Color32 (255, 255, 125, 255);
    }

    public void ClearEffect()
    {
        EnemyIcon.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void AnimationDownStair()
    {
        EnemyIcon.DownStairAnimation();
    }

	public void SetPositionEnemyObject(Vector2 pos)
	{
		RectTrans.anchoredPosition = pos;
	}

	public void SetSliderHp(float value)
	{
		SliderHp.value = value;
	}

	public void ShowSliderHp(bool isActive)
	{
		SliderHp.gameObject.SetActive (isActive);
	}

    public void LookLeft(bool left)
    {
        if (left == false)
        {
            lookLeft = false;
            // Rotates this object's own RectTransform rather than RectTrans; true mirrors it with
            // 180 about Y and false resets it to 0.
            gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }else
        {
            lookLeft = true;
            gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }
	#endregion

	#endregion
}

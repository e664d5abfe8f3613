/*
 * Lets callers move a UI ball by anchored position and swap its sprite through two assigned
 * components.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallView : MonoBehaviour {
    public RectTransform RectTrans;
    public Image BallImg;

    public void SetPositionBall (Vector2 pos) {
        RectTrans.anchoredPosition = pos;
    }

    public void SetBallImg (Sprite sp) {
        BallImg.sprite = sp;
    }
}

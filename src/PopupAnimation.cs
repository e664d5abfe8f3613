/*
 * Zooms a popup in through an animator state, and when the zoom ends during the tutorial it starts
 * the next tutorial part.
 */
using UnityEngine;

public class PopupAnimation : MonoBehaviour
{
    public RectTransform RectTrans;
    public Animator PopupAnimator;

    public void StartPopupAnimation()
    {
        PopupAnimator.Rebind();
        // Each run starts from half scale.
        RectTrans.localScale = new Vector3(0.5f, 0.5f, 1);
        PopupAnimator.Play("PopupIdle", 0, 0);
    }

    public void ChangeZoomScale(float scale)
    {
        RectTrans.localScale = new Vector3(scale, scale, 1);
    }

    public void FinishScale()
    {
        if (TutorialController.IsTutorial)
        {
            PopupController.Instance.tutorial.InitPartTutorial();
        }
    }
}

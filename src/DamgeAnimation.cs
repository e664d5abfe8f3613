/*
 * Shows a damage number by setting its text, activating it and bouncing it through five chained
 * vertical tweens, then hides it and can return it to the pool. Each tween starts from the
 * previous one's completion callback, so the steps run strictly in order.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamgeAnimation : MonoBehaviour
{
    [SerializeField]
    Text text;

    /// <summary>
    /// Passing recycle as false leaves the object in place after hiding, as DeadAnimation does for
    /// its own damage text.
    /// </summary>
    public void SetText(string textInput, bool recycle = true)
    {
        text.text = textInput;
        gameObject.SetActive(true);
        AnimationDamge(recycle);
    }

    public void AnimationDamge(bool recycle)
    {
        // The Y targets are 45, 5, 25, 5, then 10. Durations are divided by 1.8, so the steps take
        // about 0.11, 0.11, 0.06, 0.06 and 0.1 seconds, roughly 0.43 seconds in total.
        LeanTween.moveY(gameObject.GetComponent<RectTransform>(), 45f, .2f / 1.8f).setEase(LeanTweenType.easeOutQuint).setOnComplete(
            () => {
                LeanTween.moveY(this.gameObject.GetComponent<RectTransform>(), 5f, .2f / 1.8f).setEase(LeanTweenType.easeInQuint).setOnComplete(
                    () => {
                        LeanTween.moveY(this.gameObject.GetComponent<RectTransform>(), 25f, .1f / 1.8f).setEase(LeanTweenType.easeOutQuint).setOnComplete(
                            () => {
                                LeanTween.moveY(this.gameObject.GetComponent<RectTransform>(), 5f, .1f / 1.8f).setEase(LeanTweenType.easeInQuint).setOnComplete(
                                    () => {
                                        LeanTween.moveY(this.gameObject.GetComponent<RectTransform>(), 10f, .18f / 1.8f).setEase(LeanTweenType.easeOutQuint).setOnComplete(
                                            () => {
                                                this.gameObject.SetActive(false);
                                                if (recycle)
                                                {
                                                    // Only a text under an EnemyController lowers that
                                                    // enemy's count of active damage effects before it
                                                    // goes back to the pool.
                                                    if (this.gameObject.GetComponentInParent<EnemyController>() != null)
                                                    {
                                                        this.gameObject.GetComponentInParent<EnemyController>().countEffectDamage--;
                                                    }
                                                    this.gameObject.Recycle();
                                                }
                                            }
                                        );
                                    }
                                );
                            }
                        );
                    }
                );
            }
        );
    }
}

/*
 * Plays a death effect at a given anchored position: the icon rises 64 units while fading out and
 * flips on its Y axis, and a damage text shows without being recycled on its own. When the rise
 * completes, the icon's position is reset, the flip loop is stopped and the whole object goes back
 * to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadAnimation : MonoBehaviour
{
    public Image dead;
    public DamgeAnimation damgeAni;

    public void Initdead(Vector2 pos, string damge, bool isUnit)
    {
        GetComponent<RectTransform>().anchoredPosition = pos;
        GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        var Col = dead.color;
        Col.a = 1;
        // Units get a red tint and everything else white; alpha always starts at 1.
        if (isUnit)
        {
            Col.r = 1;
            Col.g = 0;
            Col.b = 0;
        }
        else
        {
            Col.r = 1;
            Col.g = 1;
            Col.b = 1;
        }
        dead.color = Col;
        AnimationDead();
        damgeAni.SetText(damge, false);
    }

    void AnimationDead()
    {
        RotationDead();
        // The callback treats value as the current height, so at 32 the alpha is 0.5 and at 64 it
        // is 0.
        LeanTween.moveY(dead.GetComponent<RectTransform>(), 64f, 1.5f).setOnUpdate((value) => {
            var Col = dead.color;
            Col.a = 1 - value / 64;
            dead.color = Col;
        }).setOnComplete(() => {
            // Resetting the position lets the next use rise again from 0. The flip loop runs on
            // the image's object and ends here.
            dead.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            LeanTween.cancel(dead.gameObject);
            this.gameObject.Recycle();
        });
    }

    void RotationDead()
    {
        LeanTween.value(dead.gameObject, 0f, 1f, .35f / 2.1f).setOnComplete(
            () => {
                dead.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                LeanTween.value(dead.gameObject, 0f, 1f, .35f / 2.1f).setOnComplete(
                    () => {
                        dead.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        RotationDead();
                    }
                );
            }
        );
    }
}

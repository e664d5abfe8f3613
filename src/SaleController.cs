/*
 * Runs a sale object on the field that has its own HP and attack. InitSaleObject scales the base
 * damage and HP by the current stage's row in DataLevelSale and records the resting x position.
 * Enemies damage it through HandleWhenEnemyAttack, which hides it at zero HP. Its attack is a
 * timed lunge: SkillAttackShort waits one second, ComeAttack moves it 50 units left and arms
 * isAttack, and BackAttack returns it and reports through CompleteAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaleController : MonoBehaviour
{
    public float DamageOfSale;
    public float HpOfSale;
    public float CurrentHpOfSale;
    public SaleAnimation SaleIcon;
    public Slider SlideHpSale;
    public Image ImgSmoke;
    public bool isAttack;
    private float PosX;
    private int IdTween;
    public FuntionWithParamInt CompleteAttack;
    [SerializeField]
    private DamgeAnimation animationDamge;

    public float NormalDamge = 40f;
    public float NormalHp = 80f;
    /// <summary>
    /// Percentage multipliers for damage and HP, one row per stage, indexed by stage minus one.
    /// Stages 9 to 16 share the same row.
    /// </summary>
    private List<int[]> DataLevelSale = new List<int[]>
    {
        new int[] {100 , 100},
        new int[] {150 , 150 },
        new int[] {200 , 200 },
        new int[] {250 , 250 },
        new int[] {300 , 300 },
        new int[] {350 , 350 },
        new int[] {400 , 400 },
        new int[] {450 , 450 },
        new int[] {500 , 500 },
        new int[] {500 , 500 },
        new int[] {500 , 500 },
        new int[] {500 , 500 },
        new int[] {500 , 500 },
        new int[] {500 , 500 },
        new int[] {500 , 500 },
        new int[] {500 , 500 }
    };

    public void InitSaleObject()
    {
        this.gameObject.SetActive(true);
        this.PosX = this.gameObject.GetComponent<RectTransform>().anchoredPosition.x;
        // CurrentSaleID counts from 1, so the resource index is one less.
        this.SaleIcon.StartSaleSpecialAnimation(Singleton<ResourcesManager>.Instance.SaleList[Singleton<AppMannager>.Instance.CurrentSaleID - 1]);
        // At stage 3 the row is {200, 200}, which gives damage 40 * 200 / 100 = 80 and HP 80 * 200
        // / 100 = 160. StageCurrent must be between 1 and 16 to index the table.
        this.DamageOfSale = this.NormalDamge * this.DataLevelSale[LocalStorage.StageCurrent - 1][0] / 100f;
        this.HpOfSale = this.NormalHp * this.DataLevelSale[LocalStorage.StageCurrent - 1][1] / 100f;
        this.CurrentHpOfSale = this.HpOfSale;
        this.SetSliderHp(this.CurrentHpOfSale / this.HpOfSale);

        this.isAttack = false;
    }

    public void SetSliderHp(float value)
    {
        this.SlideHpSale.value = value;
    }


    /// <summary>
    /// An enemy touched during the lunge ends it early. Cancelling with true runs BackAttack at
    /// once, so the sale returns and reports completion.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && this.isAttack)
        {
            this.isAttack = false;
            Singleton<SoundManager>.Instance.PlaySE("attack_1");
            LeanTween.cancel(this.IdTween, true);
        }
        else
        {
        }
    }

    public float HandleWhenEnemyAttack(float damageOfEnemy)
    {
        // Zero or negative damage leaves HP unchanged and shows no number. The returned HP lets
        // EnemyOntrigger tell whether the sale fell.
        if (damageOfEnemy > 0f)
        {
            this.CurrentHpOfSale -= damageOfEnemy;
            var temObject = this.animationDamge.gameObject.Spawn(this.transform);
            temObject.transform.localScale = Vector3.one;
            temObject.transform.localRotation = this.transform.localRotation;
            // The shown number is rounded up, so 12.2 damage displays as 13.
            temObject.GetComponent<DamgeAnimation>().SetText(Mathf.CeilToInt(damageOfEnemy) + string.Empty, true);
            this.SetSliderHp(this.CurrentHpOfSale / this.HpOfSale);

            if (this.CurrentHpOfSale <= 0)
            {
                this.HideSaleObject();
            }
        }

        return this.CurrentHpOfSale;
    }

    public void SkillAttackShort()
    {
        LeanTween.value(this.gameObject, 0f, 1f, 1f).setOnComplete(delegate ()
        {
            ComeAttack();
        });
    }

    public void ComeAttack()
    {
        this.isAttack = true;
        this.IdTween = LeanTween.moveLocalX(this.gameObject, this.PosX - 50f, 0.15f).setOnComplete(BackAttack).id;
    }

    public void BackAttack()
    {
        LeanTween.moveLocalX(this.gameObject, this.PosX, 0.15f).setOnComplete(delegate ()
        {
            if (this.CompleteAttack != null)
            {
                this.CompleteAttack(7);
            }
        });
    }

    public IEnumerator TimeDelay()
    {
        yield return new WaitForSeconds(0.5f);
        yield break;
    }

    public void ShowSmoke()
    {
        // The smoke fades its alpha from 0 to 0.8 over 0.3 seconds, then HideSmoke fades it back
        // to 0.
        LeanTween.value(this.ImgSmoke.gameObject, 0f, 0.8f, 0.3f).setOnUpdate(delegate (float value)
        {
            Color color = this.ImgSmoke.color;
            color.a = value;
            this.ImgSmoke.color = color;
        }).setOnComplete(delegate ()
        {
            this.HideSmoke();
        });
    }

    public void HideSmoke()
    {
        LeanTween.value(this.ImgSmoke.gameObject, 0.8f, 0f, 0.3f).setOnUpdate(delegate (float value)
        {
            Color color = this.ImgSmoke.color;
            color.a = value;
            this.ImgSmoke.color = color;
        });
    }

    public void HideSaleObject()
    {
        this.StopCoroutine(this.TimeDelay());
        Singleton<AppMannager>.Instance.CurrentSaleID = 0;
        // Once deactivated, the sale takes no more trigger contacts until InitSaleObject runs
        // again.
        this.gameObject.SetActive(false);
    }
}

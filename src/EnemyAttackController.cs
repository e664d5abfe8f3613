/*
 * Flies a pooled long-range enemy projectile along x from its shooter and applies damage to the
 * first unit, trap, sale or pet it touches. InitEnemyAttackLongRange copies the shooter's id and
 * damage, picks a sprite, places the shot in front of the shooter and starts the flight tween.
 * OnTriggerEnter2D routes damage by tag and then calls RemoveAttack, which recycles the object
 * shortly afterwards. Update recycles it at once when the mode is neither Fight nor Prepair.
 */
#region Using Directives


using UnityEngine;
using DG.Tweening;

#endregion

[RequireComponent(typeof(EnemyAttackView))]
public class EnemyAttackController : MonoBehaviour
{
    #region Variables

    public EnemyAttackView View;

    public EnemyController enemyController;
    public int EnemyID;
    public float DamgeOfEnemy;

    /// <summary>
    /// Shooter's x at launch; the flight target is measured from it.
    /// </summary>
    private float PosX;
    /// <summary>
    /// Set by RemoveAttack so later trigger contacts during the recycle delay deal no damage. Reset
    /// on every launch because the object is pooled.
    /// </summary>
    private bool blockDamge = false;


    #endregion

    #region Custom Methods

    void Update()
    {
        if (AppMannager.Mode != PlayMode.Fight && AppMannager.Mode != PlayMode.Prepair)
        {
            RecycleAttack();
        }
    }

    public void InitEnemyAttackLongRange(EnemyController enemyParent)
    {
        enemyController = enemyParent;
        EnemyID = enemyController.EnemyID;
        blockDamge = false;
        // Type 0 gives the damage used for traps, sales and pets; unit hits can ask
        // DamgeWhenAttackUnit for a per-unit-type value.
        DamgeOfEnemy = enemyController.SkillIncreateDamageSameFloor(0);
        PosX = enemyController.View.RectTrans.anchoredPosition.x;
        // Only ids 6, 7 and 10 set a sprite; other ids leave the view's image unchanged.
        if (EnemyID == 6)
        {
            View.SetAttackImg(Singleton<ResourcesManager>.Instance.EnemyAttackList[0]);
        }
        else if (EnemyID == 7)
        {
            View.SetAttackImg(Singleton<ResourcesManager>.Instance.EnemyAttackList[1]);
        }
        else if (EnemyID == 10)
        {
            View.SetAttackImg(Singleton<ResourcesManager>.Instance.EnemyAttackList[2])    ;
        }

        // A y rotation above 90 degrees means the shooter is flipped to face left. The shot then
        // starts 40 left of the shooter and flies a negative distance.
        if (enemyController.View.RectTrans.rotation.eulerAngles.y > 90)
        {
            View.SetPositionEnemyAttack(enemyController.View.RectTrans.anchoredPosition + new Vector2(-40, -15), false);
            MoveEnemyAttackLongRange(-enemyController.DistanceOfEnemy);
        }
        else
        {
            View.SetPositionEnemyAttack(enemyController.View.RectTrans.anchoredPosition + new Vector2(40, -15), true);
            MoveEnemyAttackLongRange(enemyController.DistanceOfEnemy);
        }
    }

    public float DamgeWhenAttackUnit(int unitType)
    {
        return enemyController.SkillIncreateDamageSameFloor(unitType);
    }



    #endregion

    #region Collider

    void OnTriggerEnter2D(Collider2D other)
    {
        if (blockDamge) return;
        if (other.tag == "Unit")
        {
            // Units receive this controller rather than a number, so they can read
            // DamgeWhenAttackUnit for their own type.
            other.GetComponent<UnitOntrigger>().HandleWhenGetDamge(GetComponent<EnemyAttackController>());
            RemoveAttack();
        }
        else if (other.tag == "Trap")
        {
            AddSound();
            // Trap handlers are tried in order: MissSkillController, then TrapSnow, then
            // TrapEnemyController.
            if (other.GetComponent<MissSkillController>())
            {
                other.GetComponent<MissSkillController>().HandleWhenGetDamge(DamgeOfEnemy);
                RemoveAttack();
            }
            else if (other.GetComponent<TrapSnow>())
            {
                other.GetComponent<TrapSnow>().HandleWhenGetDamge(gameObject, DamgeOfEnemy);
                RemoveAttack();
            }

            else
            {
                other.GetComponent<TrapEnemyController>().HandleWhenGetDamge(GetComponent<EnemyAttackController>());
                RemoveAttack();
            }
        }
        else if (other.tag == "Sale")
        {
            // Only the sale in front of the shooter can counter-attack while it has hp left. When
            // that sale's hp reaches zero, the shooter is reparented under ListEnemyComponent.
            if (other.transform == enemyController.trapFront)
            {
                float saleHpLeft = other.GetComponent<SaleController>().HandleWhenEnemyAttack(DamgeOfEnemy);
                if (saleHpLeft > 0)
                {
                    other.GetComponent<SaleController>().SkillAttackShort();
                }
                else
                {
                    enemyController.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListEnemyComponent.transform;
                }
            }
            else
            {
                other.GetComponent<SaleController>().HandleWhenEnemyAttack(DamgeOfEnemy);
            }
            AddSound();
            RemoveAttack();
        }
        else if (other.tag == "Pet" && other.GetType() == typeof(BoxCollider2D) )
        {   
          Debug.LogError(DamgeOfEnemy);
            other.GetComponent<PetController>().HandleWhenGetDamge(DamgeOfEnemy);
            AddSound();
            RemoveAttack();
        }
    }

    /// <summary>
    /// Waits 0.05 s before recycling, then cancels all tweens on the object so its flight tween
    /// cannot complete on a pooled instance. blockDamge stops further hits meanwhile.
    /// </summary>
    public void RemoveAttack()
    {
        blockDamge = true;
        LeanTween.value(gameObject, 0, 1, 0.05f).setOnComplete(() =>
        {
            LeanTween.cancel(gameObject);
            gameObject.Recycle();
        });
    }

    /// <summary>
    /// Fire sound for id 6, wind for id 7, the generic attack sound for every other id.
    /// </summary>
    private void AddSound()
    {
        if (EnemyID == 6)
        {
            Singleton<SoundManager>.Instance.PlaySE("magic_fire");
        }
        else if (EnemyID == 7)
        {
            Singleton<SoundManager>.Instance.PlaySE("magic_wind");
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE("attack_3");
        }
    }
    /// <summary>
    /// Target x is PosX plus 67 per distance step, and the duration scales with the step count.
    /// Example: Distance -3 targets PosX - 201 over 0.525 s, or 0.2625 s for id 10. Reaching the
    /// end without a hit also removes the shot.
    /// </summary>
    public void MoveEnemyAttackLongRange(int Distance)
    {
        LeanTween.moveLocalX(gameObject, Distance * 67f + PosX, Mathf.Abs((enemyController.EnemyID == 10 ? 0.0875f : 0.175f) * (float)(Distance))).setOnComplete(() =>
        {
            RemoveAttack();
        });
    }
    #endregion

    #region Recycle
    /// <summary>
    /// Recycles immediately, without the damage block or the delay that RemoveAttack adds.
    /// </summary>
    public void RecycleAttack()
    {
        LeanTween.cancel(gameObject);
        gameObject.Recycle();
    }

    #endregion

}

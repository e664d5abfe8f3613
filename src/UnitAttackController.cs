/*
 * Drives one pooled projectile fired by a unit. InitUnitAttack stores the owner, lane distance,
 * damage and an optional enemy, sets the sprite and starts a horizontal flight. The first enemy
 * the projectile touches takes damage, may roll a skill effect, and then the projectile is removed
 * after a short delay. Reaching the end of the flight, or leaving fight or in-game talk mode,
 * returns it to the pool, and any held enemy is released.
 */
using UnityEngine;

[RequireComponent(typeof(UnitAttackView))]
public class UnitAttackController : MonoBehaviour
{
    public UnitAttackView View;
    UnitController unitController;
    int UnitID;
    int DistanceOfUnit;
    float DamageOfUnit;
    Vector2 PosOfUnit;
    public EnemyController enemy;
    /// <summary>
    /// Lets only the first enemy hit take damage; reset in InitUnitAttack because pooled instances
    /// are reused.
    /// </summary>
    bool blockDamge = false;
    void Update()
    {
        if (AppMannager.Mode != PlayMode.Fight && AppMannager.Mode != PlayMode.TalkInGame)
        {
            RecycleAttack();
            return;
        }
    }
    public void InitUnitAttack(UnitController unitParent, int distanceOfUnit, Vector2 posOfUnit, float damge, EnemyController enemyController = null)
    {
        unitController = unitParent;
        UnitID = unitController.UnitID;
        DistanceOfUnit = distanceOfUnit;
        DamageOfUnit = damge;
        PosOfUnit = posOfUnit;
        enemy = enemyController;
        blockDamge = false;
        // UnitList is read at UnitID - 1, so unit IDs are taken to start at 1.
        View.SetAttackImg(Singleton<ResourcesManager>.Instance.UnitList[UnitID - 1].Attack);
        MoveAttackEnemy();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && other.GetComponentInParent<EnemyController>() && !blockDamge)
            {
                Singleton<SoundManager>.Instance.PlaySE("attack_3");
                blockDamge = true;
                other.GetComponent<EnemyOntrigger>().HandleWhenGetDamge(DamageUnitUndead(other.GetComponentInParent<EnemyController>()), unitController.IsUnitSmall());
                // When the attack lane is one away from the unit's own lane, or the hit killed the
                // enemy (put away at once, so the lookup finds nothing), neither the poison nor the
                // blind roll runs for this hit.
                if (!other.GetComponentInParent<EnemyController>() || Mathf.Abs(unitController.IndexSpaceAttack - unitController.IndexSpace) == 1)
                {

                }
                else if (unitController.UnitID == 3)
                {
                    var rate = Random.Range(0f, 1f);
                    // ProportionSkill is a percent, so 25 gives rate <= 0.25, a 25% chance.
                    if (rate <= unitController.TempUnitData.ProportionSkill / 100f)
                    {
                        // The poison amount is a percent of base damage: damage 40 with
                        // DetailValueSkill 50 gives 20.
                        other.GetComponentInParent<EnemyController>().Poison(DamageOfUnit * unitController.DetailValueSkill / 100f, 2f, -1);
                    }
                }
                else if (unitController.UnitID == 17)
                {
                    var rate = Random.Range(0f, 1f);
                    if (rate <= unitController.TempUnitData.ProportionSkill / 100f)
                    {
                        other.GetComponentInParent<EnemyController>().BlindByUnit(unitController.DetailValueSkill / 100f);
                    }
                }
                if (other.GetComponentInParent<EnemyController>())
                {
                    other.GetComponentInParent<EnemyController>().EffectGetDamge();
                }
                unitController.isAttackShort = false;
                RemoveAttack();
            }
    }
    /// <summary>
    /// Multiplies base damage for set unit and enemy pairs, checked in order. For example, unit 2
    /// with damage 10 against enemy 5 deals 100, and unit 1 against any enemy ID up to 3 deals
    /// twelve times its damage. Every other pair deals base damage.
    /// </summary>
    float DamageUnitUndead(EnemyController enemy)
    {
        if (UnitID == 1 && enemy.EnemyID <= 3)
        {
            return DamageOfUnit * 12f;
        }
        else if (UnitID == 2 && enemy.EnemyID == 5)
        {
            return DamageOfUnit * 10f;
        }
        else if (UnitID == 3 && enemy.EnemyID == 4)
        {
            return DamageOfUnit * 8f;
        }
        else if (UnitID == 4 && enemy.EnemyID == 10)
        {
            return DamageOfUnit * 4f;
        }
        return DamageOfUnit;
    }
    public void RemoveAttack()
    {
        // A 0.1 second tween delays the recycle until it completes, then frees the held enemy so
        // it resumes.
        LeanTween.value(gameObject, 0, 1, .1f).setOnComplete(() =>
        {
            if (enemy != null)
            {
                enemy.ChangeStatusStopToDoSomething(false);
                enemy = null;
            }
            LeanTween.cancel(gameObject);
            gameObject.Recycle();
        });
    }
    public void MoveAttackEnemy()
    {
        // The sign of the distance picks the side: positive starts 40 right, zero or negative 40
        // left, both 15 down.
        if (DistanceOfUnit > 0)
        {
            View.SetPositionUnitAttack(PosOfUnit + new Vector2(40, -15));
        }
        else
        {
            View.SetPositionUnitAttack(PosOfUnit + new Vector2(-40, -15));
        }
        // Travels 65 per lane at 0.175 seconds per lane, so distance -3 moves 195 left over 0.525
        // seconds.
        LeanTween
        .moveLocalX(gameObject, View.RectTrans.anchoredPosition.x + DistanceOfUnit * 65, Mathf.Abs(0.175f * DistanceOfUnit))
        .setOnComplete(RecycleAttack);
    }
    public void RecycleAttack()
    {
        // Cancels the flight, or the removal delay of a hit, so neither acts on the attack once
        // it is back in the pool.
        LeanTween.cancel(gameObject);
        if (enemy != null)
        {
            enemy.ChangeStatusStopToDoSomething(false);
            enemy = null;
        }
        gameObject.Recycle();
    }
}

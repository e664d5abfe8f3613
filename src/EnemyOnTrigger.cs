/*
 * Resolves what happens when an enemy's trigger collider touches something during a fight. Start
 * copies the enemy's ID and damage from the parent EnemyController, then OnTriggerEnter2D branches
 * on the other collider's tag to deal or take damage, reparent the enemy, store a target room or
 * begin a haunt. Most melee branches clear the controller's isAttackShort flag, so one swing
 * reaches one target until the controller arms the flag again. Haunting runs as a chain of
 * LeanTween timers: StartHaunted records the ghost and shows its icon, BeHaunted schedules
 * repeated HP loss, and StopHaunted cancels the pending timer and clears Ghost.
 */
using System;
using UnityEngine;

public class EnemyOntrigger : MonoBehaviour
{
    public EnemyController enemyController;
    /// <summary>
    /// Copied once in Start, so later changes on the controller are not seen here. The sale branch
    /// uses this copy, while the trap and pet branches read enemyController.DamgeOfEnemy directly.
    /// </summary>
    private int EnemyID;
    private float DamgeOfEnemy;
    public Transform unitTransform;
    public Transform Ghost;
    /// <summary>
    /// Set to zero when a haunt begins and increased after each timed HP loss.
    /// </summary>
    private int countTimesHaunt;
    /// <summary>
    /// Id of the timer still waiting. Each tick overwrites it, so StopHaunted cancels the current
    /// one rather than one that has already finished.
    /// </summary>
    private int IdTweenHaunt;
    /// <summary>
    /// Seconds between haunt ticks.
    /// </summary>
    private float TimeHaunted = 2f;

    private void Start()
    {
        // Assumes this collider sits under an EnemyController. Start must run before any trigger,
        // because every handler dereferences it.
        this.enemyController = GetComponentInParent<EnemyController>();
        this.EnemyID = this.enemyController.EnemyID;
        this.DamgeOfEnemy = this.enemyController.DamgeOfEnemy;
    }

    public void HandleWhenGetDamge(float damge, bool damgebyUnitSmall)
    {
        // Entry point for attackers such as UnitOntrigger. The flag tells the controller whether
        // the hit came from a small unit.
        this.enemyController.HandelEnemyWhileAttack(damge, damgebyUnitSmall);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Outside Fight mode every contact is ignored.
        if (AppMannager.Mode != PlayMode.Fight) return;

        // Grave contact only hurts the enemy, by the tomb's UnitDamage. It needs no armed attack
        // flag.
        if (other.tag == "UnitGrave")
        {
            Singleton<SoundManager>.Instance.PlaySE("attack_0");
            this.enemyController.HandelEnemyWhileAttack(other.GetComponent<UnitTombController>().UnitDamage, false);
        }


        // A melee hit on a unit needs the enemy stopped, its flag armed, and an ID other than 6, 7
        // or 10. The flag is cleared before the space check, so a swing that touches a unit on
        // another space is spent without damage.
        if (other.tag == "Unit" && this.enemyController.isStopMove && this.EnemyID != 6 && this.EnemyID != 7 && this.EnemyID != 10 && this.enemyController.isAttackShort)
        {
            this.unitTransform = other.transform;
            this.enemyController.isAttackShort = false;
            UnitController unit = other.GetComponentInParent<UnitController>();
            if (this.enemyController.indexAttack == unit.IndexSpace)
            {
                // The returned damage depends on the unit type. A result of 0 plays the miss
                // sound, and the same call supplies the damage sent to the unit below.
                if (this.enemyController.SkillIncreateDamageSameFloor(unit.TempUnitData.Type) == 0f)
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_miss");
                }
                else if (this.EnemyID == 13)
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_2");
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_1");
                }

                unit.HanldeUnitWhileAttack(this.enemyController.SkillIncreateDamageSameFloor(unit.TempUnitData.Type));
            }
        }
        // A stopped enemy attacks whichever of the three trap components it finds on the trap. A
        // moving enemy is pushed back through DrawBack instead.
        if (other.tag == "Trap")
        {
            if (this.enemyController.isStopMove)
            {
                if (this.EnemyID != 6 && this.EnemyID != 7 && this.EnemyID != 10)
                {
                    if (other.GetComponent<TrapEnemyController>())
                    {
                        if (this.enemyController.isAttackShort)
                        {
                            this.enemyController.isAttackShort = false;
                            other.GetComponent<TrapEnemyController>().HandleTrapWall(this.enemyController.DamgeOfEnemy);
                        }

                    }
                    else if (other.GetComponent<MissSkillController>())
                    {
                        if (this.enemyController.isAttackShort)
                        {
                            this.enemyController.isAttackShort = false;
                            other.GetComponent<MissSkillController>().HandleWhenGetDamge(this.enemyController.DamgeOfEnemy);
                        }

                    }
                    else if (other.GetComponent<TrapSnow>())
                    {
                        if (this.enemyController.isAttackShort)
                        {
                            this.enemyController.isAttackShort = false;
                            other.GetComponent<TrapSnow>().HandleWhenGetDamge(gameObject, this.enemyController.DamgeOfEnemy);
                        }

                    }
                    // The attack sound plays whenever a stopped enemy with an eligible ID touches
                    // a trap, even when the flag was not armed and no damage was sent.
                    if (this.EnemyID == 13)
                    {
                        Singleton<SoundManager>.Instance.PlaySE("attack_2");
                    }
                    else
                    {
                        Singleton<SoundManager>.Instance.PlaySE("attack_1");
                    }
                }
            }
            else
            {
                this.enemyController.DrawBack();
            }
        }
        if (other.tag == "Sale")
        {
            // On contact the enemy is reparented under the sale's parent. It returns to the shared
            // enemy container once the returned sale HP reaches zero.
            this.enemyController.transform.parent = other.transform.parent;
            // With the flag armed, the enemy strikes the sale using its cached damage. Otherwise
            // the sale strikes the enemy with DamageOfSale. IDs 6, 7 and 10 always take the sale's
            // damage.
            if (this.EnemyID != 6 && this.EnemyID != 7 && this.EnemyID != 10)
            {
                if (this.enemyController.isAttackShort)
                {
                    this.enemyController.isAttackShort = false;
                    float saleHpLeft = other.GetComponent<SaleController>().HandleWhenEnemyAttack(this.DamgeOfEnemy);
                    if (saleHpLeft <= 0f)
                    {
                        this.enemyController.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListEnemyComponent.transform;
                    }
                    if (this.EnemyID == 13)
                    {
                        Singleton<SoundManager>.Instance.PlaySE("attack_2");
                    }
                    else
                    {
                        Singleton<SoundManager>.Instance.PlaySE("attack_1");
                    }
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_1");
                    this.enemyController.HandelEnemyWhileAttack(other.GetComponent<SaleController>().DamageOfSale, false);
                }
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE("attack_1");
                this.enemyController.HandelEnemyWhileAttack(other.GetComponent<SaleController>().DamageOfSale, false);
            }
        }
        if (other.tag == "Room")
        {
            // A room is stored as RoomSkillEnemy9 only if its UnitSearch is 1 and its door icon is
            // visible. unitTransform doubles as the last room stored, so entering the same room
            // again is skipped.
            if (other.GetComponent<RoomController>().currentRoom.UnitSearch == 1)
            {
                if (other.GetComponent<RoomController>().View.DoorIcon.gameObject.activeInHierarchy)
                {
                    if (this.unitTransform == null || this.unitTransform != other.transform)
                    {
                        this.unitTransform = other.transform;
                        this.enemyController.RoomSkillEnemy9 = other.GetComponent<RoomController>();
                    }
                }
            }
        }
        if (other.tag == "SkillOfGhost")
        {
            UnitController ghostUnit = other.GetComponentInParent<UnitController>();
            // A visible ghost unit with ID 4 haunts this enemy only while no other ghost is
            // attached. Its StopHaunt callback is wired to end this haunt.
            if (ghostUnit.UnitID == 4 && ghostUnit.View.RectTransIcon.gameObject.activeInHierarchy && this.Ghost == null)
            {
                this.countTimesHaunt = 0;
                ghostUnit.SkillGhost(true);
                ghostUnit.StopHaunt = delegate
                {
                    this.StopHaunted();
                };
                // Per-tick HP loss is a percentage of the ghost's damage. For example, damage 50
                // with DetailValueSkill 20 gives 50 * 20 / 100 = 10 HP every 2 seconds.
                this.StartHaunted(ghostUnit.DamageOfUnit * ghostUnit.DetailValueSkill / 100f, ghostUnit.transform);
            }
        }
        // Only the skill of unit ID 8 damages enemies, by ValueRetryHp. The same component from
        // other IDs heals units in UnitOntrigger.
        if (other.tag == "Skill" && other.GetComponent<RetrySkillController>() != null && other.GetComponent<RetrySkillController>().UnitID == 8)
        {
            this.HandleWhenGetDamge(other.GetComponent<RetrySkillController>().ValueRetryHp, false);
            Singleton<SoundManager>.Instance.PlaySE("attack_3");
            this.enemyController.getSkillSkeleton = true;
        }

        // Only the pet's BoxCollider2D counts, so its other colliders do nothing here. With the
        // flag armed the enemy hits the pet; otherwise the pet's damage hits the enemy.
        if (other.tag == "Pet" && other.GetType() == typeof(BoxCollider2D))
        {
            if (this.enemyController.isAttackShort)
            {
                this.enemyController.isAttackShort = false;
                if (this.EnemyID == 13)
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_2");
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_1");
                }
                other.GetComponent<PetController>().HandleWhenGetDamge(this.enemyController.DamgeOfEnemy);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE("attack_1");
                HandleWhenGetDamge(other.GetComponent<PetController>().damge, false);
            }
        }
    }

    public void StartHaunted(float HPbeLost, Transform ghost)
    {
        // Setting Ghost first is what stops a second ghost from starting another haunt in
        // OnTriggerEnter2D.
        this.Ghost = ghost;
        this.enemyController.View.ShowGhost(true);
        this.BeHaunted(HPbeLost, ghost);
    }

    private void BeHaunted(float HPbeLost, Transform ghost)
    {
        // Each tick schedules the next one from its completion callback. The chain continues until
        // StopHaunted cancels it, or until the mode is Result when a tick would be scheduled.
        if (AppMannager.Mode != PlayMode.Result)
        {
            this.IdTweenHaunt = LeanTween.value(this.enemyController.gameObject, 0f, 1f, this.TimeHaunted).setOnComplete(delegate ()
            {
                // No HP is lost while the enemy is inside a stair, but the chain keeps running.
                if (!this.enemyController.isInSideStair)
                {
                    this.enemyController.DecreaseHP(HPbeLost, true);
                }

                this.countTimesHaunt++;

                this.BeHaunted(HPbeLost, ghost);
            }).id;
        }
    }

    public void StopHaunted()
    {
        this.Ghost = null;
        // Passing false skips the completion callback, so no further tick is scheduled.
        LeanTween.cancel(IdTweenHaunt, false);
        this.enemyController.View.ShowGhost(false);
    }
}

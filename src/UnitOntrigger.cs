/*
 * Handles combat for a unit's trigger collider. InitUnitOntrigger copies the unit's room, ID and
 * damage from the parent UnitController. HandleWhenGetDamge applies an enemy attack to the unit.
 * OnTriggerEnter2D deals the unit's melee hit to an enemy on its attack space, with per-ID skill
 * effects. One branch turns the enemy into a zombie unit in place, updating the floor grid, the
 * enemy and unit lists, and the end-of-fight check.
 */
using UnityEngine;

public class UnitOntrigger : MonoBehaviour
{
    private UnitController unitController;
    private int IndexRoom;
    private int UnitID;
    /// <summary>
    /// Public so it can be changed after InitUnitOntrigger. The melee hit reads this copy rather
    /// than the controller's value.
    /// </summary>
    public float DamageOfUnit;
    public Transform enemyTransform;
    private Transform victimAttack;

    /// <summary>
    /// Called each time the unit is set up. Unit objects are pooled and reused for other units,
    /// and Start would run only once, leaving the first unit's values (and no sword bonus, which
    /// InitEquipment multiplies in afterwards).
    /// </summary>
    public void InitUnitOntrigger()
    {
        this.unitController = GetComponentInParent<UnitController>();
        this.IndexRoom = this.unitController.IndexRoom;
        this.UnitID = this.unitController.UnitID;
        this.DamageOfUnit = this.unitController.DamageOfUnit;
    }

    public void HandleWhenGetDamge(EnemyAttackController enemyAttack)
    {
        float damage = enemyAttack.DamgeWhenAttackUnit(this.unitController.TempUnitData.Type);
        // Enemy ID 10 adds a dodge on top of the base damage. Type 0 units avoid it half the time,
        // other types below 3 one time in five, and the rest never.
        if (enemyAttack.EnemyID == 10)
        {
            if (this.unitController.TempUnitData.Type == 0)
            {
                if (Random.Range(0f, 1f) < 0.5f)
                {
                    damage = 0f;
                }
            }
            else if (this.unitController.TempUnitData.Type < 3 && Random.Range(0f, 1f) < 0.2f)
            {
                damage = 0f;
            }
        }
        // Any zero damage, including a dodge, plays the miss sound instead of the attack's own
        // sound.
        if (damage == 0f)
        {
            Singleton<SoundManager>.Instance.PlaySE("attack_miss");
        }
        else if (enemyAttack.EnemyID == 6)
        {
            Singleton<SoundManager>.Instance.PlaySE("magic_fire");
        }
        else if (enemyAttack.EnemyID == 7)
        {
            Singleton<SoundManager>.Instance.PlaySE("magic_wind");
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE("attack_3");
        }
        // The unit turns to face the attacker. An equal x leaves the rotation as it was.
        if (enemyAttack.transform.position.x > this.transform.position.x)
        {
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        }
        else if (enemyAttack.transform.position.x < this.transform.position.x)
        {
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }
        this.unitController.HanldeUnitWhileAttack(damage);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (AppMannager.Mode != PlayMode.Fight) return;

        // Skills from any unit other than ID 8 heal this unit. The ID 8 skill damages enemies
        // instead, in EnemyOntrigger.
        if (other.tag == "Skill" && other.GetComponent<RetrySkillController>() && other.GetComponent<RetrySkillController>().UnitID != 8)
        {
            this.unitController.RetryHpByUnitOther(other.GetComponent<RetrySkillController>().ValueRetryHp);
        }
        // Contact with an enemy attack only plays the hit effect here.
        if (other.tag == "EnemyAttack")
        {
            this.unitController.View.EffectGetDamge();
        }

        // The hit needs the enemy on the space this unit attacks and an armed flag. The flag is
        // cleared so that one swing hits once.
        if (other.tag == "Enemy" && other.GetComponentInParent<EnemyController>().IndexSpace == this.unitController.IndexSpaceAttack && this.unitController.isAttackShort)
        {
            this.unitController.isAttackShort = false;
            // Damage is adjusted by ID. ID 18 doubles it when its skill fires, ID 7 multiplies it
            // by SkillOfUnit7, and ID 11 heals itself by its damage plus bonus without changing
            // the hit.
            float damage = this.DamageOfUnit;
            if (this.UnitID == 18)
            {
                if (this.unitController.isSkillUnit())
                {
                    damage = this.DamageOfUnit * 2f;
                }
            }
            else if (this.UnitID == 7)
            {
                damage *= this.unitController.SkillOfUnit7();
            }
            else if (this.UnitID == 11 && this.unitController.isSkillUnit())
            {
                this.unitController.RetryHpByUnitOther(this.unitController.DamageOfUnit + this.unitController.IncreaseDamgeUnit());
            }
            if (this.UnitID == 19 && other.GetComponentInParent<EnemyController>().EnemyID != 13 && !other.GetComponentInParent<EnemyController>().compeleteTransfigure)
            {
                // ProportionSkill is a percent chance. A value of 25 means SkillUnit19 runs,
                // instead of the normal hit, when the roll is at most 0.25.
                if (Random.Range(0f, 1f) <= this.unitController.TempUnitData.ProportionSkill / 100f)
                {
                    this.unitController.SkillUnit19(other.GetComponentInParent<EnemyController>());
                    Singleton<SoundManager>.Instance.PlaySE("eat");
                    // A haunted enemy first releases its ghost, so the ghost unit stops its skill
                    // and the haunt timer is cancelled.
                    if (other.GetComponent<EnemyOntrigger>().Ghost != null)
                    {
                        other.GetComponent<EnemyOntrigger>().Ghost.GetComponent<UnitController>().SkillGhost(false);
                        other.GetComponent<EnemyOntrigger>().StopHaunted();
                    }
                    // If this enemy was the one touching the boss, the boss's reference is cleared
                    // and every enemy is told to come back and stop treating the boss as touched.
                    if (other.GetComponentInParent<EnemyController>().transform == Singleton<StartGameController>.Instance.MaoObject.enemyTouch)
                    {
                        Singleton<StartGameController>.Instance.MaoObject.enemyTouch = null;
                        foreach (EnemyController item in Singleton<StartGameController>.Instance.ListEnemy)
                        {
                            item.comeBack = true;
                            item.isTouchBoss = false;
                        }
                    }
                }
                else
                {
                    if (this.unitController.currentRoomData.TrapSawID == 0)
                    {
                        Singleton<SoundManager>.Instance.PlaySE("attack_0");
                    }
                    else
                    {
                        Singleton<SoundManager>.Instance.PlaySE("attack_1");
                    }

                    // The final hit is the adjusted damage plus IncreaseDamgeUnit. For example, 30
                    // doubled by ID 18 gives 60, and a bonus of 5 makes 65.
                    other.GetComponent<EnemyOntrigger>().HandleWhenGetDamge(damage + this.unitController.IncreaseDamgeUnit(), this.unitController.IsUnitSmall());
                    // When this unit's space is the enemy's attack target, that floor cell's
                    // turnOfAttacker is cleared. ListFloor is indexed by stair minus one, then by
                    // space.
                    if (this.unitController.IndexSpace == other.GetComponent<EnemyOntrigger>().enemyController.indexAttack)
                    {
                        Singleton<StartGameController>.Instance.ListFloor[this.unitController.CurrentStair - 1][other.GetComponent<EnemyOntrigger>().enemyController.IndexSpace].turnOfAttacker = false;
                    }
                }
            }
            else
            {
                if (this.unitController.currentRoomData.TrapSawID == 0)
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_0");
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySE("attack_1");
                }

                other.GetComponent<EnemyOntrigger>().HandleWhenGetDamge(damage + this.unitController.IncreaseDamgeUnit(), this.unitController.IsUnitSmall());
                if (this.unitController.IndexSpace == other.GetComponent<EnemyOntrigger>().enemyController.indexAttack)
                {
                    Singleton<StartGameController>.Instance.ListFloor[this.unitController.CurrentStair - 1][other.GetComponent<EnemyOntrigger>().enemyController.IndexSpace].turnOfAttacker = false;
                }
            }
            // After the hit, an ID 9 unit with both its zombie flag and skill active converts any
            // enemy except ID 13.
            if (this.UnitID == 9 && other.GetComponentInParent<EnemyController>().EnemyID != 13 && this.unitController.IsSkillZombie && this.unitController.isSkillUnit())
            {
                Singleton<SoundManager>.Instance.PlaySE("zombie");
                EnemyController enemyController = other.GetComponentInParent<EnemyController>();
                // The floor position and space index are read before the enemy object is recycled,
                // so the zombie takes the enemy's place.
                Vector2 anchoredPosition = Singleton<StartGameController>.Instance.ListFloor[enemyController.CurrentStair - 1][enemyController.IndexSpace].GetComponent<RectTransform>().anchoredPosition;
                Singleton<StartGameController>.Instance.ListFloor[enemyController.CurrentStair - 1][enemyController.IndexSpace].isHaveUnit = true;
                int indexSpace = enemyController.IndexSpace;
                other.transform.parent.gameObject.Recycle();
                UnitController zombieUnit = Singleton<StartGameController>.Instance.BodyGame.CreateNewUnitController(Singleton<StartGameController>.Instance.BodyGame.ListUnitComponent.GetComponent<RectTransform>());
                zombieUnit.InitUnitZombieFake(this.IndexRoom, anchoredPosition);
                zombieUnit.victimOfZombie = this.unitController;
                // The zombie is registered on this unit's stair at the enemy's space index.
                Singleton<StartGameController>.Instance.ListFloor[this.unitController.CurrentStair - 1][indexSpace].SetUnit(zombieUnit);
                // The conversion counts as an enemy death. If no enemies are still being created
                // and none remain, the result popup opens.
                Singleton<StartGameController>.Instance.CountEnemyDie++;
                Singleton<StartGameController>.Instance.ListEnemy.Remove(enemyController);
                if (!Singleton<StartGameController>.Instance.ProcessCreateEnemy && Singleton<StartGameController>.Instance.ListEnemy.Count == 0)
                {
                    Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.ResultPopup, 0, true, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, false, "window", 0f, 0f);
                }
                Singleton<StartGameController>.Instance.ListUnit.Add(zombieUnit);
            }
        }
    }
}

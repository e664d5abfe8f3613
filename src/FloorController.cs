/*
 * Represents one tile of a multi-stair fight grid and runs turn-based attacks between the unit,
 * enemy, boss and pet on it. Occupancy comes from 2D trigger events and from SetUnit and SetTrap.
 * Neighbouring tiles are reached through the shared StartGameController.ListFloor table, indexed
 * by Stair - 1 and then by tile index. When an occupant finishes an attack, its CompleteAttack
 * callback runs CompleteTurnAttack, which calls ReceiveTurnAttack on the struck tile; that tile
 * picks one occupant to strike back and schedules the reply one second later through
 * ControllAttacker. Occupant callbacks also start coroutines that retry an attack after 1.75
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorController : MonoBehaviour
{
    /// <summary>
    /// Keeps the enemy reference fixed once it is set, so OnTriggerStay2D does not swap it for
    /// another overlapping enemy until the held one exits.
    /// </summary>
    public bool isControllerLock = false;
    public int IndexSpace;
    public int Stair;
    //判断是否有魔王
    public bool isHaveBoss;
    public bool isHaveEnemy;
    public bool isHaveUnit;
    public bool isHaveRoom;
    public bool isHaveTrap;
    public bool isHavePet;
    public EnemyController enemyController;
    public UnitController unitController;
    public BossController bossController;
    public PetController petController;
    /// <summary>
    /// Set while this tile's occupant has a reply pending or running, which blocks a second reply
    /// in ReceiveTurnAttack. CompleteTurnAttack clears it.
    /// </summary>
    public bool turnOfAttacker;
    /// <summary>
    /// Index of the tile on the same stair that this tile's unit is attacking; -1 means there is no
    /// target.
    /// </summary>
    public int indexAttack = -1;
    public Coroutine unitAutoAttack;
    public Coroutine enemyAutoAttack;
    public Coroutine petAutoAttack;

    // Update is called once per frame
    void Update()
    {
        if (AppMannager.Mode != PlayMode.Fight && AppMannager.Mode != PlayMode.None)
        {
            indexAttack = -1;
            if (isHaveBoss) isHaveBoss = false;
            if (isHaveEnemy) isHaveEnemy = false;
            if (isHaveUnit) isHaveUnit = false;
            if (isHaveRoom) isHaveRoom = false;
            if (isHaveTrap) isHaveTrap = false;
            if (unitController != null) unitController = null;
            if (enemyController != null) enemyController = null;
            turnOfAttacker = false;
        }
        if (unitController != null)
        {
            //Đối với trường hợp là đang tấn công thì enemy bị remove khỏi trạng thái
            if (indexAttack != -1 && !Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexAttack].isHaveEnemy)
            {
                // After stopping the retry coroutine, the unit's newTurn flag is raised in its
                // place.
                indexAttack = -1;
                if (unitAutoAttack != null)
                {
                    StopCoroutine(unitAutoAttack);
                }
                unitController.newTurn = true;
            }
        }
        if (isHaveEnemy)
        {
            //Đối với trường hợp đang tấn công mà enemy bị gỡ khỏi gameobject, thì removeService
            if (enemyController == null)
            {
                // Runs in every mode, so a destroyed or cleared enemy reference also drops the
                // flag.
                isHaveEnemy = false;
            }
        }

        if (!isHaveEnemy)
        {
            if (enemyAutoAttack != null)
            {
                StopCoroutine(enemyAutoAttack);
            }
        }
        //Set Boss
        if (Stair == 4 && IndexSpace == 8)
        {
            // Tile 8 on stair 4 is forced to report a boss every frame, even right after the mode
            // reset above has cleared it.
            isHaveBoss = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (AppMannager.Mode == PlayMode.Fight)
        {
            if (other.tag == "MaoSpace")
            {
                isHaveBoss = true;
                bossController = other.GetComponentInParent<BossController>();
                // isHaveEnemy is left set here, but because enemyController is now null, Update
                // clears it on the next frame.
                isHaveUnit = false;
                unitController = null;
                enemyController = null;
            }
            else if (other.tag == "EnemySpace" && !isHaveUnit)
            {
                // Reached only when no unit holds the tile, so a unit keeps priority over an
                // incoming enemy.
                isControllerLock = true;
                isHaveEnemy = true;
                enemyController = other.GetComponentInParent<EnemyController>();
                unitController = null;
                bossController = null;
            }
        }
        // The pet hookup ignores the mode and applies only to tile 7 of stair 4. The pet's
        // callbacks are wired into this tile's turn logic in the same way SetUnit wires a unit's.
        if (other.tag == "Pet" && IndexSpace == 7 && Stair == 4)
        {
            isHavePet = true;
            petController = other.GetComponent<PetController>();
            petController.CompleteAttack = CompleteTurnAttack;
            petController.callBack = CheckCanAttackOfUnit;
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        // An enemy with isSkillUnit19 set is not picked up here. This path sets only the reference
        // and the lock, never isHaveEnemy.
        if (other.tag == "EnemySpace" && !isHaveUnit && !other.GetComponentInParent<EnemyController>().isSkillUnit19 && !isControllerLock)
        {
            enemyController = other.GetComponentInParent<EnemyController>();
            isControllerLock = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (AppMannager.Mode == PlayMode.Fight)
        {
            if (other.tag == "EnemySpace" && !isHaveUnit)
            {
                if (enemyController != null && enemyController.gameObject == other.transform.parent.gameObject)
                {
                    isControllerLock = false;
                    enemyController = null;
                    isHaveEnemy = false;
                }
            }
            else if (other.tag == "MaoSpace")
            {
                isHaveBoss = false;
                bossController = null;
            }
            else if (other.tag == "UnitSpace")
            {
                isHaveUnit = false;
                unitController = null;
            }
            else if (other.tag == "Trap")
            {
                isHaveTrap = false;
            }
        }
    }

    /// <summary>
    /// Receives the index of the tile the occupant hit, or a negative value when nothing was hit.
    /// It clears this tile's turn and, on a hit, asks the struck tile to respond.
    /// </summary>
    public void CompleteTurnAttack(int floorIndexGetDamge)
    {
        turnOfAttacker = false;
        if (floorIndexGetDamge > -1)
        {
            ConfirmAttackToNextSpace(floorIndexGetDamge);
        }
    }

    void ConfirmAttackToNextSpace(int indexFloor)
    {
        // Passes this tile's own IndexSpace, so the receiver knows which tile attacked it.
        Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexFloor].ReceiveTurnAttack(IndexSpace);
    }

    public void ReceiveTurnAttack(int indexFloor)
    {
        if (!turnOfAttacker && isHaveUnit && !unitController.isAttacking)
        {
            // A unit counterattacks when it has no target (-1), when its target is the attacker,
            // or when its target tile's enemy is aiming somewhere other than this tile. Example: a
            // unit on tile 3 targets tile 4, whose enemy aims at tile 5; a hit from tile 2 passes
            // the check, and the unit answers tile 2.
            int indexAttackOfUnit = unitController.IndexSpaceAttack;
            if (indexAttackOfUnit == -1 || (
                indexAttackOfUnit == indexFloor || (indexAttackOfUnit != indexFloor
                 && Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexAttackOfUnit].enemyController != null
                 && Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexAttackOfUnit].enemyController.indexAttack != IndexSpace)))
            {
                turnOfAttacker = true;
                if (unitAutoAttack != null)
                {
                    StopCoroutine(unitAutoAttack);
                }
                ControllAttacker(1, indexFloor);
            }
        }

        // Only one occupant replies to each hit. The enemy replies if it is idle and aiming at the
        // attacker; otherwise the pet replies if one is present.
        if (!turnOfAttacker)
        {
            if (isHaveEnemy && !enemyController.isAttacking && indexFloor == enemyController.indexAttack)
            {
                turnOfAttacker = true;
                if (enemyAutoAttack != null)
                {
                    StopCoroutine(enemyAutoAttack);
                }
                ControllAttacker(1, indexFloor);
            }
            else if (isHavePet)
            {
                turnOfAttacker = true;
                if (unitAutoAttack != null)
                {
                    StopCoroutine(unitAutoAttack);
                }
                // The pet's reply always targets tile 6, whichever tile struck.
                ControllAttacker(1, 6);
            }
        }
    }

    void ControllAttacker(float time, int indexFloor)
    {
        // LeanTween.value from 0 to 1 over the given time acts only as a delay. The callback then
        // reads occupancy afresh, because trigger events during the delay may have changed it.
        LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() =>
        {
            //ここからEnemyの攻撃制御 
            if (isHaveEnemy && enemyController.isStopMove)
            {
                if ((Singleton<StartGameController>.Instance.ListFloor[Stair - 1][enemyController.indexAttack].isHaveUnit
               && !Singleton<StartGameController>.Instance.ListFloor[Stair - 1][enemyController.indexAttack].unitController.isAttacking)
               || Singleton<StartGameController>.Instance.ListFloor[Stair - 1][enemyController.indexAttack].indexAttack != IndexSpace)
                {
                    enemyController.isCycleShortAttack = false;
                }
                else
                {
                    enemyController.isCycleShortAttack = false;
                }
            }
            //ここからUnitの攻撃制御
            if (isHaveUnit)
            {
                if (unitAutoAttack != null)
                {
                    StopCoroutine(unitAutoAttack);
                }
                if (Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexFloor].isHaveEnemy)
                {
                    if (!Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexFloor].enemyController.isAttacking
                      || Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexFloor].enemyController.indexAttack != IndexSpace)
                    {
                        //up
                        if ((indexFloor > IndexSpace && Stair % 2 == 0) || (indexFloor < IndexSpace && Stair % 2 == 1))
                        {
                            // The direction flag depends on stair parity. On even stairs a
                            // higher-index target gets false; on odd stairs a lower-index target
                            // gets false. Example: on stair 2, a unit on tile 3 attacking tile 4
                            // calls SkillShortOfUnit(false).
                            indexAttack = indexFloor;
                            unitController.SkillShortOfUnit(false);

                        }
                        else
                        {
                            indexAttack = indexFloor;
                            unitController.SkillShortOfUnit(true);
                        }
                    }
                    else
                    {
                        // The target's enemy is already attacking this tile, so the unit does not
                        // swing and only gets newTurn raised.
                        unitController.newTurn = true;
                    }
                }
                else
                {
                    unitController.newTurn = true;
                }
            }
            //ここからPetちゃん
            if (isHavePet)
            {
                if (unitAutoAttack != null)
                {
                    StopCoroutine(unitAutoAttack);
                }
                if (Singleton<StartGameController>.Instance.ListFloor[Stair - 1][indexFloor].isHaveEnemy)
                {
                    petController.PetAttackShort();
                }
                else
                {
                    petController.isturnAttack = true;
                }
            }
        });
    }

    void CheckCanAttackOfUnit(int indexSpaceAttack)
    {
        // Records the target and starts the delayed retry. The coroutine handle is kept so that
        // Update and ReceiveTurnAttack can stop it.
        indexAttack = indexSpaceAttack;
        unitAutoAttack = StartCoroutine(UnitCheckAndAttack(indexSpaceAttack));
    }

    IEnumerator UnitCheckAndAttack(int indexSpaceAttack)
    {
        // After 1.75 seconds, checks tile IndexSpace - 1 first and then IndexSpace + 1. It attacks
        // the first one holding an enemy that is idle or aimed elsewhere, and the direction flag
        // flips with the unit's CurrentStair parity.
        yield return new WaitForSeconds(1.75f);
        if (unitController != null && isHaveUnit)
        {
            if (Singleton<StartGameController>.Instance.ListFloor[Stair - 1][IndexSpace - 1].isHaveEnemy
                && (!Singleton<StartGameController>.Instance.ListFloor[Stair - 1][IndexSpace - 1].enemyController.isAttacking
                   || Singleton<StartGameController>.Instance.ListFloor[Stair - 1][IndexSpace - 1].enemyController.indexAttack != IndexSpace))
            {
                //up
                if (unitController.CurrentStair % 2 == 0)
                {
                    unitController.SkillShortOfUnit(true);
                }
                else
                {
                    unitController.SkillShortOfUnit(false);
                }
            }
            else if (Singleton<StartGameController>.Instance.ListFloor[Stair - 1][IndexSpace + 1].isHaveEnemy
                && (!Singleton<StartGameController>.Instance.ListFloor[Stair - 1][IndexSpace + 1].enemyController.isAttacking
                  || Singleton<StartGameController>.Instance.ListFloor[Stair - 1][IndexSpace + 1].enemyController.indexAttack != IndexSpace))
            {
                //up
                if (unitController.CurrentStair % 2 == 1)
                {
                    unitController.SkillShortOfUnit(true);
                }
                else
                {
                    unitController.SkillShortOfUnit(false);
                }
            }
            else
            {
                unitController.newTurn = true;
            }
        }
        if (isHavePet)
        {
            // Reads tile 6 of stair 4 directly, the same tile the pet's counterattack targets.
            if (Singleton<StartGameController>.Instance.ListFloor[3][6].isHaveEnemy)
            {
                petController.PetAttackShort();
            }
            else
            {
                petController.isturnAttack = true;
            }
        }
    }

    public void CheckCanAttackOfEnemy()
    {
        // After 1.75 seconds, the coroutine clears isCycleShortAttack, but only if an enemy is
        // still held and stopped.
        enemyAutoAttack = StartCoroutine(EnemyCheckAndAttack());
    }

    IEnumerator EnemyCheckAndAttack()
    {
        yield return new WaitForSeconds(1.75f);
        if (enemyController != null && enemyController.isStopMove)
        {
            enemyController.isCycleShortAttack = false;
        }
    }

    public void SetUnit(UnitController unit)
    {
        // Placing a unit drops the enemy and boss references and routes the unit's completion and
        // retry callbacks into this tile.
        unitController = unit;
        enemyController = null;
        bossController = null;
        isHaveUnit = true;
        unitController.CompleteAttack = CompleteTurnAttack;
        unitController.callBack = CheckCanAttackOfUnit;
    }

    public void RemoveUnit()
    {
        unitController = null;
        isHaveUnit = false;
    }

    public void SetTrap()
    {
        // The trap clears both references. Update then resets isHaveEnemy because enemyController
        // is null, while isHaveUnit keeps its current value.
        isHaveTrap = true;
        enemyController = null;
        unitController = null;
    }
}

/*
 * Runs one pooled enemy on a grid of rows and stair areas held by StartGameController. While
 * checkToAttack is set, Update tries in order: stay held by a status effect, fire at a target in
 * range, strike an adjacent one, wait behind a blocking neighbour or any drawback, or else free
 * its cell in PrepareToMove and step with MoveByLeanTween. MoveByLeanTween claims the next cell,
 * and on arrival CheckAfterMove re-arms the check. Stun, blind, poison and theft run on LeanTween
 * timers tied to this GameObject and share a hold counter. DecreaseHP applies damage and, at zero
 * HP, frees cells and rooms and recycles the object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds an EnemyView alongside this component, but the View field must still be assigned,
/// since every visual call goes through it.
/// </summary>
[RequireComponent(typeof(EnemyView))]
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Visual side of the enemy: Update pins its RectTrans z and toggles ImgGhost, and every
    /// facing, animation, HP bar and overlay change goes through it.
    /// </summary>
    public EnemyView View;
    /// <summary>
    /// Trigger helper: DelaySeconds hits the unitTransform it reports while a stun trigger is
    /// active, and DecreaseHP releases the Ghost unit it links on death.
    /// </summary>
    public EnemyOntrigger enemyOntrigger;
    /// <summary>
    /// Parent for spawned long-range attacks and heal-skill objects; it stays null until
    /// InitEnemyController stores bulletComponent, so both skills depend on initialisation having
    /// run.
    /// </summary>
    private GameObject AttackComponent = null;
    /// <summary>
    /// Pooled prefab spawned by CreateNewAttackObject for each long-range shot.
    /// </summary>
    public GameObject AttackPrefab;

    public GameObject ImgRetry;

    /// <summary>
    /// Data record from InitEnemyController; GetCurrentdefenseRate re-reads its DefenseEnemy every
    /// frame, and its Type gates the transfigure skill.
    /// </summary>
    public EnemyData TempEnemyData;
    public int EnemyID;

    /// <summary>
    /// Base damage after stage scaling; SkillIncreateDamageSameFloor adds row bonuses on top, and
    /// SkillTransfigure may divide or triple it.
    /// </summary>
    public float DamgeOfEnemy;
    /// <summary>
    /// Maximum HP after stage scaling and any tutorial tweak; RecoverHP clamps to it and the HP bar
    /// shows currentHpOfEnemy / HpOfEnemy.
    /// </summary>
    public float HpOfEnemy;
    public float currentHpOfEnemy;
    /// <summary>
    /// Percentage cut applied by HandleDamageUnitAttack. Update overwrites it every frame, so a
    /// value set directly lasts at most one frame.
    /// </summary>
    public int DefenseRate;
    /// <summary>
    /// Attack reach in cells, from enemyData.LimitAttack. A value of 0 makes the enemy melee-only
    /// through CheckSkillAttackShort; any other value makes it ranged-only through
    /// CheckSkillAttackLong.
    /// </summary>
    public int DistanceOfEnemy;

    /// <summary>
    /// Stones credited to the footer when this enemy dies.
    /// </summary>
    public int RedStone;

    /// <summary>
    /// True while the enemy holds its cell instead of walking. On death it decides which cell is
    /// freed. In CheckStopWhenTouchFriend, a neighbour's value decides whether boss contact is
    /// adopted from that neighbour.
    /// </summary>
    public bool isStopMove = false;
    /// <summary>
    /// While true, DelaySeconds loops zero-damage hits instead of making a normal melee attack.
    /// </summary>
    public bool isTriggerStun = false;
    /// <summary>
    /// Walking direction. False walks toward higher IndexSpace and down the stairs; true walks back
    /// toward lower IndexSpace and reverses facing and attack side. It is set on contact with a
    /// boss, or with a halted neighbour already in contact, and comeBack clears it.
    /// </summary>
    public bool isTouchBoss = false;

    /// <summary>
    /// Stops a second ranged shot from starting; it is cleared 1.5 s after each shot.
    /// </summary>
    public bool isCycleLongAttack = false;
    /// <summary>
    /// Set when a melee attack starts. PrepareToMove or the end of a stun or blind clears it, which
    /// lets Update start another attack.
    /// </summary>
    public bool isCycleShortAttack = false;

    /// <summary>
    /// One-shot request read by CheckAfterMove: the next arrival clears isTouchBoss, so the enemy
    /// walks forward again.
    /// </summary>
    public bool comeBack = false;

    public Transform trapFront;
    public bool isAttackShort;
    /// <summary>
    /// Passed by Update as the repeat delay, in seconds, for the stun-trigger loop in DelaySeconds.
    /// </summary>
    public const float SPEED_ATTACK = 1f;

    /// <summary>
    /// Duration in seconds of one cell step along a row and of most stair legs; the leg from stair
    /// slot 0 to slot 1 uses two fixed 0.5 s halves instead.
    /// </summary>
    public const float timeToMoveOneSpace = 1f;
    public const float timeToMoveOneStair = 1f;

    public float[] listPosToStop = new float[9] { -270f, -202f, -135f, -68f, 0f, 68f, 135f, 202f, 270f };

    /// <summary>
    /// Row index: 0 is the ground row ListFloorZero, and 1 to 4 address ListFloor[CurrentStair -
    /// 1]. Parity picks facing: walking forward on an even row faces right, on an odd row left.
    /// </summary>
    public int CurrentStair;
    /// <summary>
    /// Cell index 0 to 8 along the current row. InitEnemyController may start it at -1, so the
    /// first step lands on ground cell 0.
    /// </summary>
    public int IndexSpace;

    /// <summary>
    /// Stage of the row-to-row transition, as MoveByLeanTween advances it walking forward: 2 while
    /// walking along a row, -1 after reaching cell 8, 0 in the first stair slot of the next row, 1
    /// in the second, then 2 again at cell 0.
    /// </summary>
    public int IndexStair = 2;
    /// <summary>
    /// Counts finished melee attacks during the tutorial; it is reset when the tutorial advances on
    /// arrival from the stairs.
    /// </summary>
    private int CountTurnAttack = 0;

    /// <summary>
    /// Bound in CheckAfterMove to the current cell's CompleteTurnAttack, and called with the
    /// attacked cell index when a melee lunge ends.
    /// </summary>
    public FuntionWithParamInt CompleteAttack;

    /// <summary>
    /// Cell index of the target found by the last successful long or short attack check.
    /// </summary>
    public int indexAttack;
    /// <summary>
    /// Bound in CheckAfterMove to the current floor cell's CheckCanAttackOfEnemy. On the ground row
    /// it is not rebound and keeps its last value.
    /// </summary>
    public CallBack callBack;

    /// <summary>
    /// Results of the last HaveEnemyFriendSameStair scan, read by SkillIncreateDamageSameFloor.
    /// </summary>
    private bool isHaveEnenmyBoss = false;
    private bool isHaveEnemy11 = false;
    /// <summary>
    /// True while the enemy is in a stair area. Attack checks then return false, the ghost image is
    /// hidden, and the enemy vibrates while walking.
    /// </summary>
    public bool isInSideStair = false;

    /// <summary>
    /// Incremented for each hit in DecreaseHP; the ClearEffect coroutine waits for it to be back at
    /// zero.
    /// </summary>
    public int countEffectDamage = 0;
    /// <summary>
    /// Damage bonus fraction built by SkillIncreateDamageSameFloor: 0.5 for a boss on the row, plus
    /// 1 when the ID 11 flag is set.
    /// </summary>
    float enemyBossIncreateDamage = 0f;
    /// <summary>
    /// Count of row mates with EnemyID 3 or less, from the last scan.
    /// </summary>
    int numberEnemyIncreateDamage = 0;

    /// <summary>
    /// Completed poison cycles since Poison last started; multiplied by timeLoop and compared with
    /// timeOut.
    /// </summary>
    private int countLoopPoison = 0;
    /// <summary>
    /// True while a poison cycle chain runs; Poison will not start a second chain.
    /// </summary>
    public bool isPoison;

    /// <summary>
    /// Id of the current step or lunge tween; DrawBack cancels it so the step stops part-way.
    /// </summary>
    public int idTween;
    /// <summary>
    /// Id of the current drawback tween. DecreaseHP cancels it with its completion run, so the cell
    /// it claimed is released for a dead enemy.
    /// </summary>
    public int idTweenBack;

    /// <summary>
    /// Gate for the decision block in Update. It is cleared when a step or melee attack starts, so
    /// the enemy decides once per step, and it is set again by CheckAfterMove or when the attack
    /// ends.
    /// </summary>
    public bool checkToAttack = false;
    /// <summary>
    /// Hold flag kept by ChangeStatusStopToDoSomething; while it is true, Update keeps the enemy
    /// halted.
    /// </summary>
    public bool stopToDoSomething = false;

    /// <summary>
    /// Ten-second cooldown of the heal skill in SkillRecuperateForEnemy.
    /// </summary>
    public bool isRecuperated = false;
    /// <summary>
    /// Room chosen for a theft. While it is set, each arrival of enemy ID 9 retries
    /// SkillStolenCoin; both theft outcomes reset it to null.
    /// </summary>
    public RoomController RoomSkillEnemy9;

    /// <summary>
    /// Active overlays: after its hit flash, EffectGetDamge restores blind first, then stun.
    /// </summary>
    public bool isStun = false;
    public bool isBlind = false;

    /// <summary>
    /// True when no stun or blind is running. Each of them clears it, so the two exclude each
    /// other.
    /// </summary>
    public bool isGetEffect;

    /// <summary>
    /// Number of outstanding holds; stopToDoSomething clears only when the last one is released.
    /// </summary>
    public int CountStatement = 0;

    /// <summary>
    /// Snapshot of (CurrentStair, IndexSpace) taken in CheckAfterMove: x is the row, y the cell.
    /// DrawBack returns here, and the room at this coordinate is released after moving away or
    /// dying.
    /// </summary>
    public Vector2 OldCor;
    /// <summary>
    /// IndexStair at the same snapshot; DrawBack uses it to pick the stair slot to return to.
    /// </summary>
    public int OldIndexStair;
    /// <summary>
    /// Set for the length of a drawback, so DrawBackNext doesn't push this enemy again while it is
    /// already going back.
    /// </summary>
    public bool isDrawback = false;

    public bool getSkillSkeleton = false;

    /// <summary>
    /// Set when the row 3 transfigure has tripled the stats.
    /// </summary>
    public bool compeleteTransfigure = false;

    /// <summary>
    /// Makes CannotOpenRoom mark a room at most once per step; CheckAfterMove clears it.
    /// </summary>
    public bool lockOpenRoom = false;

    /// <summary>
    /// Melee cooldown: false from the start of a lunge until 1.25 s after it ends, or until
    /// PrepareToMove resets it.
    /// </summary>
    public bool reloadAttack = true;

    /// <summary>
    /// True during the fade-out, wait and fade-in of a successful theft.
    /// </summary>
    public bool isStolening = false;

    /// <summary>
    /// True while the melee lunge tween runs.
    /// </summary>
    public bool isAttacking = false;

    /// <summary>
    /// When true, poison ticks deal no damage.
    /// </summary>
    public bool isSkillUnit19 = false;
    /// <summary>
    /// Set on death; drawback completions read it to free their cell rather than claim it.
    /// </summary>
    public bool isDie = false;

    /// <summary>
    /// Set on reaching row 3, so the transfigure skill does not run again on later stairs.
    /// </summary>
    public bool isTransfigure = false;

    /// <summary>
    /// Room marked by CannotOpenRoom during the current step; it is released on death and dropped
    /// by CheckAfterMove.
    /// </summary>
    public RoomController roomLock;

    void Update()
    {
        // Resets the anchored z to 0 whenever anything has left it non-zero; every tween in this
        // class moves only x or y.
        if (View.RectTrans.anchoredPosition3D.z != 0)
        {
            View.RectTrans.anchoredPosition3D = new Vector3(View.RectTrans.anchoredPosition3D.x, View.RectTrans.anchoredPosition3D.y, 0);
        }

        // Recomputed every frame, so the +20 bonus in GetCurrentdefenseRate follows row mates as
        // they arrive, leave or die.
        DefenseRate = GetCurrentdefenseRate();

        // Back in preparation mode the enemy returns itself to the pool; the rest of this frame
        // still runs.
        if (AppMannager.Mode == PlayMode.Prepair)
        {
            gameObject.Recycle();
        }

        // Enemy ID 8 tries its heal each frame it is halted on a row. The 10 s isRecuperated
        // cooldown inside the skill keeps it from firing more often.
        if (EnemyID == 8 && isStopMove && !isInSideStair)
        {
            SkillRecuperateForEnemy();
        }

        // One decision per armed check, in priority order: held by a status, ranged shot, melee
        // strike, blocked, or step. Only the melee and step branches clear checkToAttack, so the
        // other branches are evaluated again every frame.
        if (checkToAttack)
        {
            if (!isInSideStair)
            {
                // Facing comes from row parity and is reversed when touching a boss. Forward on
                // row 1 (odd) gives LookLeft(true); forward on row 2 gives LookLeft(false).
                if (!isTouchBoss)
                {
                    if (CurrentStair % 2 == 0)
                    {
                        View.LookLeft(false);
                    }
                    else
                    {
                        View.LookLeft(true);
                    }
                }
                else
                {
                    if (CurrentStair % 2 == 0)
                    {
                        View.LookLeft(true);
                    }
                    else
                    {
                        View.LookLeft(false);
                    }
                }
            }
            // Held by stun, blind or theft: stay in place and stop the vibrate.
            if(stopToDoSomething)
            {
                isStopMove = true;
                if (View.EnemyIcon.isVibrate)
                {
                    View.EnemyIcon.isVibrate = false;
                }
            }
            else if (CheckSkillAttackLong() )
            {
                // Ranged target found: halt, and fire only if the 1.5 s shot cycle is free.
                isStopMove = true;

                if (View.EnemyIcon.isVibrate)
                {
                    View.EnemyIcon.isVibrate = false;
                }

                if (!isCycleLongAttack)
                {
                    isCycleLongAttack = true;
                    SkillAttackLongOfEnemy();
                }
            }
            else if (CheckSkillAttackShort())
            {
                // Melee target found: halt and hand over to SkillAttackShortOfEnemy, whose attack
                // path sets checkToAttack again itself.
                isStopMove = true;

                if (View.EnemyIcon.isVibrate)
                {
                    View.EnemyIcon.isVibrate = false;
                }

                if (!isCycleShortAttack)
                {
                    isCycleShortAttack = true;
                    checkToAttack = false;
                    SkillAttackShortOfEnemy(SPEED_ATTACK);
                }
            }

            else if ((CheckStopWhenTouchFriend() == true || Singleton<AppMannager>.Instance.NumberDrawbacking > 0))
            {
                // A neighbour blocks, or some enemy is being drawn back. NumberDrawbacking is
                // global, so every enemy waits until all drawbacks finish.
                isStopMove = true;

                if (View.EnemyIcon.isVibrate)
                {
                    View.EnemyIcon.isVibrate = false;
                }
            }
            
            else
            {
                // Free to walk; inside a stair the vibrate starts once. PrepareToMove must free
                // the current cell before MoveByLeanTween claims the next, or the enemy would be
                // recorded in two cells.
                if (isInSideStair && !View.EnemyIcon.isVibrate)
                {
                    View.EnemyIcon.isVibrate = true;
                    View.EnemyIcon.VibrateEnemy();
                }
                PrepareToMove();
                MoveByLeanTween();
            }
           
        }

       // The ghost image shows only outside stair areas.
       if(isInSideStair)
        {
            View.ImgGhost.enabled = false;
        }
       else
        {
            View.ImgGhost.enabled = true;
        }
    }
    /// <summary>
    /// Adds value and clamps at HpOfEnemy: with HpOfEnemy 100, current 90 and value 25, the result
    /// is 100, not 115. The HP bar is not refreshed here.
    /// </summary>
    public void RecoverHP(float value)
    {
        if(currentHpOfEnemy + value > HpOfEnemy)
        {
            currentHpOfEnemy = HpOfEnemy;
        }
        else
        {
            currentHpOfEnemy += value;
        }
    }

    /// <summary>
    /// Ignored while already stunned, or while any stun or blind runs (isGetEffect false). It adds
    /// one hold and shows the overlay. After time seconds it releases that hold, clears
    /// isCycleShortAttack so a melee attack can start again, calls callBack and resets the flags.
    /// The timer is tied to the GameObject, so cancelling its tweens on death stops it.
    /// </summary>
    public void StunByUnit(float time)
    {
        if (!isStun && isGetEffect)
        {
            isStun = true;
            isGetEffect = false;
            ChangeStatusStopToDoSomething(true);
            View.EffectStun();
            LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() =>
            {
                ChangeStatusStopToDoSomething(false);
                isCycleShortAttack = false;
                callBack();
                isStun = false;
                isGetEffect = true;
                View.ClearEffect();
            });
        }
    }

    /// <summary>
    /// One poison cycle is four quarter-length colour tweens: purple in, white out, purple in,
    /// white out. Damage lands once per cycle, at the peak of the second pulse. The red channel
    /// fades to 1 - 102/255 = 0.6 and green to 1 - 204/255 = 0.2, which matches Color32(153, 51,
    /// 255) set at each peak. An enemy back in the pool, dead or recycled at the fight's end, is
    /// inactive and is poisoned no further.
    /// </summary>
    void PoisonByUnit(float damge = 0, float timeLoop = 0, float timeOut = -1f)
    {
        // Entry check for every cycle, including each restart from the end of the previous cycle.
        if (isPoison && gameObject.activeSelf)
        {
            LeanTween.value(gameObject, 0f, 1f, timeLoop / 4).setOnUpdate((float value) =>
            {
                Color color = View.EnemyIcon.GetComponent<Image>().color;
                color.r = 1 - value * 102f / 255;
                color.g = 1 - value * 204f / 255;
                View.EnemyIcon.GetComponent<Image>().color = color;
            }).setOnComplete(() =>
            {
                View.EnemyIcon.GetComponent<Image>().color = new Color32(153, 51, 255, 255);

                LeanTween.value(gameObject, 1f, 0f, timeLoop / 4).setOnUpdate((float value) =>
                {
                    Color color = View.EnemyIcon.GetComponent<Image>().color;
                    color.r = 1 - value * 102f / 255;
                    color.g = 1 - value * 204f / 255;
                    View.EnemyIcon.GetComponent<Image>().color = color;
                }).setOnComplete(() =>
                {
                    View.EnemyIcon.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                    // Rechecked mid-cycle, so clearing isPoison elsewhere or recycling the enemy
                    // stops the cycle before the damage tick.
                    if (isPoison && gameObject.activeSelf)
                    {
                        LeanTween.value(gameObject, 0f, 1f, timeLoop / 4).setOnUpdate((float value) =>
                        {
                            Color color = View.EnemyIcon.GetComponent<Image>().color;
                            color.r = 1 - value * 102f / 255;
                            color.g = 1 - value * 204f / 255;
                            View.EnemyIcon.GetComponent<Image>().color = color;
                        }).setOnComplete(() =>
                        {
                            View.EnemyIcon.GetComponent<Image>().color = new Color32(153, 51, 255, 255);

                            // Damage tick, skipped in result mode or while isSkillUnit19 is set.
                            // The true flag means a poison kill counts in NumberUnitSmallKill.
                            if (AppMannager.Mode != PlayMode.Result && !isSkillUnit19)
                            {
                                HandelEnemyWhileAttack(damge, true);
                            }

                            LeanTween.value(gameObject, 1f, 0f, timeLoop / 4).setOnUpdate((float value) =>
                            {
                                Color color = View.EnemyIcon.GetComponent<Image>().color;
                                color.r = 1 - value * 102f / 255;
                                color.g = 1 - value * 204f / 255;
                                View.EnemyIcon.GetComponent<Image>().color = color;
                            }).setOnComplete(() =>
                            {
                                View.EnemyIcon.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                                // A timeOut below zero repeats until isPoison is cleared
                                // elsewhere; otherwise cycles continue while countLoopPoison *
                                // timeLoop < timeOut. With timeLoop 2 and timeOut 5: after cycle
                                // 1, 2 < 5; after cycle 2, 4 < 5; after cycle 3, 6 is not below 5,
                                // so three ticks land and isPoison is cleared.
                                countLoopPoison++;

                                if (timeOut < 0)
                                {
                                    PoisonByUnit(damge, timeLoop, timeOut);
                                }
                                else if (countLoopPoison * timeLoop < timeOut)
                                {
                                    PoisonByUnit(damge, timeLoop, timeOut);
                                }
                                else
                                {
                                    isPoison = false;
                                }
                            });
                        });
                    }
                });
            });
        }
    }

    /// <summary>
    /// Starts a chain only when none is running. A second call while poisoned is ignored, keeping
    /// the first call's damage, period and timeout. countLoopPoison restarts at zero, so the
    /// timeout counts from this call.
    /// </summary>
    public void Poison(float damge = 0, float timeLoop = 0, float timeOut = -1f)
    {
        if (!isPoison)
        {
            isPoison = true;
            countLoopPoison = 0;
            PoisonByUnit(damge, timeLoop, timeOut);
        }
    }

    /// <summary>
    /// Same timing and hold as StunByUnit, with the blind overlay. Both share isGetEffect, so a
    /// blind during a stun is ignored, and the other way round.
    /// </summary>
    public void BlindByUnit(float time)
    {
        if(!isBlind && isGetEffect)
        {
            isBlind = true;
            isGetEffect = false;
            ChangeStatusStopToDoSomething(true);
            View.EffectBlind();
            LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() =>
            {
                ChangeStatusStopToDoSomething(false);
                isCycleShortAttack = false;
                callBack();
                isBlind = false;
                isGetEffect = true;
                View.ClearEffect();
            });
        }
    }

    /// <summary>
    /// Hold counter behind stopToDoSomething: true adds a hold, false releases one and clears the
    /// flag only when the last hold goes. Example: stun (count 1), then theft (count 2); the stun
    /// ending leaves 1 and the enemy still held, and the theft ending brings 0 and frees it. A
    /// release at count 0 changes nothing.
    /// </summary>
    public void ChangeStatusStopToDoSomething(bool status)
    {
        if(status)
        {
            stopToDoSomething = true;
            CountStatement++;
        }
        else
        {
            if (CountStatement == 1)
            {
                stopToDoSomething = false;
            }
            if (CountStatement > 0)
            {
                CountStatement--;
            }
        }
    }    

    /// <summary>
    /// Applies a hold (true) or a release (false) after time seconds, through a tween that is
    /// cancelled along with the GameObject's other tweens.
    /// </summary>
    public void WaitBeforMove(bool status, float time)
    {
        LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() =>
        {
            ChangeStatusStopToDoSomething(status);
        });
    }

    /// <summary>
    /// Swaps in the hit material for 1/6 s, then removes it and re-applies whichever overlay is
    /// still active, with blind taking precedence over stun.
    /// </summary>
    public void EffectGetDamge()
    {
        View.EnemyIcon.ImgEnemy.material = View.effect;
        LeanTween.value(gameObject, 0f, 1f, 1 / 6f).setOnComplete(() =>
        {
            View.EnemyIcon.ImgEnemy.material = null;
            if(isBlind)
            {
                View.EffectBlind();
            }
            else if(isStun)
            {
                View.EffectStun();
            }    
            else
            {
                View.ClearEffect();
            }    
        });
    }    

    /// <summary>
    /// Resets per-step attack state and releases the occupied cell, so MoveByLeanTween can claim
    /// the next one; Update calls the two back to back.
    /// </summary>
    private void PrepareToMove()
    {
        isCycleShortAttack = false;
        checkToAttack = false;
        reloadAttack = true;
        isStopMove = false;

       // StopCoroutine runs on this component, so it stops the cell's auto-attack only if that
       // coroutine was started on this enemy.
       if (CurrentStair > 0 && !isInSideStair)
        {
            if(Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].enemyAutoAttack != null)
            {
                StopCoroutine(Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].enemyAutoAttack);
            }    
        }
        if (!isInSideStair)
        {
            if (CurrentStair > 0)
            {
                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].isHaveEnemy = false;
                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].enemyController = null;
                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].turnOfAttacker = false;
            }
            else
            {
                // Ground row: cell 0 stays claimed when the enemy is there and touching a boss;
                // any other ground cell is freed.
                if ((IndexSpace == 0 && isTouchBoss) == false)
                {
                    Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace].isHaveEnemy = false;
                    Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace].enemyController = null;
                }
            }
        }
        else
        {
            // Inside a stair, the slot this enemy occupies, ListAreaStair[CurrentStair -
            // 1][IndexStair], is freed.
            Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair].isHaveEnemy = false;
            Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair].enemyController = null;
        }
    }

    /// <summary>
    /// Prepares a pooled enemy for a new run. It hides the object, resets the status flags a
    /// previous life may have left, loads stage-scaled stats, and picks name and sprite by EnemyID.
    /// Activation and the first step wait for a zero-length tween, so they happen on a later
    /// LeanTween update, and only if the mode is still Fight.
    /// </summary>
    public void InitEnemyController(EnemyData enemyData, Vector2 pos, int phase, GameObject bulletComponent, int indexSpace =-1)
    {
        gameObject.SetActive(false);
        CurrentStair = 0;
        IndexSpace = indexSpace;
        // Deferred start: with indexSpace -1, the first MoveByLeanTween step claims ground cell 0
        // and walks to it.
        LeanTween.value(gameObject, 0f, 1f, 0f).setOnComplete(() =>
        {
            if (AppMannager.Mode == PlayMode.Fight)
            {
                gameObject.SetActive(true);
                MoveByLeanTween();
            }
        });
        AttackComponent = bulletComponent;
        checkToAttack = false;
        isDie = false;
        isTouchBoss = false;
        isTriggerStun = false;
        isAttackShort = true;
        stopToDoSomething = false;
        isGetEffect = true;
        isStun = false;
        isBlind = false;
        isRecuperated = false;
        RoomSkillEnemy9 = null;
        getSkillSkeleton = false;
        compeleteTransfigure = false;
        lockOpenRoom = false;
        comeBack = false;
        reloadAttack = true;
        isStolening = false;
        isAttacking = false;
        isSkillUnit19 = false;
        isTransfigure = false;
        CountStatement = 0;
        countLoopPoison = 0;
        isPoison = false;
        isCycleLongAttack = false;
        IndexStair = 2;
        View.ImgGhost.enabled = true;
        TempEnemyData = enemyData;
        EnemyID = enemyData.EnemyID;
        // Enemy ID 13 takes a boss name. Others show their data name, and IDs 3 or less may
        // replace it from ListNameBrave.
        if (EnemyID != 13)
        {
            View.NameEnemy.text = enemyData.EnemyName;
            if (enemyData.EnemyID <= 3)
            {
                foreach (NameBrave nameBrave in InputEnemyData.ListNameBrave)
                {
                    // Scene number = (StageCurrent - 1) * 8 + SceneCurrent; stage 2 scene 3 gives
                    // 11. The first entry with that scene wins.
                    if (nameBrave.scene == (LocalStorage.StageCurrent - 1) * 8 + LocalStorage.SceneCurrent)
                    {
                        View.NameEnemy.text = nameBrave.name;
                        break;
                    }
                }
            }

        }
        else
        {
            // Name index is the stage itself up to stage 8; past it, StageCurrent / 2 - phase with
            // integer division, so stage 10 phase 1 gives 4.
            View.NameEnemy.text = InputEnemyData.GetNameBoss(LocalStorage.StageCurrent <= 8 ? LocalStorage.StageCurrent : LocalStorage.StageCurrent / 2 - phase);
        }
        View.NameEnemy.gameObject.SetActive(true);

        // Stage scaling of attack and HP, as percentages; see GetDamageOfEnemyLevel.
        DamgeOfEnemy = GetDamageOfEnemyLevel(enemyData.Attack);
        DefenseRate = InputDefenseData.GetDefenseRateByDefenseType(enemyData.DefenseEnemy);
        RedStone = enemyData.RedStone;
        HpOfEnemy = GetHpOfEnemyLevel(enemyData.HitPoint);

        // Tutorial-only tweaks applied before currentHpOfEnemy is filled: enemy 9 loses 80 HP, and
        // enemy 4 has its HP doubled.
        if(TutorialController.IsTutorial)
        {
            if(EnemyID == 9)
            {
                HpOfEnemy -= 80;
            }
            if(EnemyID == 4)
            {
                HpOfEnemy *= 2;
            }
        }    

        // Starts at full health with the bar hidden; MoveByLeanTween shows it after the first
        // step.
        currentHpOfEnemy = HpOfEnemy;
        View.SetPositionEnemyObject(pos);
        View.SetSliderHp(currentHpOfEnemy / HpOfEnemy);
        View.ShowSliderHp(false);
        DistanceOfEnemy = enemyData.LimitAttack;
        // Sprite choice: the boss by stage and phase, enemy 12 its first transfigure stage, others
        // their default.
        if(EnemyID == 13)
        {
            SetIconEnemyBoss(phase);
        }
        else if (EnemyID == 12)
        {
            SetIconEnemyTransfigure(0);
        }
        else
        {
            SetIconEnemyNormal();
        }
    }

    /// <summary>
    /// Ranged check. It scans from the neighbour outward in the walking direction, within
    /// DistanceOfEnemy cells clamped to 0..8, and stores the first target in indexAttack.
    /// IndexSpace 6 with distance 3 gives indexMin 3 and indexMax 8, so a forward scan checks cells
    /// 7 and 8. Melee enemies, enemies inside a stair and rows past 4 get false.
    /// </summary>
    private bool CheckSkillAttackLong()
    {
        if (DistanceOfEnemy == 0)
        {
            return false;
        }

        if(isInSideStair)
        {
            return false;
        }

        int indexMin = IndexSpace - DistanceOfEnemy > 0 ? IndexSpace - DistanceOfEnemy : 0;
        int indexMax = IndexSpace + DistanceOfEnemy > 8 ? 8 : IndexSpace + DistanceOfEnemy;

        if (CurrentStair == 0)
        {
            if (!isTouchBoss)
            {
                // On the ground row, units and sale spots count as targets.
                for (int i = IndexSpace + 1; i <= indexMax; i++)
                {
                    if (Singleton<StartGameController>.Instance.ListFloorZero[i].isHaveUnit || Singleton<StartGameController>.Instance.ListFloorZero[i].isHaveSale)
                    {
                        indexAttack = i;
                        return true;
                    }
                }
            }
            else
            {
                for (int i = IndexSpace - 1; i >= indexMin; i--)
                {
                    if (Singleton<StartGameController>.Instance.ListFloorZero[i].isHaveUnit || Singleton<StartGameController>.Instance.ListFloorZero[i].isHaveSale)
                    {
                        indexAttack = i;
                        return true;
                    }
                }
            }
        }
        else if (CurrentStair >= 1 && CurrentStair <= 4)
        {
            // On floor rows, units and traps count as targets, and pets too when walking forward;
            // facing is also set here.
            if (!isTouchBoss)
            {
                if (CurrentStair % 2 == 0)
                {
                    View.LookLeft(false);
                }
                else
                {
                    View.LookLeft(true);
                }
                for (int i = IndexSpace + 1; i <= indexMax; i++)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][i].isHaveUnit)
                    {
                        indexAttack = i;
                        return true;
                    }
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][i].isHaveTrap)
                    {
                        indexAttack = i;
                        return true;
                    }
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][i].isHavePet)
                    {
                        indexAttack = i;
                        return true;
                    }
                }
            }
            else
            {
                for (int i = IndexSpace - 1; i >= indexMin; i--)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][i].isHaveUnit)
                    {
                        indexAttack = i;
                        return true;
                    }
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][i].isHaveTrap)
                    {
                        indexAttack = i;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Melee check, only for DistanceOfEnemy 0; it looks only at the adjacent cell in the walking
    /// direction.
    /// </summary>
    private bool CheckSkillAttackShort()
    {
        if (DistanceOfEnemy != 0)
        {
            return false;
        }

        if (isInSideStair)
        {
            return false;
        }

        if (CurrentStair == 0)
        {
            if (!isTouchBoss)
            {
                // On the ground row the only melee target is the sale spot at cell 8, struck from
                // cell 7 while walking forward.
                if (IndexSpace == 7)
                {
                    if (Singleton<StartGameController>.Instance.ListFloorZero[8].isHaveSale)
                    {
                        indexAttack = IndexSpace + 1;
                        return true;
                    }
                }
            }
        }
        else if (CurrentStair >= 1 && CurrentStair <= 4)
        {
            if (!isTouchBoss)
            {
                if (CurrentStair % 2 == 0)
                {
                    View.LookLeft(false);
                }
                else
                {
                    View.LookLeft(true);
                }

                // Cell 8 has no forward neighbour on the row, so there is no melee target.
                if (IndexSpace == 8 || isInSideStair)
                {
                    return false;
                }

                // Forward, a unit, trap or pet in IndexSpace + 1 counts; walking back, only a unit
                // or trap in IndexSpace - 1 counts.
                if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveUnit
                    || Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveTrap
                    || Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHavePet)
                {
                    indexAttack = IndexSpace + 1;
                    return true;
                }
            }
            else
            {
                if (IndexSpace == 0)
                {
                    return false;
                }

                if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].isHaveUnit
                    || Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].isHaveTrap)
                {
                    indexAttack = IndexSpace - 1;
                    return true;
                }
            }
        }


        return false;
    }

    /// <summary>
    /// Decides whether the next spot in the walking direction is blocked; false means the way is
    /// clear. It also spreads boss contact: isTouchBoss is set when the boss itself is next, or
    /// when the next enemy is touching a boss and has stopped. When the boss itself is next,
    /// MaoObject is told to move and is given this enemy's transform.
    /// </summary>
    private bool CheckStopWhenTouchFriend()
    {
        if (CurrentStair == 0)
        {
            if (!isTouchBoss)
            {
                // Ground cell 8 faces the first slot of ListAreaStair[0]. The way is clear only
                // when IndexStair is -1 and that slot has neither enemy nor boss; any other case
                // holds.
                if (IndexSpace == 8)
                {
                    if (IndexStair == -1 && !Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][IndexStair + 1].isHaveBoss && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][IndexStair + 1].enemyController == null)
                    {
                        return false;
                    }
                    else if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss ||
                        (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController != null && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController.isTouchBoss))
                    {
                        if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController.isStopMove))
                        {
                            isTouchBoss = true;
                        }
                        if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss)
                        {
                            Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
                            Singleton<StartGameController>.Instance.MaoObject.enemyTouch = transform;
                        }

                        return true;
                    }
                    else { return true; }
                }
                else
                {
                    // Other ground cells are blocked by any enemy in the next cell, adopting
                    // isTouchBoss at once if that enemy has it.
                    if (Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + 1].enemyController != null && !Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + 1].enemyController.isTouchBoss)
                    {
                        return true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + 1].enemyController != null && Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + 1].enemyController.isTouchBoss)
                    {
                        isTouchBoss = true;
                        return true;
                    }
                }
            }
            else
            {
                // Walking back on the ground, cell 0 returns false; other cells are blocked by an
                // enemy or the boss in the previous cell.
                if (IndexSpace == 0)
                {
                    return false;
                }

                if (Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace - 1].enemyController != null
                    || Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace - 1].isHaveBoss)
                {
                    return true;
                }
            }
        }
        else if (CurrentStair >= 1 && CurrentStair <= 4)
        {
            if (!isTouchBoss)
            {
                // Row cell 0, walking forward: what lies ahead depends on IndexStair. 0 looks at
                // stair slot 1, 1 at row cell 0, and 2 at row cell 1. Each returns false only if
                // that spot has neither enemy nor boss. An enemy there that is not touching a boss
                // ends in a return of true.
                if (IndexSpace == 0)
                {
                    #region
                    if (IndexStair == 0)
                    {
                        if (!Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].isHaveBoss && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair+1].enemyController == null)
                        {
                            return false;
                        }
                        else if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].enemyController != null
                            && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].enemyController.isTouchBoss))
                        {
                            if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].enemyController.isStopMove))
                            {
                                isTouchBoss = true;
                            }
                            if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair + 1].isHaveBoss)
                            {
                                Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
                                Singleton<StartGameController>.Instance.MaoObject.enemyTouch = transform;
                            }

                            return true;
                        }
                        else { return true; }
                    }
                    else if (IndexStair == 1)
                    {
                        if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController == null && !Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveBoss)
                        {
                            return false;
                        }
                        else if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController != null 
                            && Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController.isTouchBoss))
                        {
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController.isStopMove))
                            {
                                isTouchBoss = true;
                            }
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveBoss)
                            {
                                Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
                                Singleton<StartGameController>.Instance.MaoObject.enemyTouch = transform;
                            }

                            return true;
                        }
                    }
                    else if(IndexStair == 2)
                    {
                        if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].enemyController == null && !Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].isHaveBoss)
                        {
                            return false;
                        }
                        else if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].enemyController != null
                            && Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].enemyController.isTouchBoss))
                        {
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].enemyController.isStopMove))
                            {
                                isTouchBoss = true;
                            }
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][1].isHaveBoss)
                            {
                                Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
                                Singleton<StartGameController>.Instance.MaoObject.enemyTouch = transform;
                            }

                            return true;
                        }
                    }    
                    #endregion
                    return true;
                }

                else if (IndexSpace == 8)
                {
                    #region 
                    // Row cell 8, walking forward, looks at the first slot of the next stair area,
                    // ListAreaStair[CurrentStair][0]. The rules are the same as for ground cell 8,
                    // without the IndexStair test.
                    if (!Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController == null)
                    {
                        return false;
                    }
                    else if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss ||
                        (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController != null && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController.isTouchBoss))
                    {
                        if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss ||
                           (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController.isStopMove))
                        {
                            isTouchBoss = true;
                        }

                        if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss)
                        {
                            Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
                            Singleton<StartGameController>.Instance.MaoObject.enemyTouch = transform;
                        }

                        return true;
                    }
                    else { return true; }
                    #endregion
                }

                else if (IndexSpace > 0)
                {
                    // Middle cells: an enemy in the next cell that is not touching a boss blocks
                    // outright. The boss, or an enemy touching a boss, blocks and may pass on
                    // isTouchBoss.
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController != null && !Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController.isTouchBoss)
                    {
                        return true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveBoss ||
                        (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController != null 
                        && Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController.isTouchBoss))
                    {
                        if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveBoss ||
                            (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController.isStopMove))
                        {
                            isTouchBoss = true;
                        }

                        if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveBoss)
                        {
                            Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
                            Singleton<StartGameController>.Instance.MaoObject.enemyTouch = transform;
                        }

                        return true;
                    }
                }
            }
            else
            {
                // Walking back from row cell 0: with IndexStair above 0, the stair slot IndexStair
                // - 1 must hold an enemy or boss to block. With IndexStair 0, the check is on cell
                // 8 of the row below, which is the ground row when on row 1.
                if (IndexSpace == 0)
                {
                    #region 
                    if (IndexStair > 0 && !Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].isHaveBoss && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].enemyController == null)
                    {
                        return false;
                    }
                    else
                    {
                        if(IndexStair == 0)
                        {
                            if(CurrentStair == 1)
                            {
                                if (Singleton<StartGameController>.Instance.ListFloorZero[8].enemyController == null && !Singleton<StartGameController>.Instance.ListFloorZero[8].isHaveBoss)
                                {
                                    return false;
                                }
                            }
                            else if(CurrentStair > 1)
                            {
                                if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].enemyController == null && !Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].isHaveBoss)
                                {
                                    return false;
                                }
                            }    
                        }    

                        return true;
                    }
                    #endregion
                }
                else
                {
                    // Other cells walking back are blocked by an enemy or the boss in IndexSpace -
                    // 1.
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].enemyController != null ||
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].isHaveBoss)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sprite lists are indexed by EnemyID - 1, and index 0 is the default sprite.
    /// </summary>
    public void SetIconEnemyNormal()
    {
        View.SetImageOfEnemy(Singleton<ResourcesManager>.Instance.EnemyList[EnemyID - 1].EnemyStair[0]);
    }

    /// <summary>
    /// Same stage and phase mapping as the boss name, minus one for the zero-based list: stage 5
    /// gives 4, and stage 12 phase 2 gives 12 / 2 - 2 - 1 = 3.
    /// </summary>
    public void SetIconEnemyBoss(int phase)
    {
        View.SetImageOfEnemy(Singleton<ResourcesManager>.Instance.EnemyList[EnemyID - 1].EnemyStair[LocalStorage.StageCurrent <= 8 ? LocalStorage.StageCurrent - 1 : LocalStorage.StageCurrent / 2 - phase - 1]);
    }
    /// <summary>
    /// Index is the transfigure stage, 0, 1 or 2, as passed by SkillTransfigure.
    /// </summary>
    public void SetIconEnemyTransfigure(int index)
    {
        View.SetImageOfEnemy(Singleton<ResourcesManager>.Instance.EnemyList[EnemyID - 1].EnemyStair[index]);
    }

    /// <summary>
    /// The stage value is a percentage: attack 40 at 150 gives 40 * 150 / 100 = 60.
    /// </summary>
    public float GetDamageOfEnemyLevel(float damageEnemy)
    {
        return damageEnemy * InputLevelEnemyData.GetAttackIncreeByStageID(LocalStorage.StageCurrent) / 100f;
    }

    /// <summary>
    /// Same percentage scaling for HP: 200 at 120 gives 240.
    /// </summary>
    public float GetHpOfEnemyLevel(float hpEnemy)
    {
        return hpEnemy * InputLevelEnemyData.GetHpIncreeByStageID(LocalStorage.StageCurrent) / 100f;
    }

    /// <summary>
    /// timeDelay is the wait between repeats while a stun trigger is active. Otherwise the cadence
    /// comes from reloadAttack.
    /// </summary>
    public void SkillAttackShortOfEnemy(float timeDelay)
    {
        DelaySeconds(timeDelay);
    }

    private void DelaySeconds(float timeDelay)
    {
        // While a stun trigger is active, the unit in contact is hit for zero damage and the call
        // repeats after timeDelay seconds.
        if (isTriggerStun)
        {
            if (enemyOntrigger.unitTransform != null && enemyOntrigger.unitTransform.gameObject.activeInHierarchy)
            {
                enemyOntrigger.unitTransform.GetComponentInParent<UnitController>().HanldeUnitWhileAttack(0);
            }

            LeanTween.value(gameObject, 0f, 1f, timeDelay).setOnComplete(() =>
            {
                SkillAttackShortOfEnemy(timeDelay);
            });
        }
        else
        {
            isAttackShort = true;

            // Normal melee: lunge now if the reload has passed; otherwise only set checkToAttack
            // again.
            if(reloadAttack)
            {
                reloadAttack = false;
                isAttacking = true;
                AttackShortAnimation();
            }
            else
            {
                checkToAttack = true;
            }    
        }
    }

    /// <summary>
    /// Tutorial step: waits until countEffectDamage is back at zero, then advances the tutorial
    /// part. It is started after a melee lunge in part 25.
    /// </summary>
    public IEnumerator ClearEffect()
    {
        yield return new WaitUntil(() => countEffectDamage == 0);
        Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
    }

    /// <summary>
    /// Melee lunge: 20 units toward the target in 0.15 s with ease-in, then back to the start x in
    /// 0.15 s with ease-out. The side follows isTouchBoss and row parity. On return it sets
    /// checkToAttack, reports the attacked cell through CompleteAttack and callBack, starts the
    /// 1.25 s reload and clears isAttacking.
    /// </summary>
    public void AttackShortAnimation()
    {
        // The start x is captured once, so the return lands exactly where the lunge began.
        var currentPosX = GetComponent<RectTransform>().anchoredPosition.x;

        // Forward on an odd row faces left: lunge to x - 20, attacked cell IndexSpace + 1.
        if (isTouchBoss == false && CurrentStair % 2 == 1)
        {
            idTween = LeanTween.moveLocalX(gameObject, currentPosX - 20, 0.15f).setEase(LeanTweenType.easeInQuint)
            .setOnComplete(() =>
            {
                idTween = LeanTween.moveLocalX(gameObject, currentPosX, 0.15f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() =>
                {
                    checkToAttack = true;
                    CompleteAttack(IndexSpace + 1);
                    if (callBack != null)
                    {
                        callBack();
                    }
                    // The reload ends 1.25 s after the lunge returns, so the next lunge starts at
                    // least 1.55 s after this one began, unless PrepareToMove resets reloadAttack
                    // earlier.
                    LeanTween.value(gameObject, 0f, 1f, 1.25f).setOnComplete(() =>{reloadAttack = true;});
                    isAttacking = false;
                    // Tutorial hooks: on row 1 cell 1, any attack advances the tutorial 0.5 s
                    // later while the next part is 20. Elsewhere, the third counted attack starts
                    // ClearEffect 0.5 s later when the next part is 25.
                    if (TutorialController.IsTutorial)
                    {
                        CountTurnAttack++;
                        if (CurrentStair == 1 && IndexSpace == 1)
                        {
                            if (Singleton<PopupController>.Instance.tutorial.nextPart == 20)
                            {
                                LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnComplete(() =>
                                {
                                    Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                                });
                            }
                        }
                        else if (CountTurnAttack == 3)
                        {
                            if (Singleton<PopupController>.Instance.tutorial.nextPart == 25)
                            {
                                LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnComplete(() =>
                                {
                                    StartCoroutine(ClearEffect());
                                });
                            }
                        }
                    }    
                }).id;
            }).id;
        }
        else if (isTouchBoss == false && CurrentStair % 2 == 0)
        {
            // Forward on an even row: lunge to x + 20, attacked cell IndexSpace + 1.
            idTween = LeanTween.moveLocalX(gameObject, currentPosX + 20, 0.15f).setEase(LeanTweenType.easeInQuint).setOnComplete(() =>
            {
                idTween = LeanTween.moveLocalX(gameObject, currentPosX,0.15f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() =>
                {
                    checkToAttack = true;
                    CompleteAttack(IndexSpace + 1);
                    if (callBack != null)
                    {
                        callBack();
                    }
                    LeanTween.value(gameObject, 0f, 1f, 1.25f).setOnComplete(() => { reloadAttack = true;});
                    isAttacking = false;
                    // Row 2 tutorial: the second and third counted attacks each advance the
                    // tutorial 0.5 s later.
                    if (TutorialController.IsTutorial)
                    {
                        CountTurnAttack++;
                        if (CurrentStair == 2)
                        {
                            if (CountTurnAttack == 2 || CountTurnAttack == 3)
                            {
                                LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnComplete(() =>
                                {
                                    Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                                });
                            }
                        }
                    }
                }).id;
            }).id;
        }
        else if (isTouchBoss == true && CurrentStair % 2 == 1)
        {
            // Touching a boss on an odd row faces right: lunge to x + 20, attacked cell IndexSpace
            // - 1.
            idTween = LeanTween.moveLocalX(gameObject, currentPosX + 20, 0.15f).setEase(LeanTweenType.easeInQuint).setOnComplete(() =>
            {
                idTween = LeanTween.moveLocalX(gameObject, currentPosX, 0.15f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() =>
                {
                    checkToAttack = true;
                    CompleteAttack(IndexSpace - 1);
                    if (callBack != null)
                    {
                        callBack();
                    }
                    LeanTween.value(gameObject, 0f, 1f, 1.25f).setOnComplete(() => { reloadAttack = true; });
                    isAttacking = false;
                }).id;
            }).id;
        }
        else
        {
            // Remaining case, touching a boss on an even row: lunge to x - 20, attacked cell
            // IndexSpace - 1.
            idTween = LeanTween.moveLocalX(gameObject, currentPosX - 20, 0.15f).setEase(LeanTweenType.easeInQuint).setOnComplete(() =>
            {
                idTween = LeanTween.moveLocalX(gameObject, currentPosX, 0.15f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() =>
                {
                    checkToAttack = true;
                    CompleteAttack(IndexSpace - 1);
                    if (callBack != null)
                    {
                        callBack();
                    }
                    LeanTween.value(gameObject, 0f, 1f, 1.25f).setOnComplete(() => { reloadAttack = true; });
                    isAttacking = false;
                }).id;
            }).id;
        }
    }

    /// <summary>
    /// Applies defence before damage: 50 with DefenseRate 20 becomes 40 and goes to DecreaseHP,
    /// which also rolls 80 to 100 %. A result of zero or less, as with DefenseRate 100 or more,
    /// only shows a 0 popup.
    /// </summary>
    public void HandelEnemyWhileAttack(float damageOfUnit, bool DamgeByUnitSmall = false)
    {
        if (HandleDamageUnitAttack(damageOfUnit) > 0)
        {
            DecreaseHP(HandleDamageUnitAttack(damageOfUnit), DamgeByUnitSmall);
        }
        else
        {
            GameObject DamgeObj = animationDamge.gameObject.Spawn(transform);
            DamgeObj.transform.localScale = Vector3.one;
            DamgeObj.GetComponent<DamgeAnimation>().SetText("0", true);
        }
    }

    /// <summary>
    /// Scans the other eight cells of the current row, skipping its own, for enemies. Each enemy
    /// falls into the first matching case: ID 3 or less adds to numberEnemyIncreateDamage, ID 13
    /// sets the boss flag, and ID 11 sets the ID 11 flag, as does any other enemy when this one is
    /// ID 11. Returns true only for the boss or ID 11 flag; the count alone gives false. Rows
    /// outside 0 to 4 find nothing.
    /// </summary>
    public bool HaveEnemyFriendSameStair()
    {
        isHaveEnenmyBoss = false;
        isHaveEnemy11 = false;
        numberEnemyIncreateDamage = 0;

        // The ground row uses ListFloorZero; rows 1 to 4 below repeat the same two loops on
        // ListFloor[CurrentStair - 1].
        if (CurrentStair == 0)
        {
            for (int i = 0; i < IndexSpace; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloorZero[i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloorZero[i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if(Singleton<StartGameController>.Instance.ListFloorZero[i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if(Singleton<StartGameController>.Instance.ListFloorZero[i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }    
                }
            }

            for (int i = IndexSpace + 1; i < 9; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloorZero[i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloorZero[i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage ++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloorZero[i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloorZero[i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }
        }
        else if (CurrentStair == 1)
        {
            for (int i = 0; i < IndexSpace; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[0][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[0][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[0][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[0][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }

            for (int i = IndexSpace + 1; i < 9; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[0][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[0][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[0][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[0][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }
        }
        else if (CurrentStair == 2)
        {
            for (int i = 0; i < IndexSpace; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[1][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[1][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[1][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[1][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }

            for (int i = IndexSpace + 1; i < 9; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[1][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[1][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[1][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[1][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }
        }
        else if (CurrentStair == 3)
        {
            for (int i = 0; i < IndexSpace; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[2][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[2][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[2][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[2][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }

            for (int i = IndexSpace + 1; i < 9; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[2][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[2][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[2][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[2][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }
        }
        else if (CurrentStair == 4)
        {
            for (int i = 0; i < IndexSpace; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[3][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[3][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[3][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[3][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }

            for (int i = IndexSpace + 1; i < 9; i++)
            {
                if (Singleton<StartGameController>.Instance.ListFloor[3][i].isHaveEnemy)
                {
                    if (Singleton<StartGameController>.Instance.ListFloor[3][i].enemyController.EnemyID <= 3)
                    {
                        numberEnemyIncreateDamage++;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[3][i].enemyController.EnemyID == 13)
                    {
                        isHaveEnenmyBoss = true;
                    }
                    else if (Singleton<StartGameController>.Instance.ListFloor[3][i].enemyController.EnemyID == 11 || EnemyID == 11)
                    {
                        isHaveEnemy11 = true;
                    }
                }
            }
        }

        if(isHaveEnemy11 || isHaveEnenmyBoss)
        {
            return true;
        }    

        return false;
    }

    /// <summary>
    /// Applies a hit and handles death. Damage is rolled to 80 to 100 % of Hp, so 50 lands as 40 to
    /// 50, and the popup shows its ceiling. At zero HP or below it marks isDie, detaches links,
    /// updates counters, frees its cell and rooms, plays the death effect and sound, and recycles
    /// the object.
    /// </summary>
    public void DecreaseHP(float Hp, bool DamgeByUnitSmall)
    {
        float damageHp = Hp * UnityEngine.Random.Range(0.8f, 1f);

        // Tutorial kill: enemy 9 drops to 0 HP at once in part 27.
        if(TutorialController.IsTutorial && Singleton<PopupController>.Instance.tutorial.nextPart == 27 && EnemyID == 9)
        {
            currentHpOfEnemy = 0f;
        }    
        else
        {
            currentHpOfEnemy -= damageHp;
        }    
        View.SetSliderHp(currentHpOfEnemy / HpOfEnemy);
        // Counted so the ClearEffect coroutine can wait for zero.
        countEffectDamage++;

        GameObject DamgeObj = animationDamge.gameObject.Spawn(transform);
        DamgeObj.transform.localScale = Vector3.one;
        DamgeObj.transform.localRotation = transform.localRotation;
        DamgeObj.GetComponent<DamgeAnimation>().SetText(Mathf.CeilToInt(damageHp) + "", true);

        if (currentHpOfEnemy <= 0)
        {
            isDie = true;
            // LeanTween.cancel with true runs the drawback tween's completion now. With isDie
            // already set, that completion frees the cell the drawback claimed instead of
            // occupying it.
            LeanTween.cancel(idTweenBack, true);
            // Ends a haunt: the ghost unit's skill is stopped, and both sides drop the link.
            if (enemyOntrigger.Ghost != null)
            {
                enemyOntrigger.Ghost.GetComponent<UnitController>().SkillGhost(false);
                enemyOntrigger.Ghost.GetComponent<UnitController>().StopHaunt = null;
                enemyOntrigger.Ghost = null;
            }    

            Singleton<StartGameController>.Instance.CountEnemyDie += 1;
            Singleton<StartGameController>.Instance.ListEnemy.Remove(this);

            // Last enemy down with no more being created: the boss stops moving and the result
            // popup opens.
            if (Singleton<StartGameController>.Instance.ProcessCreateEnemy == false
                && Singleton<StartGameController>.Instance.ListEnemy.Count == 0)
            {
                Singleton<StartGameController>.Instance.MaoObject.CheckToMove = false;
                Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.ResultPopup, 0, true, 0, 0, 0, 0, null, "", 0, 0, "", null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, false, "window", 0f, 0f);
            }
            Singleton<PopupController>.Instance.FooterGame.IncreaseBallFollowEnemy(RedStone);

            // Cancels every remaining tween on this object without running completions, ending the
            // poison, stun, blind, reload and theft timers.
            LeanTween.cancel(gameObject, false);
            if (CurrentStair == 0)
            {
                // As on the floors below, a walking enemy has already claimed the next cell in its
                // walking direction, so that cell is released instead.
                int cell = isStopMove ? IndexSpace : !isTouchBoss && IndexSpace < 8 ? IndexSpace + 1 : isTouchBoss && IndexSpace > 0 ? IndexSpace - 1 : IndexSpace;
                Singleton<StartGameController>.Instance.ListFloorZero[cell].isHaveEnemy = false;
                Singleton<StartGameController>.Instance.ListFloorZero[cell].enemyController = null;
            }
            else
            {
                // Floor rows: a halted enemy frees its own cell, one walking forward frees the
                // next cell, and one walking back frees the previous cell. Each case also stops
                // that cell's auto-attack coroutine.
                if (isStopMove)
                {
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].isHaveEnemy = false;
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].enemyController = null;
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].enemyAutoAttack != null)
                    {
                        StopCoroutine(Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].enemyAutoAttack);
                    }
                }
                else if(!isTouchBoss && IndexSpace < 8)
                {
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveEnemy = false;
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController = null;
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyAutoAttack != null)
                    {
                        StopCoroutine(Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyAutoAttack);
                    }
                }
                else if(isTouchBoss && IndexSpace > 0)
                {
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].isHaveEnemy = false;
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].enemyController = null;
                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].enemyAutoAttack != null)
                    {
                        StopCoroutine(Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].enemyAutoAttack);
                    }
                }
            }
            isTouchBoss = false;

            // The death effect is parented under the unit container at this enemy's position,
            // because this object is recycled below.
            GameObject DeadObj = deadAnimation.gameObject.Spawn(Singleton<StartGameController>.Instance.BodyGame.ListUnitComponent.transform);
            DeadObj.transform.localScale = Vector3.one;
            DeadObj.GetComponent<DeadAnimation>().Initdead(View.RectTrans.anchoredPosition, Mathf.CeilToInt(damageHp) + "", false);
            if(EnemyID == 13)
            {
                Singleton<SoundManager>.Instance.PlaySE("die_2");
            }    
            else
            {
                Singleton<SoundManager>.Instance.PlaySE("die_1");
            }    

            // Kills by small units, including poison ticks, are counted in LocalStorage.
            if (DamgeByUnitSmall)
            {
                LocalStorage.NumberUnitSmallKill++;
            }

            // Releases the room at the last snapshot coordinate, then any room locked during the
            // current step.
            RoomController room = Singleton<StartGameController>.Instance.GetRoomFollowCordinate((int)OldCor.x, (int)OldCor.y);
            if (room != null)
            {
                room.ChangeStatusOpenRoomHaveEnemy(false);
            }

            if(roomLock != null)
            {
                roomLock.ChangeStatusOpenRoomHaveEnemy(false);
            }    

            if (TutorialController.IsTutorial)
            {
                if (CountTurnAttack == 3 && Singleton<PopupController>.Instance.tutorial.nextPart == 25)
                {
                    LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnComplete(() =>
                    {
                        Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                    });
                }
            }    

            // Returns to the pool; InitEnemyController resets the state on reuse.
            gameObject.Recycle();
        }
    }

    /// <summary>
    /// Percentage reduction: 50 - 50 * 20 / 100 = 40. DefenseRate above 100 gives a negative
    /// result.
    /// </summary>
    public float HandleDamageUnitAttack(float unitAttack)
    {
        return unitAttack - ((unitAttack * DefenseRate) / 100);
    }

    /// <summary>
    /// Base rate comes from the defence type. Enemies with ID 3 or less get +20 while any other
    /// enemy in ListEnemy shares their CurrentStair; base 10 becomes 30. Enemies inside stairs
    /// count too, since only CurrentStair is compared.
    /// </summary>
    private int GetCurrentdefenseRate()
    {
        if (EnemyID <= 3)
        {
            foreach (EnemyController enemyController in Singleton<StartGameController>.Instance.ListEnemy)
            {
                if (enemyController != null && enemyController != this)
                {
                    if (enemyController.CurrentStair == CurrentStair)
                    {
                        return InputDefenseData.GetDefenseRateByDefenseType(TempEnemyData.DefenseEnemy) + 20;
                    }
                }
            }
        }

        return InputDefenseData.GetDefenseRateByDefenseType(TempEnemyData.DefenseEnemy);
    }

    public void SetPosEnemyAgain(Vector2 pos)
    {
        View.SetPositionEnemyObject(pos);
    }

    public void HideGameObject(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Fires one projectile in Fight mode, spawned under AttackComponent and initialised with this
    /// enemy as source. The 1.5 s cooldown runs in any mode, so Update cannot fire again before it
    /// ends.
    /// </summary>
    public void SkillAttackLongOfEnemy()
    {
        if (AppMannager.Mode == PlayMode.Fight)
        {
            EnemyAttackController attackController = CreateNewAttackObject(AttackComponent.transform);
            attackController.InitEnemyAttackLongRange(this);
        }

        LeanTween.value(gameObject, 0f, 1f, 1.50f).setOnComplete(() =>
        {
            isCycleLongAttack = false;
        });
    }

    /// <summary>
    /// Spawns from the pool under parent and resets local scale to one before handing back the
    /// attack controller.
    /// </summary>
    public EnemyAttackController CreateNewAttackObject(Transform parent)
    {
        var obj = AttackPrefab.Spawn(parent);
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<EnemyAttackController>();
    }

    /// <summary>
    /// Damage for one hit with row bonuses: base * (1 + bonus), where a boss on the row adds 0.5
    /// and the ID 11 flag adds 1. Base 10 with both gives 10 + 10 * 1.5 = 25. Enemy 5 then misses
    /// outright one time in five, and against TypeUnit 3 adds 0.5 more, giving 30. Without the boss
    /// or ID 11 flag, the base is returned and enemy 5 never misses.
    /// </summary>
    public float SkillIncreateDamageSameFloor(int TypeUnit = 0)
    {
        if (HaveEnemyFriendSameStair())
        {
            if (isHaveEnenmyBoss)
            {
                enemyBossIncreateDamage = 0.5f;
            }
            else
            {
                enemyBossIncreateDamage = 0f;
            }
            if (isHaveEnemy11)
            {
                enemyBossIncreateDamage ++;
            }

            if (EnemyID == 5)
            {
                if (UnityEngine.Random.Range(0f, 1f) < 0.2f)
                {
                    return 0;
                }
                else
                {
                    if (TypeUnit == 3)
                    {
                        return DamgeOfEnemy + DamgeOfEnemy * (0.5f + enemyBossIncreateDamage);
                    }
                }
            }

            return DamgeOfEnemy + DamgeOfEnemy * (enemyBossIncreateDamage);
        }

        return DamgeOfEnemy;
    }

    /// <summary>
    /// Heal skill: looks up to three cells ahead in the walking direction and stops at the first
    /// enemy found. If that enemy's HP bar is below full, it starts the 10 s cooldown and spawns a
    /// skill object under AttackComponent, 10 units to the side it faces. Reaching the row end also
    /// stops the search. It does nothing in result mode.
    /// </summary>
    public void SkillRecuperateForEnemy()
    {
        if (!isRecuperated && AppMannager.Mode != PlayMode.Result)
        {
            if (!isTouchBoss)
            {
                for (int i = 1; i <= 3; i++)
                {
                    // IndexSpace + i < 9 keeps the scan on the row; from cell 7, only cell 8 is
                    // checked.
                    if ((IndexSpace + i) < 9)
                    {
                        EnemyController enemyTemp = null;
                        if (CurrentStair == 0)
                        {
                            if (Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + i].enemyController != null)
                            {
                                enemyTemp = Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + i].enemyController;
                            }
                        }
                        else
                        {
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + i].enemyController != null)
                            {
                                enemyTemp = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + i].enemyController;
                            }
                        }

                        if (enemyTemp != null)
                        {
                            // The slider value, not currentHpOfEnemy, decides whether the target
                            // needs healing.
                            if (enemyTemp.View.SliderHp.value < 1f)
                            {
                                isRecuperated = true;
                                LeanTween.value(gameObject, 0f, 1f, 10f).setOnComplete(() => {isRecuperated = false;});
                                GameObject skillEnemyObj = SkillEnemy.Spawn(AttackComponent.transform);
                                skillEnemyObj.GetComponent<RectTransform>().localScale = Vector3.one;
                                EnemySkillController enemySkillController = skillEnemyObj.GetComponent<EnemySkillController>();

                                // Offset and flag follow facing: forward on an even row the object
                                // starts at +10 with false, on an odd row at -10 with true.
                                if (CurrentStair % 2 == 0)
                                {
                                    enemySkillController.InitSkill(GetComponent<RectTransform>().anchoredPosition + new Vector2(10, 0), false, this);
                                }
                                else
                                {
                                    enemySkillController.InitSkill(GetComponent<RectTransform>().anchoredPosition + new Vector2(-10, 0), true, this);
                                }
                            }

                            break;
                        }

                    }
                    else
                    {
                        break;
                    }
                }
            }
            else if (isTouchBoss)
            {
                for (int i = 1; i <= 3; i++)
                {
                    if ((IndexSpace - i) >= 0)
                    {
                        EnemyController enemyTemp = null;
                        if (CurrentStair == 0)
                        {
                            if (Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace - i].enemyController != null)
                            {
                                enemyTemp = Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace - i].enemyController;
                            }
                        }
                        else
                        {
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - i].enemyController != null)
                            {
                                enemyTemp = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - i].enemyController;
                            }
                        }

                        if (enemyTemp != null)
                        {
                            if (enemyTemp.View.SliderHp.value < 1f)
                            {
                                isRecuperated = true;
                                LeanTween.value(gameObject, 0f, 1f, 10f).setOnComplete(() => { isRecuperated = false; });
                                GameObject skillEnemyObj = SkillEnemy.Spawn(AttackComponent.transform);
                                skillEnemyObj.GetComponent<RectTransform>().localScale = Vector3.one;
                                EnemySkillController enemySkillController = skillEnemyObj.GetComponent<EnemySkillController>();

                                // Walking back, the parity is reversed: odd rows get +10 with
                                // false, even rows -10 with true.
                                if (CurrentStair % 2 == 1)
                                {
                                    enemySkillController.InitSkill(GetComponent<RectTransform>().anchoredPosition + new Vector2(10, 0), false, this);
                                }
                                else
                                {
                                    enemySkillController.InitSkill(GetComponent<RectTransform>().anchoredPosition + new Vector2(-10, 0), true, this);
                                }
                            }

                            break;
                        }
                        
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Staged form of enemy 12, run on arriving at a new row until isTransfigure is set. Row 1
    /// shows sprite 0. Row 2 shows sprite 1, and a boss-touching enemy there has damage and HP
    /// divided by 3 and is healed to full. Row 3 shows sprite 2 and sets isTransfigure; walking
    /// forward, it also triples damage and HP and heals to full, so HP 90 becomes 270.
    /// </summary>
    public void SkillTransfigure()
    {
        if (CurrentStair == 1)
        {
            SetIconEnemyTransfigure(0);
        }
        else if (CurrentStair == 2)
        {
            SetIconEnemyTransfigure(1);
            if (isTouchBoss)
            {
                DamgeOfEnemy = DamgeOfEnemy / 3f;
                HpOfEnemy = HpOfEnemy / 3f;
                currentHpOfEnemy = HpOfEnemy;
                View.SetSliderHp(1f);
            }
        }
        else if (CurrentStair == 3)
        {
            isTransfigure = true;
            SetIconEnemyTransfigure(2);
            if (isTouchBoss == false)
            {
                compeleteTransfigure = true;
                DamgeOfEnemy = 3 * DamgeOfEnemy;
                HpOfEnemy = 3 * HpOfEnemy;
                currentHpOfEnemy = HpOfEnemy;
                View.SetSliderHp(1f);
            }
        }
    }

    /// <summary>
    /// Theft by enemy 9, skipped when MaoObject is engaging this enemy. A hold is added first. A
    /// room at WindownLevel 2 makes the theft fail and release the hold on a later LeanTween
    /// update; any other level runs the full theft.
    /// </summary>
    public void SkillStolenCoin(RoomController room)
    {
        if(EnemyID == 9 && Singleton<StartGameController>.Instance.MaoObject.enemyTouch != transform)
        {
            ChangeStatusStopToDoSomething(true);
            if (room.currentRoom.WindownLevel == 2)
            {
                EnemyGoAfterStolenFail();
            }
            else
            {
                EnemyStolenSuccess(room);
            }
        }
    }    

    /// <summary>
    /// Same as WaitBeforMove, with the arguments in the other order.
    /// </summary>
    public void ChangeStopToDoSomethingFollowTime(float time, bool value)
    {
        LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() =>
        {
            ChangeStatusStopToDoSomething(value);
        });
    }    

    /// <summary>
    /// A zero-length tween defers the release and the reset of RoomSkillEnemy9 to a later LeanTween
    /// update, instead of running them in the caller's frame.
    /// </summary>
    public void EnemyGoAfterStolenFail()
    {
        LeanTween.value(gameObject, 0f, 1f, 0).setOnComplete(() =>
        {
            ChangeStatusStopToDoSomething(false);
            RoomSkillEnemy9 = null;
        });
    }    

    /// <summary>
    /// About 5 s of theft. Sprite 1 shows and the room's door and unit window are hidden, then a 1
    /// s fade-out, 3 s hidden, sprite 0 back and a 1 s fade-in. Only then does the room show the
    /// stolen amount, and the hold from SkillStolenCoin is released and RoomSkillEnemy9 cleared.
    /// Dying before the end cancels these tweens without their completions.
    /// </summary>
    public void EnemyStolenSuccess(RoomController room)
    {
        View.SetImageOfEnemy(Singleton<ResourcesManager>.Instance.EnemyList[EnemyID - 1].EnemyStair[1]);
        room.View.DoorIcon.gameObject.SetActive(false);
        room.View.UnitWindow.gameObject.SetActive(false);
        isStolening = true;
        LeanTween.value(gameObject, 0f, 1f, 1).setOnUpdate((float value) =>
        {
            Color color = View.EnemyIcon.ImgEnemy.color;
            color.a = 1 - value;
            View.EnemyIcon.ImgEnemy.color = color;
        }).setOnComplete(() => 
        {
            View.EnemyIcon.gameObject.SetActive(false);
            View.ShowSliderHp(false);

            LeanTween.value(gameObject, 0f, 1f, 3).setOnComplete(() =>
            {
                View.SetImageOfEnemy(Singleton<ResourcesManager>.Instance.EnemyList[EnemyID - 1].EnemyStair[0]);
                View.AnimationMove();
                View.EnemyIcon.gameObject.SetActive(true);
                LeanTween.value(gameObject, 0f, 1f, 1).setOnUpdate((float value) =>
                {
                    Color color = View.EnemyIcon.ImgEnemy.color;
                    color.a = value;
                    View.EnemyIcon.ImgEnemy.color = color;
                }).setOnComplete(() => {
                    room.View.SetNumberStone(CoinStoneSuccess(room.IndexRoom));
                    ChangeStatusStopToDoSomething(false);
                    isStolening = false;
                    RoomSkillEnemy9 = null;
                });
            });
        });
    }

    /// <summary>
    /// Takes 5 % of CoinMoney, rounded up, from the room's StoreCoinSearch entry and returns it:
    /// CoinMoney 130 gives 6.5, so 7 is taken and returned.
    /// </summary>
    int CoinStoneSuccess(int indexRoom)
    {
        float value = LocalStorage.CoinMoney*5 / 100f;
        if(value == 0)
        {
            AppMannager.StoreCoinSearch[indexRoom] = AppMannager.StoreCoinSearch[indexRoom];
            return 0;
        }
        else if(value < 1)
        {
            return 1;
        }
        else
        {
            AppMannager.StoreCoinSearch[indexRoom] -= Mathf.CeilToInt(value);
            return Mathf.CeilToInt(value);
        }   
    }    

    /// <summary>
    /// Sends the enemy back to its last snapshot, OldCor and OldIndexStair, after its step is
    /// interrupted. It cancels the step tween and first pushes back whatever occupies that spot
    /// through DrawBackNext, which can cascade along a queue. It then claims the spot only if no
    /// controller holds it and tweens there in 0.15 s. NumberDrawbacking stays raised for the run,
    /// which halts every enemy in Update.
    /// </summary>
    public void DrawBack()
    {
        LeanTween.cancel(idTween);
        isDrawback = true;

        if (!isTouchBoss)
        {
            // Walking forward from a row cell below 8: return along x to cell OldCor.y, on the
            // ground row or a floor row.
            if (OldCor.y < 8 && !isInSideStair)
            {
                if (CurrentStair == 0)
                {
                    Singleton<AppMannager>.Instance.NumberDrawbacking++;

                    DrawBackNext(0, (int)OldCor.y, false);

                    if (Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController == null)
                    {
                        Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController = this;
                    }

                    idTweenBack = LeanTween.moveX(View.RectTrans, Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].GetComponent<RectTransform>().anchoredPosition.x, 0.15f).setOnComplete(()=>
                    {
                        // On arrival, a living enemy occupies the cell and runs CheckAfterMove
                        // again; an enemy killed meanwhile frees the cell.
                        if (!isDie)
                        {
                            Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].isHaveEnemy = true;
                            Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController = this;
                            CheckAfterMove();
                        }
                        else
                        {
                            Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].isHaveEnemy = false;
                            Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController = null;
                        }

                        Singleton<AppMannager>.Instance.NumberDrawbacking--;
                    }).id;
                }
                else
                {
                    Singleton<AppMannager>.Instance.NumberDrawbacking++;

                    DrawBackNext(CurrentStair, (int)OldCor.y, false);

                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController == null)
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController = this;
                    }

                    idTweenBack = LeanTween.moveX(View.RectTrans, Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].GetComponent<RectTransform>().anchoredPosition.x, 0.15f).setOnComplete(()=>
                    {
                        if (!isDie)
                        {
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].isHaveEnemy = true;
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController = this;
                            CheckAfterMove();
                        }
                        else
                        {
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].isHaveEnemy = false;
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController = null;
                        }

                        Singleton<AppMannager>.Instance.NumberDrawbacking--;
                    }).id;
                }
            }
            else if (OldIndexStair == -1)
            {
                // The snapshot was cell 8 before the stairs: return along y to cell 8 of the
                // current row and leave the stair area.
                if (CurrentStair == 0)
                {
                    Singleton<AppMannager>.Instance.NumberDrawbacking++;

                    DrawBackNext(0, 8, false);

                    if (Singleton<StartGameController>.Instance.ListFloorZero[8].enemyController == null)
                    {
                        Singleton<StartGameController>.Instance.ListFloorZero[8].enemyController = this;
                    }

                    idTweenBack = LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListFloorZero[8].GetComponent<RectTransform>().anchoredPosition.y, 0.15f).setOnComplete(()=> 
                    {
                        isInSideStair = false;
                        if (!isDie)
                        {
                            Singleton<StartGameController>.Instance.ListFloorZero[8].isHaveEnemy = true;
                            Singleton<StartGameController>.Instance.ListFloorZero[8].enemyController = this;
                            CheckAfterMove();
                        }
                        else
                        {
                            Singleton<StartGameController>.Instance.ListFloorZero[8].isHaveEnemy = false;
                            Singleton<StartGameController>.Instance.ListFloorZero[8].enemyController = null;
                        }

                        Singleton<AppMannager>.Instance.NumberDrawbacking--;
                    }).id;
                }
                else
                {
                    Singleton<AppMannager>.Instance.NumberDrawbacking++;

                    DrawBackNext(CurrentStair, 8, false);

                    if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].enemyController == null)
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].enemyController = this;
                    }

                    idTweenBack = LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].GetComponent<RectTransform>().anchoredPosition.y, 0.15f).setOnComplete(()=> 
                    {
                        isInSideStair = false;
                        if (!isDie)
                        {
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].isHaveEnemy = true;
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].enemyController = this;
                            CheckAfterMove();
                        }
                        else
                        {
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].isHaveEnemy = false;
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].enemyController = null;
                        }

                        Singleton<AppMannager>.Instance.NumberDrawbacking--;
                    }).id;
                }
            }
            else
            {
                // Otherwise the snapshot was a stair slot of ListAreaStair[CurrentStair - 1]:
                // return along y to slot OldIndexStair.
                Singleton<AppMannager>.Instance.NumberDrawbacking++;

                DrawBackNext(CurrentStair, OldIndexStair, true);

                if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController == null)
                {
                    Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController = this;
                }

                idTweenBack = LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].GetComponent<RectTransform>().anchoredPosition.y, 0.15f).setOnComplete(()=> 
                {
                    if (!isDie)
                    {
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].isHaveEnemy = true;
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController = this;
                        CheckAfterMove();
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].isHaveEnemy = false;
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController = null;
                    }

                    Singleton<AppMannager>.Instance.NumberDrawbacking--;
                }).id;
            }
        }
        else
        {
            // Walking back: return along x to cell OldCor.y when it is above 0 and the enemy is on
            // a row.
            if (OldCor.y > 0 && !isInSideStair && CurrentStair == 0)
            {
                Singleton<AppMannager>.Instance.NumberDrawbacking++;

                DrawBackNext(0, (int)OldCor.y, false);

                if (Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController == null)
                {
                    Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController = this;
                }

                idTweenBack = LeanTween.moveX(View.RectTrans, Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].GetComponent<RectTransform>().anchoredPosition.x, 0.15f).setOnComplete(()=>
                {
                    if (!isDie)
                    {
                        Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].isHaveEnemy = true;
                        Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController = this;
                        CheckAfterMove();
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].isHaveEnemy = false;
                        Singleton<StartGameController>.Instance.ListFloorZero[(int)OldCor.y].enemyController = null;
                    }

                    Singleton<AppMannager>.Instance.NumberDrawbacking--;
                }).id;
            }
            else if (OldCor.y > 0 && !isInSideStair)
            {
                Singleton<AppMannager>.Instance.NumberDrawbacking++;

                DrawBackNext(CurrentStair, (int)OldCor.y, false);

                if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController == null)
                {
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController = this;
                }

                idTweenBack = LeanTween.moveX(View.RectTrans, Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].GetComponent<RectTransform>().anchoredPosition.x, 0.15f).setOnComplete(()=> 
                {
                    if (!isDie)
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].isHaveEnemy = true;
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController = this;
                        CheckAfterMove();
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].isHaveEnemy = false;
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][(int)OldCor.y].enemyController = null;
                    }

                    Singleton<AppMannager>.Instance.NumberDrawbacking--;
                }).id;
            }
            else if (OldIndexStair == 0)
            {
                // The snapshot was slot 0 of the stair area under the current row: return there,
                // re-enter the stair and, if alive, raise CurrentStair by one again.
                Singleton<AppMannager>.Instance.NumberDrawbacking++;

                DrawBackNext(CurrentStair + 1, 0, true);

                if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController == null)
                {
                    Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController = this;
                }

                idTweenBack = LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].GetComponent<RectTransform>().anchoredPosition.y, 0.15f).setOnComplete(()=> 
                {
                    isInSideStair = true;
                    if (!isDie)
                    {
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveEnemy = true;
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController = this;
                        CurrentStair += 1;
                        CheckAfterMove();
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveEnemy = false;
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController = null;
                    }

                    Singleton<AppMannager>.Instance.NumberDrawbacking--;
                }).id;
            }
            else if(OldIndexStair == 1)
            {
                Singleton<AppMannager>.Instance.NumberDrawbacking++;

                DrawBackNext(CurrentStair, OldIndexStair, true);

                if (Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController == null)
                {
                    Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController = this;
                }

                idTweenBack = LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].GetComponent<RectTransform>().anchoredPosition.y, 0.15f).setOnComplete(()=> 
                {
                    if (!isDie)
                    {
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].isHaveEnemy = true;
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController = this;
                        CheckAfterMove();
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].isHaveEnemy = false;
                        Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][OldIndexStair].enemyController = null;
                    }

                    Singleton<AppMannager>.Instance.NumberDrawbacking--;
                }).id;
            }
            else if(OldIndexStair == 2)
            {
                // The snapshot was IndexStair 2 at cell 0: return along y to row cell 0 and leave
                // the stair area.
                Singleton<AppMannager>.Instance.NumberDrawbacking++;

                DrawBackNext(CurrentStair, 0, false);

                if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController == null)
                {
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController = this;
                }

                idTweenBack = LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].GetComponent<RectTransform>().anchoredPosition.y, 0.15f).setOnComplete(()=> 
                {
                    if (!isDie)
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveEnemy = true;
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController = this;
                        isInSideStair = false;
                        CheckAfterMove();
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveEnemy = false;
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController = null;
                    }

                    Singleton<AppMannager>.Instance.NumberDrawbacking--;
                }).id;
            }
        }
    }   
    
    /// <summary>
    /// Pushes back the occupant of the spot a drawback is heading to, so two enemies don't end up
    /// in one cell. An enemy already drawing back is skipped, which stops a cascade from looping. A
    /// boss controller on a floor cell or stair slot is drawn back too. Finding this enemy itself
    /// there is only logged.
    /// </summary>
    void DrawBackNext(int indexFloor, int indexSpace, bool inStair)
    {
        if (!inStair)
        {
            if (indexFloor == 0)
            {
                var enemy =  Singleton<StartGameController>.Instance.ListFloorZero[indexSpace].enemyController;
                if(enemy == this)
                {
                    AppMannager.LogFunction("floor zero " + indexSpace);
                }
                if (enemy != null && enemy != this && enemy.isDrawback == false)
                {
                    enemy.DrawBack();
                }
            }
            else
            {
                var enemy = Singleton<StartGameController>.Instance.ListFloor[indexFloor-1][indexSpace].enemyController;
                if (enemy == this)
                {
                    AppMannager.LogFunction("floor " + indexFloor + " " + indexSpace);
                }    
                if (enemy != null && enemy != this && enemy.isDrawback == false)
                {
                    enemy.DrawBack();
                }

                if (Singleton<StartGameController>.Instance.ListFloor[indexFloor-1][indexSpace].bossController != null)
                {
                    Singleton<StartGameController>.Instance.ListFloor[indexFloor-1][indexSpace].bossController.DrawBack();
                }
            }
        }
        else
        {
            var enemy = Singleton<StartGameController>.Instance.ListAreaStair[indexFloor - 1][indexSpace].enemyController;
            if (enemy == this)
            {
                AppMannager.LogFunction("stair " + indexSpace);
            }
            if (enemy != null && enemy != this && enemy.isDrawback == false)
            {
                enemy.DrawBack();
            }
            if (Singleton<StartGameController>.Instance.ListAreaStair[indexFloor - 1][indexSpace].bossController != null)
            {
                Singleton<StartGameController>.Instance.ListAreaStair[indexFloor - 1][indexSpace].bossController.DrawBack();
            }
        }
    }

    /// <summary>
    /// One step of the walk, only in Fight or Test mode. Each branch claims the destination's
    /// enemyController before tweening, so neighbours see it as taken. On completion it updates
    /// IndexSpace, IndexStair and CurrentStair and calls CheckAfterMove. Forward goes along the row
    /// to cell 8, then down stair slots 0 and 1 to cell 0 of the next row. Back goes along the row
    /// to cell 0, up the stair slots, and on to cell 8 of the row below.
    /// </summary>
    public void MoveByLeanTween()
    {
        float targetToMove;
        if (AppMannager.Mode == PlayMode.Fight || AppMannager.Mode == PlayMode.Test)
        {
            if (!isTouchBoss)
            {
                if (IndexSpace < 8 && IndexStair == 2)
                {
                    #region
                    if (CurrentStair == 0)
                    {
                        // Leaving ground cell 0 raises CreateEnemy on StartGameController.
                        if(IndexSpace == 0)
                        {
                            Singleton<StartGameController>.Instance.CreateEnemy = true;
                        }    
                        Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + 1].enemyController = this;
                        targetToMove = Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace + 1].GetComponent<RectTransform>().anchoredPosition.x;
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].enemyController = this;
                        targetToMove = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].GetComponent<RectTransform>().anchoredPosition.x;
                    }

                    View.AnimationMove();
                    View.EnemyIcon.isVibrate = false;
                    
                    if(IndexSpace == 7 || IndexSpace == 0)
                    {
                        gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListAttackSale.transform;
                    }    
                    else if(IndexSpace == 1)
                    {
                        gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListEnemyComponent.transform;
                    }    

                    if (CurrentStair % 2 == 0)
                    {
                        View.LookLeft(false);
                    }
                    else
                    {
                        View.LookLeft(true);
                    }

                    // During the step, a unit or trap appearing in the target floor cell triggers
                    // DrawBack, and close to the target CannotOpenRoom marks the room ahead.
                    idTween = LeanTween.moveX(View.RectTrans, targetToMove, timeToMoveOneSpace).setOnUpdate((float value) =>
                    {
                        if (CurrentStair > 0)
                        {
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].unitController != null ||
                                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace + 1].isHaveTrap)
                            {
                                DrawBack();
                            }
                        }    
                            
                        CannotOpenRoom(value, targetToMove);
                    }).setOnComplete(() =>
                    {
                        // Reaching cell 8 from 7 sets IndexStair -1, so the next step descends.
                        if (IndexSpace == 7)
                        {
                            IndexStair = -1;
                        }
                        IndexSpace += 1;

                        if(TutorialController.IsTutorial)
                        {
                            if(IndexSpace == 3 && CurrentStair == 1)
                            {
                                if (Singleton<PopupController>.Instance.tutorial.nextPart == 27)
                                { 
                                    Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                                }    
                            }
                            else if(IndexSpace == 7 && CurrentStair == 1)
                            {
                                Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                            }
                            if (EnemyID == 9 && CurrentStair == 0 && IndexSpace == 4)
                            {
                                if (TutorialController.IsTutorial)
                                {
                                    Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                                }
                            }    
                        }    

                        View.ShowSliderHp(true);
                        isInSideStair = false;
                        CheckAfterMove();
                    }).id;
                    #endregion
                }
                else if (IndexStair == -1)
                {
                    // Descent into slot 0 of the stair area toward the next row, with name and HP
                    // bar hidden and isInSideStair set before moving. Arrival makes the next row
                    // current at IndexSpace 0 and runs the transfigure check for enemy 12.
                    View.NameEnemy.gameObject.SetActive(false);
                    gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListEnemyComponent.transform;
                    View.ShowSliderHp(false);
                    isInSideStair = true;
                    View.AnimationDownStair();
                    Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].enemyController = this;
                    targetToMove = Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].GetComponent<RectTransform>().anchoredPosition.y;
                    idTween = LeanTween.moveY(View.RectTrans, targetToMove, timeToMoveOneSpace).setOnComplete(() =>
                    {
                        IndexStair = 0;
                        CurrentStair += 1;
                        IndexSpace = 0;

                        if(EnemyID == 12 && TempEnemyData.Type == EnemyType.EnemyType12 && !isTransfigure)
                        {
                            SkillTransfigure();
                        }    

                        CheckAfterMove();
                    }).id;
                }
                else if (IndexStair == 0)
                {
                    // Slot 0 to slot 1 in two 0.5 s halves, re-facing at the midpoint: from y 100
                    // to y 40, the first half ends at 70. SetAsFirstSibling places it first among
                    // its parent's children.
                    transform.SetAsFirstSibling();
                    Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][1].enemyController = this;
                    targetToMove = Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][1].GetComponent<RectTransform>().anchoredPosition.y;
                    idTween = LeanTween.moveY(View.RectTrans, (View.RectTrans.anchoredPosition.y / 2 + targetToMove / 2), 0.5f).setOnComplete(() =>
                    {
                        if (CurrentStair % 2 == 0)
                        {
                            View.LookLeft(false);
                        }
                        else
                        {
                            View.LookLeft(true);
                        }
                        View.AnimationMove();
                        idTween = LeanTween.moveY(View.RectTrans, targetToMove, 0.5f).setOnComplete(() =>
                        {
                            IndexStair = 1;

                            CheckAfterMove();
                        }).id;
                    }).id;
                }
                else if (IndexStair == 1)
                {
                    // Slot 1 to row cell 0; arrival sets IndexSpace 0 and IndexStair 2 and leaves
                    // the stair area.
                    View.AnimationMove();
                    if (CurrentStair % 2 == 0)
                    {
                        View.LookLeft(false);
                    }
                    else
                    {
                        View.LookLeft(true);
                    }
                    Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].enemyController = this;
                    targetToMove = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].GetComponent<RectTransform>().anchoredPosition.y;
                    idTween = LeanTween.moveY(View.RectTrans, targetToMove, timeToMoveOneStair).setOnComplete(() =>
                    {
                        IndexSpace = 0;
                        IndexStair = 2;
                        View.ShowSliderHp(true);
                        isInSideStair = false;

                        if(TutorialController.IsTutorial)
                        {

                            // Tutorial: arriving on row 1 during part 18, or on row 2, resets the
                            // attack count and advances the tutorial.
                            if ((CurrentStair == 1 && Singleton<PopupController>.Instance.tutorial.nextPart == 18) || CurrentStair == 2)
                            {
                                CountTurnAttack = 0;
                                Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
                            }
                        }
                       
                        CheckAfterMove();                        
                    }).id;
                }
            }
            else
            {
                // Walking back along a row claims IndexSpace - 1; the unit and trap check and the
                // room mark mirror the forward case.
                if (IndexSpace > 0)
                {
                    #region
                    if (CurrentStair == 0)
                    {
                        Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace - 1].enemyController = this;
                        targetToMove = Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace - 1].GetComponent<RectTransform>().anchoredPosition.x;
                    }
                    else
                    {
                        Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].enemyController = this;
                        targetToMove = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].GetComponent<RectTransform>().anchoredPosition.x;
                    }

                    if (CurrentStair % 2 == 0)
                    {
                        View.LookLeft(true);
                    }
                    else
                    {
                        View.LookLeft(false);
                    }

                    View.AnimationMove();
                    View.EnemyIcon.isVibrate = false;
                    if (IndexSpace == 1)
                    {
                        gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListAttackSale.transform;
                    }    
                    idTween = LeanTween.moveX(View.RectTrans, targetToMove, timeToMoveOneSpace).setOnUpdate((float value) =>
                    {
                        if (CurrentStair > 0)
                        {
                            if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].unitController != null ||
                                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].isHaveTrap)
                            {
                                DrawBack();
                            }
                        }
                        CannotOpenRoom(value, targetToMove);
                    }).setOnComplete(() =>
                    {
                        // Arriving from cell 1 or from cell 8 sets IndexStair 2; from cell 8 the
                        // parent is also set back to ListEnemyComponent.
                        if(IndexSpace == 1)
                        {
                            IndexStair = 2;
                        }    
                        if(IndexSpace == 8)
                        {
                            IndexStair = 2;
                            transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListEnemyComponent.transform;
                        }

                        IndexSpace -= 1;
                        View.ShowSliderHp(true);
                        isInSideStair = false;
                        CheckAfterMove();
                    }).id;
                    #endregion
                }
                else
                {
                    // At row cell 0, walking back: on the ground it only runs CheckAfterMove
                    // again. On a floor row it climbs one stair slot per step, from IndexStair 2
                    // to slot 1 and from 1 to slot 0.
                    if (IndexStair > 0)
                    {
                        if (CurrentStair == 0)
                        {
                            CheckAfterMove();
                        }
                        else
                        {
                            View.ShowSliderHp(false);
                            isInSideStair = true;
                            View.AnimationDownStair();

                            if(IndexStair == 2)
                            {
                                gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListEnemyComponent.transform;
                            }    
                          
                            Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].enemyController = this;
                            targetToMove = Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].GetComponent<RectTransform>().anchoredPosition.y;
                            idTween = LeanTween.moveY(View.RectTrans, targetToMove, timeToMoveOneStair).setOnComplete(() =>
                            {
                                IndexStair -= 1;
                                CheckAfterMove();
                            }).id;
                        }
                    }
                    else
                    {
                        #region
                        // From slot 0 it moves to cell 8 of the row below, the ground row when
                        // leaving row 1. CurrentStair drops before the tween starts; arrival sets
                        // IndexSpace 8 and IndexStair -1.
                        if (CurrentStair == 1)
                        {
                            Singleton<StartGameController>.Instance.ListFloorZero[8].enemyController = this;
                            targetToMove = Singleton<StartGameController>.Instance.ListFloorZero[8].GetComponent<RectTransform>().anchoredPosition.y;
                        }
                        else
                        {
                            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].enemyController = this;
                            targetToMove = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].GetComponent<RectTransform>().anchoredPosition.y;
                        }
                        if (IndexStair == 0)
                        {
                            if (CurrentStair % 2 == 0)
                            {
                                View.LookLeft(false);
                            }
                            else
                            {
                                View.LookLeft(true);
                            }
                        }    
                        
                        View.AnimationMove();
                        CurrentStair -= 1;
                        idTween = LeanTween.moveY(View.RectTrans, targetToMove, timeToMoveOneStair).setOnComplete(() =>
                        {
                            View.ShowSliderHp(true);
                            isInSideStair = false;
                            IndexSpace = 8;
                            IndexStair = -1;
                            transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListAttackSale.transform;
                            CheckAfterMove();
                        }).id;
                        #endregion
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs after every arrival and every completed drawback. It binds CompleteAttack and callBack
    /// to the current cell and releases the room at the old snapshot after moving away. It then
    /// takes the new OldCor and OldIndexStair snapshot for DrawBack and sets checkToAttack, so
    /// Update decides again next frame.
    /// </summary>
    public void CheckAfterMove()
    {
        lockOpenRoom = false;
        if (EnemyID == 8 && !isInSideStair)
        {
            SkillRecuperateForEnemy();
        }

        // A pending theft is retried on each arrival while RoomSkillEnemy9 is set.
        if(EnemyID == 9 && RoomSkillEnemy9 != null)
        {
            SkillStolenCoin(RoomSkillEnemy9);
        }    

        if (OldCor.x != CurrentStair || OldCor.y != IndexSpace)
        {
            RoomController room = Singleton<StartGameController>.Instance.GetRoomFollowCordinate((int)OldCor.x, (int)OldCor.y);
            if (room != null)
            {
                room.ChangeStatusOpenRoomHaveEnemy(false);
            }
        }
        roomLock = null;
        if (CurrentStair > 0)
        {
            // Floor cell: its turn flag is reset and its callbacks become this enemy's; on the
            // ground only CompleteAttack is rebound.
            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].turnOfAttacker = false;
            CompleteAttack = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].CompleteTurnAttack;
            callBack = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace].CheckCanAttackOfEnemy;
        }
        else
        {
            CompleteAttack = Singleton<StartGameController>.Instance.ListFloorZero[IndexSpace].CompleteTurnAttack;
        }
        OldCor = new Vector2(CurrentStair, IndexSpace);
        OldIndexStair = IndexStair;
        checkToAttack = true;
        isDrawback = false;

        // comeBack turns a boss-touching enemy around on its next arrival.
        if (comeBack)
        {
            comeBack = false;
            isTouchBoss = false;
        }
    }

    /// <summary>
    /// Treats the value passed by the move tween's update as the current position. Once that is
    /// within 20 units of the target, and only once per step, the room at the next cell in the
    /// walking direction is marked as having an enemy and kept in roomLock. A target of 135 and a
    /// value of 120 differ by 15, so the room is marked.
    /// </summary>
    private void CannotOpenRoom(float currentPos, float targetPos)
    {
        if(Mathf.Abs(currentPos - targetPos) <= 20 && !lockOpenRoom)
        {
            lockOpenRoom = true;
            if (!isTouchBoss)
            {
                RoomController room = Singleton<StartGameController>.Instance.GetRoomFollowCordinate(CurrentStair, IndexSpace + 1);
                if (room != null)
                {
                    roomLock = room;
                    room.ChangeStatusOpenRoomHaveEnemy(true);
                }
            }
            else
            {
                RoomController room = Singleton<StartGameController>.Instance.GetRoomFollowCordinate(CurrentStair, IndexSpace - 1);
                if (room != null)
                {
                    roomLock = room;
                    room.ChangeStatusOpenRoomHaveEnemy(true);
                }
            }
        }    
    }    

    /// <summary>
    /// Damage number prefab spawned for each hit, including 0 popups.
    /// </summary>
    [SerializeField] DamgeAnimation animationDamge;
    /// <summary>
    /// Heal skill prefab spawned by SkillRecuperateForEnemy.
    /// </summary>
    [SerializeField] GameObject SkillEnemy;
    /// <summary>
    /// Death effect prefab spawned by DecreaseHP.
    /// </summary>
    [SerializeField] DeadAnimation deadAnimation;
}

/*
 * Walks the boss token down the board one cell at a time with LeanTween, across floor cells, up
 * stair cells and then down to the row below. Update sets the tween speed from the play mode and
 * shows or hides the player-name labels. When CheckToMove is set and CheckStop finds the next cell
 * free, Update calls MoveByLeanTween. Each move clears CheckToMove and its completion callback
 * sets it again, so moves run one after another. If an enemy enters the target cell mid-move,
 * DrawBack cancels the tween and CheckAfterDraw restores the last reached indices. Reaching floor
 * zero ends the fight with the result popup, or in Ending mode starts AnimationEnding.
 */
#region Using Directives

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

#endregion

[RequireComponent(typeof(BossView))]
public class BossController : MonoBehaviour
{
    #region Variables

    public BossView View;

    /// <summary>
    /// Set to the first MaoList entry in InitBossObject and used only to pick the boss icon.
    /// </summary>
    private MaoResources TempMaoRs;

    [Header("Current Floor and Space")]
    public int CurrentStair;
    /// <summary>
    /// While IndexSpace is above zero, the next target is floor cell IndexSpace - 1. Otherwise,
    /// while IndexStair is above zero, it is stair cell IndexStair - 1. With both at zero the boss
    /// drops to cell 8 of the row below.
    /// </summary>
    public int IndexSpace;
    public int IndexStair;

    /// <summary>
    /// Gate for starting the next move: cleared when a move starts, set again when a move or a
    /// DrawBack completes.
    /// </summary>
    public bool CheckToMove;
    public Transform enemyTouch;

    /// <summary>
    /// Id of the current move tween, kept so InitBossObject and DrawBack can cancel it.
    /// </summary>
    private int idTween;
    /// <summary>
    /// True only while the current move runs along a stair; Update makes the icon vibrate only in
    /// that case.
    /// </summary>
    public bool IsInStair;
    private float targetToMove;
    /// <summary>
    /// Duration in seconds of each move tween: 1 in Fight, 1.5 in Ending. Other modes keep the last
    /// value set.
    /// </summary>
    private float speedBoss;

    /// <summary>
    /// Last cell fully reached. DrawBack tweens back to it and CheckAfterDraw copies it into
    /// IndexSpace/IndexStair. After a drop to the row below these are 8 and -1.
    /// </summary>
    public int indexSpaceOld;
    public int indexStairOld;

    public GameObject text;
    public GameObject textRecruit;
    public Transform parentBoss;
    #endregion

    #region Custom Methods

    void Update()
    {
        // Forces the rect's z back to zero every frame, whatever moved it.
        if (View.RectTrans.anchoredPosition3D.z != 0)
        {
            View.RectTrans.anchoredPosition3D = new Vector3(View.RectTrans.anchoredPosition3D.x, View.RectTrans.anchoredPosition3D.y, 0);
        }

        #region speedBoss

        if (AppMannager.Mode == PlayMode.Fight)
        {
            speedBoss = 1f;
        }
        else if (AppMannager.Mode == PlayMode.Ending)
        {
            speedBoss = 1.5f;
        }
        #endregion

        #region showNameBoss

        // Names show only in Prepair mode and only while neither of the popup controller's black
        // backgrounds is active.
        if (AppMannager.Mode != PlayMode.Prepair)
        {
            HideName();
        }
        else if
            (Singleton<PopupController>.Instance.BgBlack.gameObject.activeInHierarchy
           || Singleton<PopupController>.Instance.BgBlackFull.gameObject.activeInHierarchy
         )
        {
            HideName();
        }
        else
        {
            ShowName();
        }
        #endregion

        // CheckStop is evaluated only in Fight mode here. When the next cell holds an enemy, the
        // boss waits with CheckToMove still set until the cell frees up.
        if (AppMannager.Mode == PlayMode.Fight && CheckToMove && !CheckStop())
        {
            if (enemyTouch != null)
            {
                // The icon vibrates only during stair moves; VibrateBoss is started once, when
                // isVibrate turns on.
                if (!IsInStair) View.BossIcon.isVibrate = false;
                else
                if (!View.BossIcon.isVibrate)
                {
                    View.BossIcon.isVibrate = true;
                    View.BossIcon.VibrateBoss();
                }
                CheckToMove = false;
                MoveByLeanTween();
            }
            else
            {
                // With no enemy touching, the boss does not move. It sends every enemy back and
                // leaves CheckToMove false.
                CheckToMove = false;
                View.BossIcon.isVibrate = false;
                foreach (var enemy in Singleton<StartGameController>.Instance.ListEnemy)
                {
                    enemy.comeBack = true;
                    enemy.isTouchBoss = false;
                }
            }
        }
        else
        if (CheckStop()) View.BossIcon.isVibrate = false;

        // Ending mode ignores CheckStop and enemyTouch, so the boss walks down without stopping.
        if (AppMannager.Mode == PlayMode.Ending && CheckToMove)
        {
            CheckToMove = false;
            MoveByLeanTween();
        }

        if (AppMannager.Mode == PlayMode.Fight && enemyTouch != null)
        {
            CheckToCallEnemyBack();
        }

    }

    /// <summary>
    /// Prepares the boss at pos for a new round. CheckToMove stays false so it does not walk until
    /// set elsewhere, and any leftover move tween is cancelled.
    /// </summary>
    public void InitBossObject(Vector2 pos)
    {
        ShowName();
        gameObject.SetActive(true);

        // Restore point for DrawBack until the first move completes.
        indexSpaceOld = 8;
        CheckToMove = false;

        ShowEquip(false);

        StopAndChangeAnimation();

        View.SetPositionBossObject(pos);

        TempMaoRs = Singleton<ResourcesManager>.Instance.MaoList[0];
        View.SetBossIcon(TempMaoRs);

        View.SetDefaultRotation();

        LeanTween.cancel(idTween);
    }
    public void ShowName()
    {
        text.GetComponent<Text>().text = LocalStorage.UserName;
        text.SetActive(true);
        textRecruit.SetActive(true);
    }

    public void HideName()
    {
        text.SetActive(false);
        textRecruit.SetActive(false);
    }

    /// <summary>
    /// Scans ListEnemy from the front and stops at the first enemy after index 0 that is not
    /// touching the boss. A touching enemy i + 1 whose predecessor i is outside a stair is
    /// recalled, with every enemy after it, when it is on another floor or has fallen behind on the
    /// same floor. Example: next at IndexSpace 1, IndexStair 0 gives nextIndex 3, and 3 + 4 &lt; 8
    /// recalls it when the predecessor is at space 8. At space 7 it stays.
    /// </summary>
    private void CheckToCallEnemyBack()
    {
        for (int i = 0; i < Singleton<StartGameController>.Instance.ListEnemy.Count - 1; i++)
        {
            if (Singleton<StartGameController>.Instance.ListEnemy[i + 1].isTouchBoss)
            {
                EnemyController tempNext = Singleton<StartGameController>.Instance.ListEnemy[i + 1];
                int tempSpace = Singleton<StartGameController>.Instance.ListEnemy[i].IndexSpace;
                int tempStair = Singleton<StartGameController>.Instance.ListEnemy[i].CurrentStair;

                if (!Singleton<StartGameController>.Instance.ListEnemy[i].isInSideStair)
                {
                    if (Singleton<StartGameController>.Instance.ListEnemy[i + 1].CurrentStair == tempStair)
                    {
                        int nextIndex = tempNext.IndexSpace + 2 - tempNext.IndexStair;
                        if (nextIndex + 4 < tempSpace)
                        {
                            CallEnemyBackByIndex(i + 1);
                            break;
                        }
                    }
                    else
                    {
                        CallEnemyBackByIndex(i + 1);
                        break;
                    }
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Marks every enemy from indexStart to the end of ListEnemy to return and no longer touch the
    /// boss.
    /// </summary>
    private void CallEnemyBackByIndex(int indexStart)
    {
        for (int i = indexStart; i < Singleton<StartGameController>.Instance.ListEnemy.Count; i++)
        {
            Singleton<StartGameController>.Instance.ListEnemy[i].comeBack = true;
            Singleton<StartGameController>.Instance.ListEnemy[i].isTouchBoss = false;
        }
    }

    public void StopAndChangeAnimation()
    {
        View.MoveMaoAnimation();
    }

    public void ShowBossObject(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Starts one move step chosen by the indices: along the floor by x, along the stair by y, or
    /// down to the row below by y. Each step claims the target cell by setting its bossController.
    /// </summary>
    public void MoveByLeanTween()
    {
        if (AppMannager.Mode == PlayMode.Fight)
        {
            View.DragAnimation();
        }
        else if (AppMannager.Mode == PlayMode.Ending)
        {
            View.MoveMaoAnimation();
        }
        if (IndexSpace > 0)
        {
            IsInStair = false;
            Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].bossController = this;
            targetToMove = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].GetComponent<RectTransform>().anchoredPosition.x;
            int target = IndexSpace - 1;

            // Facing follows floor parity: even floors look left while crossing the floor, and the
            // drop below uses the opposite facing.
            if (CurrentStair % 2 == 0) View.LookLeft(true);
            else View.LookLeft(false);
            // Reparents at the floor ends: cell 0 goes under ListAttackSale, cell 6 under
            // parentBoss.
            if (IndexSpace == 1)
            {
                gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListAttackSale.transform;
            }
            else
            if (IndexSpace == 7)
            {
                gameObject.transform.parent = parentBoss;
            }
            // Checked every frame of the tween. An enemy in the target cell triggers DrawBack,
            // which cancels this tween so the check stops.
            idTween = LeanTween.moveX(View.RectTrans, targetToMove, speedBoss).setOnUpdate((float value) =>
            {
                if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][target].enemyController != null)
                {
                    DrawBack();
                }
            }).setOnComplete(() =>
            {
                // Arriving at floor cell 0 records stair position 2 as both the current and the
                // restore value.
                if (IndexSpace == 1)
                {
                    IndexStair = 2;
                    indexStairOld = 2;
                }
                indexSpaceOld = IndexSpace;
                CheckToMove = true;
            }).id;
        }

        else if (IndexStair > 0)
        {
            IsInStair = true;
            View.StairMaoAnimation();
            Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].bossController = this;
            int target = IndexStair - 1;
            // Entering the top stair cell reparents the boss under parentBoss and, in Ending mode,
            // closes the open popup.
            if (IndexStair == 2)
            {
            if (AppMannager.Mode == PlayMode.Ending)   Singleton<PopupController>.Instance.CloseCurrentPopup();
                gameObject.transform.parent = parentBoss;
            }
            targetToMove = Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].GetComponent<RectTransform>().anchoredPosition.y;
            // The y target is one unit below the stair cell; DrawBack uses the same -1 offset so
            // both land on the same spot.
            idTween = LeanTween.moveY(View.RectTrans, targetToMove - 1, speedBoss).setOnUpdate((float value) =>
            {
                if (CurrentStair > 0 && Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][target].enemyController != null)
                {
                    DrawBack();
                }
            }).setOnComplete(() =>
            {
                indexStairOld = IndexStair;
                CheckToMove = true;
            }).id;
        }

        else
        {
            IsInStair = false;
            // Floor 1 has no row below in ListFloor, so its drop target is cell 8 of ListFloorZero
            // and no cell is claimed.
            if (CurrentStair == 1)
            {
                targetToMove = Singleton<StartGameController>.Instance.ListFloorZero[8].GetComponent<RectTransform>().anchoredPosition.y;
            }
            else
            {
                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].bossController = this;
                targetToMove = Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].GetComponent<RectTransform>().anchoredPosition.y;
            }

            if (IndexStair == 0)
            {
                if (CurrentStair % 2 == 0) View.LookLeft(false);
                else View.LookLeft(true);
            }
            if (AppMannager.Mode == PlayMode.Fight)
            {
                View.DragAnimation();
            }
            else if (AppMannager.Mode == PlayMode.Ending)
            {
                View.MoveMaoAnimation();
            }
            // CurrentStair is decremented before the tween starts, so the callbacks below already
            // see the new floor. Example: 1 becomes 0, and the first update switches Fight to
            // Result.
            CurrentStair = CurrentStair - 1;
            View.BossIcon.isVibrate = true;
            View.BossIcon.VibrateBoss();

            idTween = LeanTween.moveY(View.RectTrans, targetToMove - 1, speedBoss).setOnUpdate((float value) =>
            {
                if (CurrentStair > 0 && Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][8].enemyController != null)
                {
                    DrawBack();
                }

                if (CurrentStair == 0 && AppMannager.Mode == PlayMode.Fight)
                {
                    AppMannager.Mode = PlayMode.Result;
                }
            }).setOnComplete(() =>
            {
                // Records the drop as the last reached position: space 8 with stair -1, so a later
                // DrawBack takes the floor branch.
                indexStairOld = -1;
                indexSpaceOld = 8;
                View.BossIcon.isVibrate = false;
                gameObject.transform.parent = Singleton<StartGameController>.Instance.BodyGame.ListAttackSale.transform;
                // Only a drop to floor zero that switched the mode to Result during the update
                // callback opens the result popup, after resetting the speed button with 3.
                if (CurrentStair == 0 && AppMannager.Mode == PlayMode.Result)
                {
                    AppMannager.Mode = PlayMode.Result;
                    Singleton<PopupController>.Instance.HeaderGame.changeSpeed.InitButtonSpeed(3);
                    Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.ResultPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, false, "window", 0f, 0f);
                }
                else 
                    if (AppMannager.Mode == PlayMode.Ending)
                {
                    // Ending mode shows one line per floor from 3 down to 0. Floor 0 also starts
                    // AnimationEnding and leaves CheckToMove false, which ends the walk.
                    string notification =  string.Empty;
                    
                    if (CurrentStair == 3)
                    {
                        notification = "我々には守るべき命がある。将来の希望\nの光・・・いや、闇というべきか。";
                    }
                    else if (CurrentStair == 2)
                    {
                        notification = "我々は人間との争いを避けるよう地下で\n暮らし、光と闇の共存を目指してきたが";
                    }
                    else if (CurrentStair == 1)
                    {
                        notification = "人間は地位と名誉の為、不法侵入、強盗、\n放火、殺りくを繰り返しおこなってきた。";
                    }
                    else if (CurrentStair == 0)
                    {
                        notification = "平和の為に封印していた力を解き放ち、\nこの戦いを受け入れようではないか！";
                        AnimationEnding();
                    }

                    Singleton<PopupController>.Instance.NotificationPopup.InitNotificationPopupNoButton(notification, 20, 255, 1.3f);
                    Singleton<AppMannager>.Instance.NotificationShow = true;
                    if (CurrentStair != 0) CheckToMove = true;
                }
                else
                {
                    CheckToMove = true;
                }
            }).id;

        }
    }

    /// <summary>
    /// Aborts the current move and slides back in 0.15 s to the position named by
    /// indexSpaceOld/indexStairOld. That cell is marked isHaveBoss, and CheckAfterDraw then
    /// re-enables moving. The floor branch wins whenever indexSpaceOld is above zero.
    /// </summary>
    public void DrawBack()
    {
        LeanTween.cancel(idTween);
        if (indexSpaceOld > 0)
        {
            LeanTween.moveX(View.RectTrans, Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][indexSpaceOld].GetComponent<RectTransform>().anchoredPosition.x, 0.15f).setOnComplete(() =>
            {
                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][indexSpaceOld].isHaveBoss = true;
                CheckAfterDraw();
            });
        }
        else if (indexStairOld == 0)
        {
            // Stair position 0 is looked up in row CurrentStair, one above the current floor, so
            // CurrentStair is incremented after arriving there.
            LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].GetComponent<RectTransform>().anchoredPosition.y - 1, 0.15f).setOnComplete(() =>
            {
                Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair][0].isHaveBoss = true;
                CurrentStair++;
                CheckAfterDraw();
            });
        }
        else if (indexStairOld == 1)
        {
            LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][indexStairOld].GetComponent<RectTransform>().anchoredPosition.y - 1, 0.15f).setOnComplete(() =>
            {
                Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][indexStairOld].isHaveBoss = true;
                CheckAfterDraw();
            });
        }
        else if (indexStairOld == 2)
        {
            LeanTween.moveY(View.RectTrans, Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].GetComponent<RectTransform>().anchoredPosition.y - 1, 0.15f).setOnComplete(() =>
            {
                Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][0].isHaveBoss = true;
                CheckAfterDraw();
            });
        }
    }

    /// <summary>
    /// Copies the restore point back into the live indices so the next Update retries the same
    /// step.
    /// </summary>
    public void CheckAfterDraw()
    {
        CheckToMove = true;
        IndexSpace = indexSpaceOld;
        IndexStair = indexStairOld;
    }

    /// <summary>
    /// Returns true when the cell the next move would enter holds an enemy. Floors outside 1 to 4
    /// never block. Example: CurrentStair 2 with both indices 0 checks ListFloor[0][8]. A negative
    /// IndexStair with IndexSpace 0 falls through to true.
    /// </summary>
    private bool CheckStop()
    {
        if (CurrentStair >= 1 && CurrentStair <= 4)
        {
            if (IndexSpace == 0)
            {
                if (IndexStair > 0 && !Singleton<StartGameController>.Instance.ListAreaStair[CurrentStair - 1][IndexStair - 1].isHaveEnemy) return false;

                else if (IndexStair == 0)
                {
                    if (CurrentStair == 1 && !Singleton<StartGameController>.Instance.ListFloorZero[8].isHaveEnemy) return false;
                    else
                    if (CurrentStair > 1 && !Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 2][8].isHaveEnemy) return false;
                }

                return true;
            }
            else if (Singleton<StartGameController>.Instance.ListFloor[CurrentStair - 1][IndexSpace - 1].isHaveEnemy) return true;
        }
        return false;
    }
    #endregion

    #region Button Methods

    public void GoToPetPopup()
    {
        // The pet popup opens only in Prepair mode; in other modes the click does nothing.
        if (AppMannager.Mode == PlayMode.Prepair)
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.PetPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, true, "window", 0f, 0f);
    }

    #endregion

    #region Ending

    /// <summary>
    /// Chains 0.2 s value tweens as timers. The equipment blinks on, off, on, off, on, then the
    /// boss hides for 0.2 s and reappears. After a further 1 s delay it slides to x -370 over 13.5
    /// s, then hides the equipment and shows the ending text.
    /// </summary>
    public void AnimationEnding()
    {
       
        LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
        {
            ShowEquip(true);
            LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
            {
                ShowEquip(false);
                LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
                {
                    ShowEquip(true);
                    LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
                    {
                        ShowEquip(false);
                        LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
                        {
                            ShowEquip(true);
                            LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
                            {
                                this.gameObject.SetActive(false);
                                LeanTween.value(this.gameObject, 0, 1, 0.2f).setOnComplete(() =>
                                {
                                    this.gameObject.SetActive(true);
                                    LeanTween.moveX(View.RectTrans, -370f, 13.5f).setOnComplete(() =>
                                    {
                                        ShowEquip(false);
                                        Singleton<PopupController>.Instance.Ending.GetComponent<ShowTextEndController>().ShowEndingText();
                                    }).setDelay(1f);
                                });
                            });
                        });
                    });
                });
            });
        });
    }
    /// <summary>
    /// Shows or hides both ending items together.
    /// </summary>
    private void ShowEquip(bool show) {
        View.BossIcon.shieldForEnding.gameObject.SetActive(show);
        View.BossIcon.swordForEnding.gameObject.SetActive(show);
    }
    #endregion




}

/*
 * Drives the top bar of the battle screen and the game's changes between preparing, fighting,
 * pausing, result and ending, all read from AppMannager.Mode. The control button goes through
 * GoToControl, which either starts a fight (GoToFight, then ComeOnFight and ContinueComeFight) or
 * toggles pause. The close button goes through GoToClose, which picks its path from the current
 * mode. Closing the ending and the result paths that do not lead to the ending end in GoOutFight,
 * which resets the board and sets the mode back to Prepair. State is shared through static
 * AppMannager and LocalStorage values and singletons, so the order of mode writes and checks
 * matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HeaderView))]
public class HeaderController : MonoBehaviour {
    public HeaderView View;
    public ListNumberController ListNumberGame;
    public ButtonSpeed changeSpeed;

    public int currentTimeScale; // Bien de tam dung game khi chuyen sang popup, va dua ve de screen

    public GameObject FightTxt;
    bool IsResume; // Khi click vao day la dang pause game

    /// <summary>
    /// Set by GoToEnding and cleared only by InitHeaderController; while true, GoOutFight does not
    /// start the sale coroutine.
    /// </summary>
    public bool isEnding;
    /// <summary>
    /// Cleared at the end of GoOutFight; while true, that call skips the sale coroutine.
    /// </summary>
    public bool isReShowUnitDie; // Vua vao game, building grave
    /// <summary>
    /// Shows the OnGUI debug buttons and is flipped by ControlDebug.
    /// </summary>
    public bool debug;
    public Text textHide, textHideIgnoreHead;

    /// <summary>
    /// While debug is set, draws four 100 by 50 buttons along the bottom edge, 110 pixels apart.
    /// The stone button sets the balance to 1000 rather than adding to it, the ticket button adds
    /// 20, and both redraw the header numbers.
    /// </summary>
    private void OnGUI() {
        if (debug) {
            if (GUI.Button(new Rect(10, Screen.height - 75, 100, 50), "UNLOCK PET")) {
                Singleton<AppMannager>.Instance.IsDebugPet = true;
            }
            if (GUI.Button(new Rect(120, Screen.height - 75, 100, 50), "ENDING")) {
                Singleton<AppMannager>.Instance.IsDebugEnding = true;
            }
            if (GUI.Button(new Rect(230, Screen.height - 75, 100, 50), "ADD 魔石")) {
                LocalStorage.StoneMoney = 1000;
                ShowNumberOfGame();
            }
            if (GUI.Button(new Rect(340, Screen.height - 75, 100, 50), "ADD Tickket")) {
                LocalStorage.TicketMoney = LocalStorage.TicketMoney + 20;
                ShowNumberOfGame();
            }
        }
    }

    /// <summary>
    /// Toggles debug mode. Turning it off shows the number list only if showHead is true, disables
    /// both texts and sets the alpha of the nearest Image on each text or its parents to 0. Turning
    /// it on always shows the list and sets alpha back to 1. Color is a struct, so each color is
    /// read, changed and written back.
    /// </summary>
    public void ControlDebug(bool showHead) {
        if (debug) {
            debug = false;
            ListNumberGame.gameObject.SetActive(showHead);
            textHide.enabled = false;
            var c = textHide.GetComponentInParent<Image>().color;
            c.a = 0;
            textHide.GetComponentInParent<Image>().color = c;

            textHideIgnoreHead.enabled = false;
            var c2 = textHideIgnoreHead.GetComponentInParent<Image>().color;
            c2.a = 0;
            textHideIgnoreHead.GetComponentInParent<Image>().color = c2;
        }
        else {
            debug = true;
            ListNumberGame.gameObject.SetActive(true);
            textHide.enabled = true;
            var c = textHide.GetComponentInParent<Image>().color;
            c.a = 1;
            textHide.GetComponentInParent<Image>().color = c;

            textHideIgnoreHead.enabled = true;
            var c2 = textHideIgnoreHead.GetComponentInParent<Image>().color;
            c2.a = 1;
            textHideIgnoreHead.GetComponentInParent<Image>().color = c2;
        }
    }

    /// <summary>
    /// Resets the per-session flags and the header UI before play, and wires the view's control and
    /// close callbacks to GoToControl and GoToClose. StatusRentUnit 0 lets ComeOnFight offer the
    /// rent popup again, and currentTimeScale 1 is the speed that ResumeGame and GoOutFight
    /// restore.
    /// </summary>
    public void InitHeaderController() {
        isEnding = false;
        IsResume = false;
        isReShowUnitDie = false;
        LocalStorage.StatusRentUnit = 0;
        ShowFightTxt(false);
        ShowHeaderGame(true);
        ShowNumberOfGame();
        ShowLevelOfGame();
        // ControlBtn index 0 is the image set in preparation; index 2 is set when fighting and
        // index 3 when paused.
        View.SetControlImg(Singleton<ResourcesManager>.Instance.ControlBtn[0]);
        ShowControlBtn(true);
        currentTimeScale = 1;
        ShowCloseBtn(false);
        View.ControlCb = GoToControl;
        View.CloseCb = GoToClose;

        Singleton<PopupController>.Instance.ShowEnemyFirst();
    }

    public void ShowNumberOfGame() {
        ListNumberGame.InitListNumber();
    }

    public void ShowLevelOfGame() {
        ListNumberGame.ReShowlevel();
    }


    /// <summary>
    /// In Prepair the button starts a fight; in any other mode it calls PauseGame, which pauses or,
    /// if already paused, resumes.
    /// </summary>
    public void GoToControl() {
        if (AppMannager.Mode == PlayMode.Prepair) {
            GoToFight();
        }
        else {
            PauseGame();
        }
    }

    /// <summary>
    /// With zero units, only a notice is shown, and its single callback returns to preparation.
    /// Otherwise the start popup gets GoOutFight as its first callback and ComeOnFight as its
    /// second. The control and close buttons are hidden while either popup is open.
    /// </summary>
    public void GoToFight() {
        ShowFightTxt(false);
        if (Singleton<StartGameController>.Instance.TotalNumberUnit() == 0) {
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 
                0, false, 0, 0, // Khong show text defend, attack
                0, 0, // Ko show so soul
                null, string.Empty, // Ko show coin
                0, 0, // Ko co icon de len
                "アパートに魔物を住まわせてください\n住民がいないと戦えません！", null, // Ko show text
                new CallBack(GoOutFight), null,
                false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true, "window");
        }
        else {
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.StartPopup, 
                0, false, 0, 0, // Khong show text defend, attack
                0, 0, // Ko show so soul
                null, string.Empty, // Ko show coin
                0, 0, // Ko co icon de len
                string.Empty, null, // Ko show text
                new CallBack(GoOutFight), new CallBack(ComeOnFight),
                false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true, "window");
            // In the tutorial, the guide hand and message are hidden while the start popup is
            // open.
            if (TutorialController.IsTutorial) {
                Singleton<PopupController>.Instance.tutorial.HideHand();
                Singleton<PopupController>.Instance.tutorial.HideMessage();
            }
        }
        ShowCloseBtn(false);
        ShowControlBtn(false);
    }

    /// <summary>
    /// Chooses the close action from the current mode. Prepair does nothing, Result runs the grave
    /// check and result exits, Ending leaves the ending, and any other mode closes the current
    /// popup. The tutorial part is reinitialised first, whatever the mode.
    /// </summary>
    public void GoToClose() {
        if (TutorialController.IsTutorial) {
            Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
        }

        if (AppMannager.Mode == PlayMode.Prepair) {
        }
        else if (AppMannager.Mode == PlayMode.Result) {
            // True when no dead-unit object is still active. If one remains, a confirmation is
            // shown: its first callback opens a second notification, and its second runs the same
            // win or lose handling as the else branch below, but with tap_1 instead of tap_2.
            bool CheckToBuildGrave = CheckBuildGraveForAllUnit();
            if (!CheckToBuildGrave) {
                Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup,
                    0, false, 0, 0, // Khong show text defend, attack
                    0, 0, // Ko show so soul
                    null, string.Empty, // Ko show coin
                    0, 0, // Ko co icon de len
                    "魔物の墓を立てずに終了しますか？\n墓を立てないと二度と復活しません", null, // Ko show text
                    new CallBack(() => {
                        Singleton<PopupController>.Instance.NotificationPopup
                            .InitNotificationPopupNoButton("死んだ魔物をタップで墓に埋葬できます\n埋葬した魔物はルビー消費で復活が可能",
                                19, 360f, 1.3f);
                    }), new CallBack(() => {
                        // Cb for resultpopup
                        if (Singleton<PopupController>.Instance.ResultGamePopup.IsYouWin) {
                            Singleton<SoundManager>.Instance.PlaySE("tap_1");
                            // The ending runs when forced by the debug flag or when
                            // CheckToShowEnding passes. The debug flag is cleared here, so it
                            // triggers only once.
                            if (Singleton<AppMannager>.Instance.IsDebugEnding || CheckToShowEnding()) {
                                Singleton<AppMannager>.Instance.IsDebugEnding = false;
                                GoToEnding();
                            }
                            else {
                                GoOutFight();
                            }
                        }
                        else {
                            ComeBackWhenLose();
                        }
                    }), false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true, "window");
            }
            else {
                if (Singleton<PopupController>.Instance.ResultGamePopup.IsYouWin) {
                    Singleton<SoundManager>.Instance.PlaySE("tap_2");
                    if (Singleton<AppMannager>.Instance.IsDebugEnding || CheckToShowEnding()) {
                        Singleton<AppMannager>.Instance.IsDebugEnding = false;
                        GoToEnding();
                    }
                    else {
                        GoOutFight();
                    }
                }
                else {
                    ComeBackWhenLose();
                }
            }
        }
        else if (AppMannager.Mode == PlayMode.Ending) {
            Singleton<SoundManager>.Instance.PlaySE("tap_2");
            // Mode is set to Result before GoOutFight, so that call shows the enemy preview again.
            // The sale coroutine is still skipped because isEnding stays true.
            AppMannager.Mode = PlayMode.Result;
            Singleton<PopupController>.Instance.HeaderGame.GoOutFight();
        }
        else {
            Singleton<SoundManager>.Instance.PlaySE("tap_2");
            Singleton<PopupController>.Instance.CloseCurrentPopup();
        }
    }

    /// <summary>
    /// On the first scene of the first stage, the player goes straight back to preparation.
    /// Otherwise the banner ad is hidden and a prompt offers GoOutFight as its first callback and
    /// GoToSceneAgo as its second.
    /// </summary>
    public void ComeBackWhenLose() {
        if (LocalStorage.StageCurrent == 1 && LocalStorage.SceneCurrent == 1) {
            Singleton<SoundManager>.Instance.PlaySE("tap_2");
            GoOutFight();
        }
        else {
            Singleton<AppMannager>.Instance.adsManager.AdsBanner.Hide();
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup,
                0, false, 0, 0, // Khong show text defend, attack
                0, 0, // Ko show so soul
                null, string.Empty, // Ko show coin
                0, 0, // Ko co icon de len
                "ひとつ手前のステージに戻りますか？", null, // Ko show text
                new CallBack(GoOutFight), new CallBack(GoToSceneAgo),
                false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true, "window");
        }
    }

    /// <summary>
    /// Steps back one scene, wrapping to scene 8 of the previous stage. Stage 3 scene 1 becomes
    /// stage 2 scene 8, stage 3 scene 4 becomes scene 3, and stage 1 scene 1 is left as is. The
    /// header numbers and level are redrawn before GoOutFight resets the board.
    /// </summary>
    public void GoToSceneAgo() {
        if (LocalStorage.SceneCurrent > 1) {
            LocalStorage.SceneCurrent--;
        }
        else {
            if (LocalStorage.StageCurrent > 1) {
                LocalStorage.StageCurrent--;
                LocalStorage.SceneCurrent = 8;
            }
        }
        Singleton<SoundManager>.Instance.PlaySE("tap_1");
        ShowNumberOfGame();
        ShowLevelOfGame();
        GoOutFight();
    }

    public void ShowControlBtn(bool isShow) {
        View.ShowControlImg(isShow);
    }

    public void ShowCloseBtn(bool isShow) {
        View.ShowCloseImg(isShow);
    }

    public void ShowHeaderGame(bool isShow) {
        this.gameObject.SetActive(isShow);
    }

    public void ShowFightTxt(bool isShow) {
        FightTxt.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Returns the game to preparation after a battle, a defeat prompt or the ending. Cleanup runs
    /// before Mode is changed, because the enemy-preview and sale checks below read the mode being
    /// left.
    /// </summary>
    public void GoOutFight() {
        IsResume = false;
        // Only a paused game (scale 0) is set back to currentTimeScale; any nonzero scale is left
        // unchanged.
        if (Time.timeScale == 0.0f) {
            Time.timeScale = currentTimeScale;
        }
        // Each borrowed room is reloaded and redrawn before the list is emptied for the next
        // battle.
        foreach (int item in AppMannager.ListRoomBorrow) {
            Singleton<StartGameController>.Instance.ListRoom[item].GetDetailRoom(true);  // true = isIgnoreStatus : bo qua statusRoomBorrow
            Singleton<StartGameController>.Instance.ListRoom[item].SetViewRoom();
        }
        AppMannager.ListRoomBorrow.Clear(); // Reset nhung phong bi danh sau khi battle

        LocalStorage.ResetTrapSawAndShield();
        Singleton<AppMannager>.Instance.ResetListTrapOutRoom();
        Singleton<AppMannager>.Instance.ListUnitDieData = new List<UnitDieData>();
        Singleton<StartGameController>.Instance.RecycleUnitDie();
        Singleton<StartGameController>.Instance.ListUnitDie.Clear();
        View.SetControlImg(Singleton<ResourcesManager>.Instance.ControlBtn[0]);
        ShowControlBtn(true);

        Singleton<StartGameController>.Instance.ShowHeaderBG(false);

        // The enemy-spawning coroutine is stopped only if one is stored.
        if (Singleton<StartGameController>.Instance.createEnemy != null) {
            Singleton<StartGameController>.Instance.StopCoroutine(Singleton<StartGameController>.Instance.createEnemy);
        }
        Singleton<StartGameController>.Instance.RecycleAllTrapForPlay();

        Singleton<PopupController>.Instance.CloseCurrentPopup();
        Singleton<PopupController>.Instance.NotificationPopup.CloseNotificationPopup();
        Singleton<StartGameController>.Instance.RecruitObject.SetActive(true);
        // The share button is shown only when ShareTwitter is 1.
        if (LocalStorage.ShareTwitter == 1) {
            Singleton<StartGameController>.Instance.ShareTwitter.SetActive(true);
        }
        else {
            Singleton<StartGameController>.Instance.ShareTwitter.SetActive(false);
        }
        Singleton<StartGameController>.Instance.SaleObject.HideSaleObject();

        // Every room is reset: its open-for-enemy state is cleared, its enemy count goes to zero,
        // its collider is enabled again and it gets a new random tip.
        foreach (RoomController room in Singleton<StartGameController>.Instance.ListRoom) {
            room.ChangeStatusOpenRoomHaveEnemy(false);
            room.IsOpenRoomWhenHaveEnemy = false;
            room.NumberEnemyUseRoom = 0;
            room.ShowUnitImgFollowBall();
            room.GetComponent<BoxCollider2D>().enabled = true;
            room.RandomTip();
        }

        if (AppMannager.Mode == PlayMode.Prepair || AppMannager.Mode == PlayMode.Result) {
            Singleton<PopupController>.Instance.ShowEnemyFirst();
        }

        // The sale coroutine starts only after a result that is neither the ending nor a re-show
        // of dead units, and only outside the tutorial. The mode checked is the one before it is
        // set to Prepair below.
        if (!isEnding && !isReShowUnitDie && AppMannager.Mode == PlayMode.Result && !TutorialController.IsTutorial) {
            StartCoroutine(InitSale());
        }

        // InitButtonSpeed receives 3 here, 1 when fighting or resuming, and 2 when paused.
        AppMannager.Mode = PlayMode.Prepair;
        changeSpeed.InitButtonSpeed(3);

        Singleton<StartGameController>.Instance.PetObject.sliderHP.gameObject.SetActive(false);
        Singleton<StartGameController>.Instance.PetObject.currentHp = Singleton<StartGameController>.Instance.PetObject.maxHp;
        Singleton<PopupController>.Instance.FooterGame.InitFooterController();
        Singleton<PopupController>.Instance.FooterGame.View.ResetImage();
        if (AppMannager.Mode == PlayMode.Prepair) {
           Singleton<SoundManager>.Instance.PlayBGM("bgm1", true);
        }

        Singleton<AppMannager>.Instance.adsManager.AdsBanner.Hide();
        ShowLevelOfGame();
        // Requests the rent-unit coin value with GetCoinPopup as the callback; the per-session
        // flags are then cleared.
        Singleton<APINetwork>.Instance.GetCoinRentUnit(Singleton<StartGameController>.Instance.GetCoinPopup);
        isReShowUnitDie = false;
        Singleton<AppMannager>.Instance.NumberDrawbacking = 0;
    }

    /// <summary>
    /// Offers the friend-unit rent popup only when rent mode is 1, StatusRentUnit is 0 and at least
    /// one unit is out searching; otherwise it goes straight to ContinueComeFight.
    /// </summary>
    public void ComeOnFight() {
        if (TutorialController.IsTutorial) {
            Singleton<PopupController>.Instance.tutorial.HideHand();
        }

        // Mode = 1: ON Mode rent
        // StatusRentUnit = 0: Khong show popup rent lien tuc
        if ((LocalStorage.ModeRentUnit == 1) && (LocalStorage.StatusRentUnit == 0)
            && CheckConditionToRentUnit()) {
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.UnitFriendPopup,
                0, false, 0, 0, // Khong show text defend, attack
                0, 0, // Ko show so soul
                null, string.Empty, // Ko show coin
                0, 0, // Ko co icon de len
                string.Empty, null, // Ko show text
                null, null,
                false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true, "window");
        }
        else {
            Singleton<SoundManager>.Instance.PlaySE("tap_1");
            ContinueComeFight();
        }
    }

    /// <summary>
    /// Acts only when the current stage and scene equal the saved maximums: it shows a full white
    /// overlay for one second, then the sale popup. In every other case it hides the overlay and
    /// sets CurrentSaleID to 0, so ContinueComeFight will not start the sale object.
    /// </summary>
    IEnumerator InitSale() {
        if (LocalStorage.StageCurrent == LocalStorage.StageMax && LocalStorage.SceneCurrent == LocalStorage.SceneMax) {
            Singleton<PopupController>.Instance.BgWhiteFull.gameObject.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            Singleton<PopupController>.Instance.BgWhiteFull.gameObject.SetActive(false);
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.SalePopup,
                0, false, 0, 0, // Khong show text defend, attack
                0, 0, // Ko show so soul
                null, string.Empty, // Ko show coin
                0, 0, // Ko co icon de len
                string.Empty, null, // Ko show text
                null, null,
                false, false, false, 20, 1.3f, false, 0, true, false, 0, 0, false, true, "window");
        }
        else {
            yield return new WaitForSeconds(0.0f);
            Singleton<PopupController>.Instance.BgWhiteFull.gameObject.SetActive(false);
            Singleton<AppMannager>.Instance.CurrentSaleID = 0;
        }
    }

    /// <summary>
    /// Starts the battle once the start and rent popups are done. Dead-unit data and grave
    /// insurance are reset and the popup is closed in any mode. The switch to Fight, the battle
    /// objects and the search rewards happen only from Prepair.
    /// </summary>
    public void ContinueComeFight() {
        LocalStorage.ResetGraveInsurance();
        Singleton<AppMannager>.Instance.ListUnitDieData = new List<UnitDieData>();
        Singleton<StartGameController>.Instance.RecycleUnitDie();
        Singleton<StartGameController>.Instance.ListUnitDie.Clear();
        Singleton<PopupController>.Instance.EnemyFirst.HideEnemyFirst();
        View.SetControlImg(Singleton<ResourcesManager>.Instance.ControlBtn[2]);
        ShowControlBtn(true);
        Singleton<PopupController>.Instance.CloseCurrentPopup();

        if (AppMannager.Mode == PlayMode.Prepair) {
            AppMannager.Mode = PlayMode.Fight;
            changeSpeed.InitButtonSpeed(1);
            // NumberInvalid goes up by one each time a battle is started here.
            LocalStorage.NumberInvalid += 1;
            if (AppMannager.Mode == PlayMode.Fight) {
                Singleton<SoundManager>.Instance.PlayBGM("bgm2", true);
            }
            Singleton<PopupController>.Instance.FooterGame.InitFooterController();
            Singleton<StartGameController>.Instance.ShowAllGameObjectForBattle();
            Singleton<StartGameController>.Instance.RecruitObject.SetActive(false);
            if (Singleton<AppMannager>.Instance.CurrentSaleID == 3) {
                Singleton<StartGameController>.Instance.SaleObject.InitSaleObject();
            }

            // The pet's power is updated for the current stage only when IDPet is nonzero.
            if (LocalStorage.IDPet != 0) {
                Singleton<StartGameController>.Instance.PetObject.GetComponent<PetController>().UpdatePowerPetFollowStage();
            }

            // Search rewards are computed as the fight starts and stored per room in AppMannager.
            GetCoinAndStoneSearch();
        }
    }

    /// <summary>
    /// Works as a toggle driven by IsResume. The first call freezes time with timeScale 0, sets
    /// Mode to Pause and opens the pause popup with the close button hidden; the next call resumes.
    /// </summary>
    public void PauseGame() {
        if (!IsResume) {
            IsResume = true;
            Time.timeScale = 0.0f;
            AppMannager.Mode = PlayMode.Pause;
            changeSpeed.InitButtonSpeed(2);

            if (AppMannager.Mode == PlayMode.Pause) {
                Singleton<SoundManager>.Instance.PauseBGM();
            }
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.PausePopup,
                0, false, 0, 0, // Khong show text defend, attack
                0, 0, // Ko show so soul
                null, string.Empty, // Ko show coin
                0, 0, // Ko co icon de len
                string.Empty, null, // Ko show text
                null, null,
                false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true, "tap_1");

            View.ShowCloseImg(false);
            View.SetControlImg(Singleton<ResourcesManager>.Instance.ControlBtn[3]);
            ShowControlBtn(true);
        }
        else {
            ResumeGame();
        }
    }

    /// <summary>
    /// Sets Mode back to Fight and the time scale to currentTimeScale, then closes the pause popup.
    /// Clearing IsResume makes the next control press pause again.
    /// </summary>
    public void ResumeGame() {
        IsResume = false;
        Singleton<SoundManager>.Instance.PlaySE("tap_1");
        AppMannager.Mode = PlayMode.Fight;
        Time.timeScale = currentTimeScale;
        changeSpeed.InitButtonSpeed(1);

        if (AppMannager.Mode == PlayMode.Fight) {
            Singleton<SoundManager>.Instance.ResumeBGM();
        }
        View.SetControlImg(Singleton<ResourcesManager>.Instance.ControlBtn[2]);
        ShowControlBtn(true);
        Singleton<PopupController>.Instance.CloseCurrentPopup();
    }

    /// <summary>
    /// Fills StoreCoinSearch and StoreStoneSearch for all 12 rooms; rooms without a searching unit
    /// get 0. The stage used for the clear data is capped at 8, so higher stages reuse stage 8's
    /// values.
    /// </summary>
    public void GetCoinAndStoneSearch() {
        int CoinOneUnit = 0;
        int StoneOneUnit = 0;
        UnitData UnitDataGetById;
        ClearStageData ClearData = Singleton<LoadJsonGameData>.Instance
            .GetStageClear(LocalStorage.StageCurrent < 8 ? LocalStorage.StageCurrent : 8,
            LocalStorage.SceneCurrent);

        int UnitID = 0;
        int Level = 0;
        int SkillToCalculate = 0;
        for (int i = 0; i < 12; i++) {
            if (LocalStorage.ListRoomData[i].UnitSearch == 1) {
                UnitID = LocalStorage.ListRoomData[i].UnitID;
                Level = LocalStorage.ListRoomData[i].UnitLevel;
                UnitDataGetById = Singleton<LoadJsonGameData>.Instance.GetUnitById(UnitID);

                // Unit IDs 2 and 5 take a skill value by level band: under 10 uses SkillD, 10 to
                // 19 uses SkillC, 20 to 29 uses SkillB, and 30 and above uses SkillA. Every other
                // unit uses 100.
                if (UnitID == 2 || UnitID == 5) {
                    if (Level < 10) {
                        SkillToCalculate = UnitDataGetById.SkillD;
                    }
                    else if (Level < 20) {
                        SkillToCalculate = UnitDataGetById.SkillC;
                    }
                    else if (Level < 30) {
                        SkillToCalculate = UnitDataGetById.SkillB;
                    }
                    else {
                        SkillToCalculate = UnitDataGetById.SkillA;
                    }
                }
                else {
                    SkillToCalculate = 100;
                }

                // Integer math multiplies first and then divides by 10000, so fractions are
                // dropped. Skill 100, coin bonus 50 and CoinClear 300 give 100 * 50 * 300 / 10000
                // = 150.
                CoinOneUnit = SkillToCalculate * InputBonusMoneyAfterSearch.CoinBonusAfterSearch(UnitDataGetById.Type) * ClearData.CoinClear / 10000;
                // Stone uses the same formula with a random count from NumberStoneAfterSearch, so
                // the amount can differ at each battle start.
                StoneOneUnit = SkillToCalculate * InputBonusMoneyAfterSearch.StoneBonusAfterSearch(UnitDataGetById.Type) * NumberStoneAfterSearch(i, ClearData) / 10000;
                AppMannager.StoreCoinSearch[i] = CoinOneUnit;
                AppMannager.StoreStoneSearch[i] = StoneOneUnit;
            }
            else {
                AppMannager.StoreCoinSearch[i] = 0;
                AppMannager.StoreStoneSearch[i] = 0;
            }
        }
    }

    /// <summary>
    /// Returns a random whole number from Stair01 to Stair02 inclusive; the +1 is needed because
    /// the int overload of Random.Range excludes its maximum. Stair01 2 and Stair02 4 give 2, 3 or
    /// 4.
    /// </summary>
    public int NumberStoneAfterSearch(int index, ClearStageData ClearData) {
        return Random.Range(ClearData.Stair01, ClearData.Stair02 + 1);
    }

    /// <summary>
    /// True when at least one unit is out searching.
    /// </summary>
    bool CheckConditionToRentUnit() {
        int TotalActiveUnit = Singleton<StartGameController>.Instance.TotalNumberUnit();
        int UnitGoOut = Singleton<StartGameController>.Instance.TotalNumberUnitGoSearch();
        if (UnitGoOut > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when there are no dead units or every dead-unit object is inactive in the hierarchy;
    /// the first active one makes it false.
    /// </summary>
    bool CheckBuildGraveForAllUnit() {
        if (Singleton<StartGameController>.Instance.ListUnitDie.Count > 0) {
            foreach (UnitDieController unitDie in Singleton<StartGameController>.Instance.ListUnitDie) {
                if (unitDie.gameObject.activeInHierarchy) {
                    return false; // Chua building
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Switches to the ending without going back to Prepair. It repeats the room, dead-unit, trap
    /// and popup cleanup also done in GoOutFight, hides the header and footer, and plays bgm3.
    /// </summary>
    void GoToEnding() {
        isEnding = true;
        Singleton<AppMannager>.Instance.adsManager.AdsBanner.Hide();
        Singleton<PopupController>.Instance.BgWhiteFull.gameObject.SetActive(true);
        AppMannager.Mode = PlayMode.Ending;
        foreach (int item in AppMannager.ListRoomBorrow) {
            Singleton<StartGameController>.Instance.ListRoom[item].GetDetailRoom(true);
            Singleton<StartGameController>.Instance.ListRoom[item].SetViewRoom();
        }
        Singleton<AppMannager>.Instance.ResetListTrapOutRoom();
        Singleton<AppMannager>.Instance.ListUnitDieData = new List<UnitDieData>();
        Singleton<StartGameController>.Instance.RecycleUnitDie();
        Singleton<StartGameController>.Instance.ListUnitDie.Clear();
        View.SetControlImg(Singleton<ResourcesManager>.Instance.ControlBtn[0]);
        ShowControlBtn(true);

        Singleton<StartGameController>.Instance.ShowHeaderBG(false);
        if (Singleton<StartGameController>.Instance.createEnemy != null) {
            Singleton<StartGameController>.Instance.StopCoroutine(Singleton<StartGameController>.Instance.createEnemy);
        }
        Singleton<StartGameController>.Instance.RecycleAllTrapForPlay();
        Singleton<PopupController>.Instance.CloseCurrentPopup();
        Singleton<PopupController>.Instance.NotificationPopup.CloseNotificationPopup();

        foreach (RoomController room in Singleton<StartGameController>.Instance.ListRoom) {
            room.ChangeStatusOpenRoomHaveEnemy(false);
            room.IsOpenRoomWhenHaveEnemy = false;
            room.NumberEnemyUseRoom = 0;
            room.ShowUnitImgFollowBall();
            room.GetComponent<BoxCollider2D>().enabled = true;
        }

        Singleton<StartGameController>.Instance.View.SmallBGForEnd.SetActive(true);
        Singleton<SoundManager>.Instance.PlayBGM("bgm3", false);
        Singleton<StartGameController>.Instance.PetObject.sliderHP.gameObject.SetActive(false);
        Singleton<StartGameController>.Instance.PetObject.currentHp = Singleton<StartGameController>.Instance.PetObject.maxHp;
        Singleton<PopupController>.Instance.FooterGame.gameObject.SetActive(false);
        Singleton<PopupController>.Instance.HeaderGame.gameObject.SetActive(false);

        Singleton<StartGameController>.Instance.View.ShowSmallBG(true);
        // Cho 2s de bien hinh da xuat hien, chay maomao present list unit
        LeanTween.value(this.gameObject, 0f, 1f, 2f).setOnComplete(() => {
            // After the two-second delay, the ending unit list is initialised and moved to x 0
            // over 12 seconds.
            Singleton<StartGameController>.Instance.MaoObject.CheckToMove = true;
            Singleton<PopupController>.Instance.ListUnitEnding.GetComponent<ListUnitEndController>().InitListUnitEnd();
            LeanTween.moveX(Singleton<PopupController>.Instance.ListUnitEnding, 0f, 12f);
        });
    }

    /// <summary>
    /// Returns true only when SceneCurrent equals SceneMax and that value is 1, and StageCurrent
    /// equals StageMax and that value is 9. Stage 9 scene 1, as both current and maximum, passes;
    /// stage 9 scene 2 does not.
    /// </summary>
    public bool CheckToShowEnding() {
        int SceneCurrent = LocalStorage.SceneCurrent == LocalStorage.SceneMax ? LocalStorage.SceneMax : 0;
        if (SceneCurrent == 1) {
            int StageCurrent = LocalStorage.StageCurrent == LocalStorage.StageMax ? LocalStorage.StageMax : 0;
            if (StageCurrent == 9) {
                return true;
            }
        }
        return false;
    }
}

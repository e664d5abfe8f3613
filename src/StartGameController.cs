/*
 * Holds the per-game lists of room, grave, trap, enemy, unit and skill objects and drives the move
 * between the preparation screen and battle. InitStartGameController first empties every list,
 * numbers the floor grids and shows fire, rooms and graves. ShowHeaderAndFooter then fills in the
 * preparation screen after a delay. ShowAllGameObjectForBattle starts the enemy-spawning coroutine
 * and RecycleAllTrapForPlay tears the battle down again. The floor grid built by ChangeFloor is
 * shared by the room/floor lookup and "want" scan methods, so ChangeFloor must run before any of
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using M4u;
using UnityEngine;

[RequireComponent(typeof(StartGameView))]
public class StartGameController : Singleton<StartGameController> {
    public StartGameView View;
    public BodyController BodyGame;
    public GameObject RecruitObject;
    public GameObject ShareTwitter;
    public SaleController SaleObject;
    public BossController MaoObject;
    public PetController PetObject;
    public FireDragon fireDragon;

    public List<AreaTrapController> ListAreaTrapRope;
    public List<AreaEnemyController> ListAreaEnemy;
    public List<AreaEnemyController> ListAreaRoom;
    public List<AreaEnemyController> ListAreaTomb;

    public List<TrapRopeController> ListTrapRope;
    public List<TrapEnemyController> ListTrapEnemy;

    public List<RoomController> ListRoom;
    public List<TombController> ListGrave;
    public List<StairController> ListStair;
    
    public List<FireController> ListFire;
    
    public List<EnemyController> ListEnemy;
    public List<UnitController> ListUnit;
    public List<UnitTombController> ListUnitTomb;
    public List<RoomShowController> ListRoomShow;
    public List<LevelObjectController> ListLevel;
    public List<UnitDieController> ListUnitDie;
    public List<UnitSearchController> ListUnitSearch;
    public List<MissSkillController> ListMissSkill;
    public List<RootSkillController> ListRootSkill;

    public int CountEnemyDie = 0;
    public int CountTotalEnemy = 0;

    public bool CreateEnemy = false;
    public bool ProcessCreateEnemy = false;

    private EnemyStageData EnemyOfScene;

    private Vector2 START_POS_MAO = new Vector2(269, -311);

    public Coroutine createEnemy;

    public List<FloorZeroController> ListFloorZero;
    public List<FloorController> stair1, stair2, stair3, stair4;
    public List<List<FloorController>> ListFloor = new List<List<FloorController>>();

    public List<AreaStairController> stair_one;
    public List<AreaStairController> stair_two;
    public List<AreaStairController> stair_three;
    public List<AreaStairController> stair_four;
    public List<List<AreaStairController>> ListAreaStair = new List<List<AreaStairController>>();

    /// <summary>
    /// Relies on ListFloorZero holding at least nine entries and gives each one its own list
    /// position as its IndexSpace.
    /// </summary>
    public void ChangeFloorZero() {
        for (int i = 0; i < 9; i++)
            ListFloorZero[i].IndexSpace = i;
    }

    /// <summary>
    /// Each call appends the four stair lists, and the index loop below numbers only the first four
    /// rows. Each row must hold at least nine floors, whose IndexSpace becomes 0 to 8.
    /// </summary>
    public void ChangeFloor() {
        ListFloor.Add(stair1);
        ListFloor.Add(stair2);
        ListFloor.Add(stair3);
        ListFloor.Add(stair4);

        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 9; j++)
                ListFloor[i][j].IndexSpace = j;

        ListAreaStair.Add(stair_one);
        ListAreaStair.Add(stair_two);
        ListAreaStair.Add(stair_three);
        ListAreaStair.Add(stair_four);
    }

    /// <summary>
    /// Null entries are skipped. The field is then pointed at a new list rather than cleared, so
    /// any other holder of the old list keeps its contents. The Recycle methods below follow the
    /// same pattern.
    /// </summary>
    public void RecycleUnitSearch() {
        for (int i = 0, g = ListUnitSearch.Count; i < g; i++) {
            if (ListUnitSearch[i] != null)
                ListUnitSearch[i].Recycle();
        }
        ListUnitSearch = new List<UnitSearchController>();
    }

    public void RecycleUnitDie() {
        for (int i = 0, g = ListUnitDie.Count; i < g; i++) {
            if (ListUnitDie[i] != null)
                ListUnitDie[i].Recycle();
        }
        ListUnitDie = new List<UnitDieController>();
    }

    public void RecycleAllEnemy() {
        for (int i = 0, g = ListEnemy.Count; i < g; i++) {
            if (ListEnemy[i] != null)
                ListEnemy[i].Recycle();
        }
        ListEnemy = new List<EnemyController>();
    }

    public void RecycleAllUnit() {
        for (int i = 0, g = ListUnit.Count; i < g; i++) {
            if (ListUnit[i] != null)
                ListUnit[i].Recycle();
        }
        ListUnit = new List<UnitController>();
    }

    public void RecycleAllUnitTomb() {
        for (int i = 0, g = ListUnitTomb.Count; i < g; i++) {
            if (ListUnitTomb[i] != null)
                ListUnitTomb[i].Recycle();
        }
        ListUnitTomb = new List<UnitTombController>();
    }
    
    public void RecycleAllMissSkill() {
        for (int i = 0, g = ListMissSkill.Count; i < g; i++) {
            if (ListMissSkill[i] != null)
                ListMissSkill[i].Recycle();
        }
        ListMissSkill = new List<MissSkillController>();
    }
    
    public void RecycleAllRootSkill() {
        for (int i = 0, g = ListRootSkill.Count; i < g; i++) {
            if (ListRootSkill[i] != null)
                ListRootSkill[i].Recycle();
        }
        ListRootSkill = new List<RootSkillController>();
    }

    public void GoToRecruit() {
        Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.SelectUnitPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, true, "tap_1", 0f, 0f);
        if (TutorialController.IsTutorial) Singleton<PopupController>.Instance.tutorial.HideMessage();
    }
    
    public void GoToWatcher() {
        Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.WatcherPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, false, true, 0, 0, false, true, "window", 0f, 0f);
        if (TutorialController.IsTutorial) Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
    }
    /// <summary>
    /// Also clears the saved saw and shield trap state and the manager's out-of-room trap list, so
    /// the next setup starts from nothing.
    /// </summary>
    public void RefreshList() {
        LocalStorage.ResetTrapSawAndShield();
        AppMannager.Instance.ResetListTrapOutRoom();

        ListAreaTrapRope = new List<AreaTrapController>();
        ListAreaEnemy = new List<AreaEnemyController>();
        ListAreaRoom = new List<AreaEnemyController>();
        ListAreaTomb = new List<AreaEnemyController>();

        ListTrapRope = new List<TrapRopeController>();
        ListTrapEnemy = new List<TrapEnemyController>();

        ListRoom = new List<RoomController>();
        ListGrave = new List<TombController>();
        ListStair = new List<StairController>();
        ListFire = new List<FireController>();

        ListEnemy = new List<EnemyController>();
        ListUnit = new List<UnitController>();
        ListUnitTomb = new List<UnitTombController>();
        ListRoomShow = new List<RoomShowController>();
        ListLevel = new List<LevelObjectController>();
        ListUnitDie = new List<UnitDieController>();
        ListUnitSearch = new List<UnitSearchController>();
        ListMissSkill = new List<MissSkillController>();
        ListRootSkill = new List<RootSkillController>();
    }

    /// <summary>
    /// RefreshList runs before the Show calls so that whatever they produce starts from empty
    /// lists. ChangeFloor runs here as well, so every later floor lookup depends on this method.
    /// </summary>
    public void InitStartGameController() {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
        RefreshList();
        ChangeFloorZero();
        ChangeFloor();
        ShowAllFireObject();
        ShowAllRoomForStartGame();
        ShowAllGrave();
    }

    public void ShowStairObject() {
        BodyGame.ShowStairObject();
    }

    public void ShowAllFireObject() {
        BodyGame.ShowAllFireObject();
    }

    public void ShowHeaderAndFooter() {
        // The 0-to-1 tween lasting 4 seconds only serves as a delay. Everything inside the
        // callback runs once it completes.
        AppMannager.Mode = PlayMode.Prepair;
        LeanTween.value(gameObject, 0, 1, 4).setOnComplete(() => {
            // Mode can change during the 4-second wait, so the background music starts only if the
            // game is still preparing.
            if (AppMannager.Mode == PlayMode.Prepair)
                Singleton<SoundManager>.Instance.PlayBGM("bgm1", true);
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.HeaderPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, false, 0, 0, false, false, "window", 0f, 0f);
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.FooterPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, false, 0, 0, false, false, "window", 0f, 0f);

            ShowAgainAllRoomObject();

            // An IDPet of 0 means no pet. IDPet and StageCurrent are both 1-based indexes into the
            // pet tables. The level row holds percentages, for example a base hp of 200 with a row
            // value of 150 gives 200 * 150 / 100 = 300.
            if (LocalStorage.IDPet > 0)
            {
                PetController pet = Singleton<StartGameController>.Instance.PetObject;
                int id = LocalStorage.IDPet;
                float hp = InputPetData.hps[LocalStorage.IDPet - 1] * InputPetData.DataLevelPet[LocalStorage.StageCurrent - 1][0] / 100f;
                float damage = InputPetData.damges[LocalStorage.IDPet - 1] * InputPetData.DataLevelPet[LocalStorage.StageCurrent - 1][1] / 100f;
                int typeDefense = InputPetData.typeDefenses[LocalStorage.IDPet - 1];
                int range = InputPetData.rangeAttacks[LocalStorage.IDPet - 1];
                pet.InitPet(id, 0, null, null, hp, damage, typeDefense, range, true);
            }

            ShowMaoForStartGame();



            View.RecruitCb = GoToRecruit;
            View.WatcherCb = GoToWatcher;
            RecruitObject.gameObject.SetActive(true);

            // The share object is shown only when the stored flag is exactly 1; any other value
            // hides it.
            if (LocalStorage.ShareTwitter == 1) {
                Singleton<StartGameController>.Instance.ShareTwitter.SetActive(true);
            }
            else {
                Singleton<StartGameController>.Instance.ShareTwitter.SetActive(false);
            }

            if (LocalStorage.CurrentPartTutorial != -1)
                Singleton<PopupController>.Instance.tutorial.InitTutorial();

            // Saved dead units are loaded and shown before the coin request, and the request's
            // reply is handled by GetCoinPopup.
            LocalStorage.LoadUnitDieWhenStart();
            ReshowUnitDie();
            Singleton<APINetwork>.Instance.GetCoinRentUnit(GetCoinPopup);
        });
    }

    /// <summary>
    /// Does nothing unless dead units were saved. Otherwise it switches Mode to Result, copies the
    /// saved entries into the manager's list and opens the result popup with one dead-unit marker
    /// per entry.
    /// </summary>
    private void ReshowUnitDie() {
        if (LocalStorage.ListUnitDieData.Count > 0) {
            AppMannager.Mode = PlayMode.Result;
            Singleton<AppMannager>.Instance.ListUnitDieData.AddRange(LocalStorage.ListUnitDieData);
            Singleton<PopupController>.Instance.HeaderGame.ShowControlBtn(true);

            Singleton<PopupController>.Instance.HeaderGame.isReShowUnitDie = true;
            Singleton<PopupController>.Instance.GraveParent.gameObject.SetActive(false);
            Singleton<PopupController>.Instance.HeaderGame.ShowCloseBtn(true);
            Singleton<PopupController>.Instance.NotificationPopup.InitNotificationPopupNoButton("死んだ魔物をタップで墓に埋葬できます\n埋葬した魔物はルビー消費で復活が可能", 19, 360f, 1.3f);

            for (int i = 0; i < LocalStorage.ListUnitDieData.Count; i++) {
                // Markers sit in a three-column grid keyed by RoomID - 1. For example RoomID 5
                // gives index 4, which is column 1 and row 1, an offset of (137, -157) from
                // START_POS.
                int index = LocalStorage.ListUnitDieData[i].RoomID - 1;
                Vector2 pos = Singleton<PopupController>.Instance.ResultGamePopup.START_POS + new Vector2((index % 3) * 137, (index / 3) * -157);
                UnitDieController unitDie = Singleton<PopupController>.Instance.ResultGamePopup.CreateNewUnitDieController(Singleton<PopupController>.Instance.ResultGamePopup.UnitDieParent.GetComponent<RectTransform>());
                unitDie.InitUnitDie(LocalStorage.ListUnitDieData[i], pos, i);
                Singleton<StartGameController>.Instance.ListUnitDie.Add(unitDie);
            }

            Singleton<PopupController>.Instance.ResultGamePopup.gameObject.SetActive(true);
            Singleton<PopupController>.Instance.BgBlackFull.gameObject.SetActive(true);
            // The saved list is emptied and written back, so the same dead units are not shown
            // again on the next start.
            LocalStorage.ListUnitDieData.Clear();
            LocalStorage.SaveUnitDieToLocalStorage();
            // Closing the header hides the result popup, brings the graves back and leaves the
            // Result state through GoOutFight.
            Singleton<PopupController>.Instance.HeaderGame.View.CloseCb = () => {
                Singleton<SoundManager>.Instance.PlaySE("tap_2");
                Singleton<PopupController>.Instance.ResultGamePopup.gameObject.SetActive(false);
                Singleton<PopupController>.Instance.GraveParent.gameObject.SetActive(true);
                Singleton<PopupController>.Instance.HeaderGame.GoOutFight();
            };
        }
    }

    public void ShowAllGameObjectForBattle() {
        // The coroutine handle is kept in the public createEnemy field. Graves are darkened for
        // battle, and RecycleAllTrapForPlay sets them back to light.
        createEnemy = StartCoroutine(CreateAllEnemyOfScene());

        ShowHeaderBG(true);
        ShowAgainColorAllGrave(GraveType.Dark);

        ShowAgainAllRoomObject();
        RecycleAllUnitTomb();
        ShowUnitGraveWhenFight();
    }

    public void ShowHeaderBG(bool isShow) {
        View.ShowHeaderImg(isShow);
    }

    /// <summary>
    /// Area and trap objects are only hidden and stay in their lists. Enemies, units, unit tombs
    /// and skills are recycled and their lists replaced. The boss, rooms and light graves are then
    /// restored for preparation.
    /// </summary>
    public void RecycleAllTrapForPlay() {

        HideAllAreaTrapRope();
        HideAllAreaTrapEnemy();
        HideAllAreaTrapRoom();
        HideAllAreaTomb();

        HideAllTrapRope();
        HideAllTrapEnemy();

        RecycleAllEnemy();

        RecycleAllUnit();
        RecycleAllUnitTomb();
        RecycleAllMissSkill();
        RecycleAllRootSkill();

        ShowMaoForStartGame();
        ShowAgainAllRoomObject();
        ShowAgainColorAllGrave(GraveType.Light);
    }

    public void HideAllAreaTrapRope() {
        int count = ListAreaTrapRope.Count;
        for (int i = 0; i < count; i++) {
            ListAreaTrapRope[i].ShowAreaTrap(false);
        }
    }

    public void HideAllAreaTrapEnemy() {
        int count = ListAreaEnemy.Count;
        for (int i = 0; i < count; i++) {
            ListAreaEnemy[i].ShowAreaEnemy(false);
        }
    }

    public void HideAllAreaTrapRoom() {
        int count = ListAreaRoom.Count;
        for (int i = 0; i < count; i++) {
            ListAreaRoom[i].ShowAreaEnemy(false);
        }
    }

    public void HideAllAreaTomb() {
        int count = ListAreaTomb.Count;
        for (int i = 0; i < count; i++) {
            ListAreaTomb[i].ShowAreaEnemy(false);
        }
    }

    public void HideAllTrapRope() {
        int count = ListTrapRope.Count;
        for (int i = 0; i < count; i++) {
            ListTrapRope[i].ShowTrapRope(false);
        }
    }

    public void HideAllTrapEnemy() {
        int count = ListTrapEnemy.Count;
        for (int i = 0; i < count; i++) {
            ListTrapEnemy[i].ShowTrapEnemy(false);
        }

        // Snow traps are found by searching the children of the trap-enemy component. Without the
        // include-inactive flag this only returns active ones, which are then switched off.
        TrapSnow[] listSnow = BodyGame.ListTrapEnemyComponent.GetComponentsInChildren<TrapSnow>();
        foreach (var item in listSnow)
            item.gameObject.SetActive(false);
    }

    /// <summary>
    /// The stage is capped at 16, so for example stage 20 looks up stage 16 data. The first entry
    /// whose stage and scene both match wins. When nothing matches, EnemyOfScene keeps whatever it
    /// held before.
    /// </summary>
    public void GetEnemyData() {
        for (int i = 0; i < Singleton<LoadJsonGameData>.Instance.ListEnemyStage.Count; i++) {
            if ((LocalStorage.StageCurrent < 16 ? LocalStorage.StageCurrent : 16) == Singleton<LoadJsonGameData>.Instance.ListEnemyStage[i].Stage
                && LocalStorage.SceneCurrent == Singleton<LoadJsonGameData>.Instance.ListEnemyStage[i].Scene) {
                EnemyOfScene = Singleton<LoadJsonGameData>.Instance.ListEnemyStage[i];
                break;
            }
        }
    }

    /// <summary>
    /// Spawns enemies only in Fight mode. In the tutorial two fixed enemies appear 4 seconds apart.
    /// Otherwise one enemy is spawned per nonzero phase entry.
    /// </summary>
    IEnumerator CreateAllEnemyOfScene() {
        CountEnemyDie = 0;
        CountTotalEnemy = 0;

        GetEnemyData();

        if (AppMannager.Mode == PlayMode.Fight) {
            if (TutorialController.IsTutorial) {
                BodyGame.CreateOneEnemyObject(8, 0, true);

                yield return new WaitForSeconds(4f);

                BodyGame.CreateOneEnemyObject(3, 4);
            }
            else {
                EnemyOfScene.SetListPhase();
                // Finds the first and last nonzero phase and counts the nonzero ones. For example
                // phases {0,3,0,5} give phaseStart 1, phaseEnd 3 and CountTotalEnemy 2.
                int phaseStart = -1;
                int phaseEnd = -1;
                for (int i = 0; i < EnemyOfScene.ListPhases.Length; i++) {
                    if (EnemyOfScene.ListPhases[i] != 0) {
                        if (phaseStart == -1)
                            phaseStart = i;
                        phaseEnd = i;
                        CountTotalEnemy++;
                    }
                }
                // CreateEnemy starts true so the first enemy spawns at once. After each spawn it
                // is set false, so the next spawn waits until other code sets it true again.
                // ProcessCreateEnemy stays true until the loop ends.
                CreateEnemy = true;
                ProcessCreateEnemy = true;

                for (int i = phaseStart; i <= phaseEnd; i++) {
                    if (EnemyOfScene.ListPhases[i] != 0) {
                        yield return new WaitUntil(() => CreateEnemy == true);
                        CreateEnemy = false;
                        if (i == phaseStart) {
                            // Phase values are 1-based enemy types, so one is subtracted. The
                            // phase index is passed along, and only the first spawn gets the true
                            // flag. Zero entries inside the range still cost a one-second wait.
                            BodyGame.CreateOneEnemyObject(EnemyOfScene.ListPhases[i] - 1, i, true);
                            yield return new WaitForSeconds(0);
                        }
                        else {
                            BodyGame.CreateOneEnemyObject(EnemyOfScene.ListPhases[i] - 1, i);
                            yield return new WaitForSeconds(1);
                        }
                    }
                    else
                        yield return new WaitForSeconds(1);
                }

                yield return new WaitForSeconds(0);

                ProcessCreateEnemy = false;
            }
        }
    }

    public void RecycleAllGrave() {
        for (int i = 0, g = ListGrave.Count; i < g; i++) {
            if (ListGrave[i] != null) {
                ListGrave[i].Recycle();
            }
        }
        ListGrave = new List<TombController>();
    }

    public void ShowAllGrave() {
        BodyGame.ShowGraveObject();
    }

    public void ShowMaoForStartGame() {
        MaoObject.InitBossObject(START_POS_MAO);
    }

    public void ShowAllRoomForStartGame() {
        BodyGame.ShowAllRoomObject();
    }

    public void ShowAgainOneRoomObject(int indexRoom, bool loadfromLocal = false) {
        ListRoom[indexRoom].ShowAgainRoomView(loadfromLocal);
    }

    public void ShowAgainAllRoomObject() {
        // Assumes ListRoom holds at least twelve rooms.
        for (int i = 0; i < 12; i++) {
            ListRoom[i].ShowAgainRoomView();
        }
    }

    /// <summary>
    /// Reads the stored grave at the same index as the grave object, so both lists must be in the
    /// same order.
    /// </summary>
    public void ShowAgainOneGrave(int indexGrave) {
        GraveData item = LocalStorage.ListGraveData[indexGrave];
        ListGrave[indexGrave].ShowAgainGraveData(item);
    }

    public void ShowOneUnitForStartGame(int indexRoom) {
        BodyGame.ShowOneUnitObject(indexRoom);
    }

    /// <summary>
    /// True only for a unit in that room that is damaged but still alive (hp proportion strictly
    /// between 0 and 1) and whose background is active in the hierarchy.
    /// </summary>
    public bool IsHaveUnitAttackInRoomID(int roomID) {
        if (ListUnit.Count == 0) return false;

        for (int i = 0; i < ListUnit.Count; i++) {
            if (ListUnit[i] != null) {
                if (ListUnit[i].RoomID == roomID && ListUnit[i].GetProportionHp() < 1 && ListUnit[i].GetProportionHp() > 0 && ListUnit[i].UnitBG.activeInHierarchy == true)
                    return true;
            }
        }
        return false;
    }

    public void ShowAgainColorAllGrave(GraveType graveType) {
        for (int i = 0; i < ListGrave.Count; i++) {
            ListGrave[i].SetColorGraveView(graveType);
        }
    }

    public void ShowAreaGrave() {
        BodyGame.ShowAllAreaTomb();
    }

    public void ShowUnitGraveWhenFight() {
        BodyGame.ShowUnitFrontGraveWhenFight();
    }

    public void ShowUnitGraveWhenRevival(int index) {
        BodyGame.ShowOneFrontGraveWhenRevival(index);
    }

    /// <summary>
    /// Matches on IndexRoom, not RoomID, and returns at the first non-null unit found.
    /// </summary>
    public bool CheckCreatedUnitInRoom(int indexRoom) {
        foreach (var item in ListUnit)
            if (item != null && item.IndexRoom == indexRoom)
                return true;
        return false;
    }

    public UnitController GetUnitControllerInRoom(int indexRoom) {
        foreach (var item in ListUnit)
            if (item != null && item.IndexRoom == indexRoom)
                return item;
        return null;
    }

    public void ShowOneMissSkill(int indexRoom, int unitID, float valueHP) {
        BodyGame.ShowOneMissSkillObject(indexRoom, unitID, valueHP);
    }

    /// <summary>
    /// RemoveAt inside the forward loop shifts the next item into slot i, so i steps back to
    /// look at that slot again.
    /// </summary>
    public void DeleteMissSkillAtRoom(int indexRoom) {
        for (int i = 0; i < ListMissSkill.Count; i++) {
            if (ListMissSkill[i] != null)
                if (ListMissSkill[i].IndexRoom == indexRoom) {
                    ListMissSkill[i].Recycle();
                    ListMissSkill.RemoveAt(i);
                    i--;
                }
        }
    }

    public void ShowOneRootSkill(int indexRoom, int unitID, float valueDamage, UnitController unit) {
        BodyGame.ShowOneRootSkillObject(indexRoom, unitID, valueDamage, unit);
    }

    public RootSkillController GetRootSkillAtRoom(int indexRoom) {
        foreach (var item in ListRootSkill)
            if (item != null)
                if (item.IndexRoom == indexRoom)
                    return item;
        return null;
    }

    /// <summary>
    /// Counts saved rooms holding a unit, meaning UnitID is not 0. TotalNumberUnitGoSearch instead
    /// counts rooms whose UnitSearch is exactly 1.
    /// </summary>
    public int TotalNumberUnit() {
        int count = 0;
        foreach (RoomData room in LocalStorage.ListRoomData)
            if (room.UnitID != 0)
                count += 1;
        return count;
    }

    public int TotalNumberUnitGoSearch() {
        int count = 0;
        foreach (RoomData room in LocalStorage.ListRoomData)
            if (room.UnitSearch == 1)
                count += 1;
        return count;
    }

    /// <summary>
    /// Scans spaces 2, 4 and 6 on all four floor rows. It returns true at the first unit of type 1
    /// whose saw image is not active and enabled. IsHaveUnitWantShied does the same check with the
    /// shield image.
    /// </summary>
    public bool IsHaveUnitWantSaw() {
        for (int y = 0; y < 4; y++) {
            for (int x = 2; x < 8; x += 2) {
                if (ListFloor[y][x].isHaveUnit)
                    if (ListFloor[y][x].unitController != null)
                        if (!ListFloor[y][x].unitController.imgSaword.isActiveAndEnabled)
                            if (Singleton<LoadJsonGameData>.Instance.GetUnitById(ListFloor[y][x].unitController.UnitID).Type == 1)
                                return true;
            }
        }
        return false;
    }

    public bool IsHaveUnitWantShied() {
        for (int y = 0; y < 4; y++) {
            for (int x = 2; x < 8; x += 2) {
                if (ListFloor[y][x].isHaveUnit)
                    if (ListFloor[y][x].unitController != null)
                        if (!ListFloor[y][x].unitController.imgShield.isActiveAndEnabled)
                            if (Singleton<LoadJsonGameData>.Instance.GetUnitById(ListFloor[y][x].unitController.UnitID).Type == 1)
                                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any unit on the room spaces is damaged but still alive.
    /// </summary>
    public bool IsHaveUnitWantDrink() {
        for (int y = 0; y < 4; y++) {
            for (int x = 2; x < 8; x += 2) {
                if (ListFloor[y][x].isHaveUnit)
                    if (ListFloor[y][x].unitController != null)
                        if (ListFloor[y][x].unitController.GetProportionHp() < 1 && ListFloor[y][x].unitController.GetProportionHp() > 0)
                            return true;
            }
        }
        return false;
    }

    /// <summary>
    /// IndexFloor 0 and spaces other than 2, 4 and 6 give null. Floor f holds rooms (f-1)*3 to
    /// (f-1)*3+2, and the order is reversed on odd floors. For example floor 1 space 2 gives room
    /// 2, while floor 2 space 2 gives room 3. This matches GetFloorByRoom, where IndexFloor f is
    /// row f-1.
    /// </summary>
    public RoomController GetRoomFollowCordinate(int IndexFloor, int IndexSpace) {
        if (IndexFloor == 0) return null;
        if (IndexSpace == 2) {
            if (IndexFloor % 2 == 0)
                return ListRoom[(IndexFloor - 1) * 3];
            else
                return ListRoom[IndexFloor * 3 - 1];
        }

        if (IndexSpace == 4)
            return ListRoom[(IndexFloor - 1) * 3 + 1];

        if (IndexSpace == 6) {
            if (IndexFloor % 2 == 0)
                return ListRoom[IndexFloor * 3 - 1];
            else return ListRoom[(IndexFloor - 1) * 3];
        }
        return null;
    }

    /// <summary>
    /// Room index divided by 3 is the row. Rows 0 and 2 run from space 6 to space 2, and rows 1 and
    /// 3 run from space 2 to space 6. Any index outside 0 to 11 gives null.
    /// </summary>
    public FloorController GetFloorByRoom(int RoomIndex) {
        switch (RoomIndex) {
            case 0:
                return ListFloor[0][6];
            case 1:
                return ListFloor[0][4];
            case 2:
                return ListFloor[0][2];
            case 3:
                return ListFloor[1][2];
            case 4:
                return ListFloor[1][4];
            case 5:
                return ListFloor[1][6];
            case 6:
                return ListFloor[2][6];
            case 7:
                return ListFloor[2][4];
            case 8:
                return ListFloor[2][2];
            case 9:
                return ListFloor[3][2];
            case 10:
                return ListFloor[3][4];
            case 11:
                return ListFloor[3][6];
            default:
                return null;
        }
    }

    public void GetCoinPopup(string data) {
        StartCoroutine(ShowPopupGetCoin(data));
    }

    /// <summary>
    /// Every entry in the "data" array counts as a rented unit. An entry with battle_status 1 earns
    /// 5 stones and any other entry earns 3, so statuses 1 and 0 give 8. int.Parse throws if the
    /// status is not numeric.
    /// </summary>
    public IEnumerator ShowPopupGetCoin(string data) {
        var DataUnit = SimpleJSON.JSON.Parse(data)["data"];
        LocalStorage.NumberRentUnit += DataUnit.Count;
        int numberStone = 0;
        for (int i = 0; i < DataUnit.Count; i++) {
            numberStone += int.Parse(DataUnit[i]["battle_status"]) == 1 ? 5 : 3;
        }
        yield return new WaitForSeconds(0.5f);
        // An empty array gives 0 stones and no popup. Otherwise the popup names only the first
        // entry's user and unit beside the total.
        if (numberStone > 0)
            Singleton<PopupController>.Instance.getCoinPopup.InitPopup(DataUnit[0]["username"], DataUnit[0]["unit_name"], numberStone, () => { });
    }
}

/*
 * Holds one room's state and drives its door and unit window. Init loads the room from
 * LocalStorage and derives temperature, humidity and sound from the resident unit. It then paints
 * the door and window, sets the window's opacity and registers GoToRoom as the tap callback. In
 * Prepair a tap opens the room popup. In Fight a tap spends red stones (1, 2 or 3 depending on the
 * unit type) to create or reveal the room's unit and open the door. While "Mao"-tagged colliders
 * touch the closed door, a tap waits up to 0.5 s and is replayed if they leave.
 */
using UnityEngine;

[RequireComponent(typeof(RoomView))]
public class RoomController : MonoBehaviour
{
    public RoomView View;
    /// <summary>
    /// Replaced from LocalStorage by GetDetailRoom(true) and edited directly by
    /// SetDataNotFormLocal.
    /// </summary>
    public RoomData currentRoom = new RoomData();

    public RoomTemperatureType TemperatureType;
    public RoomHumidityType HumidityType;
    public RoomSoundType SoundType;

    public int IndexRoom;
    public int TempUnitID;
    public int TempRoomID;
    /// <summary>
    /// Number of "Mao"-tagged colliders currently inside the room's trigger while the door icon is
    /// shown.
    /// </summary>
    public int NumberEnemyUseRoom;
    public UnitData tempUnitData;
    public UpdateUnitEquipment updateUnitEquipment;
    public bool IsOpenRoomWhenHaveEnemy;
    public int indexTip = 0;

    public void InitRoomObject(int indexRoom, Vector2 pos)
    {
        IndexRoom = indexRoom;
        IsOpenRoomWhenHaveEnemy = false;
        NumberEnemyUseRoom = 0;
        View.SetPositionRoom(pos);
        // Must come before SetViewRoom and ShowUnitImgFollowBall, which read TempUnitID and
        // tempUnitData set here.
        GetDetailRoom(true);
        SetViewRoom();
        ShowUnitImgFollowBall();
        RandomTip();
        View.RoomCb = GoToRoom;
    }

    public void ShowUnitImgFollowBall()
    {
        int numberStoneRed = Singleton<PopupController>.Instance.FooterGame.NumberStoneRed;
        // Outside Fight, units with UnitSearch == 1 show at 0.3 alpha and all others are opaque.
        if (AppMannager.Mode != PlayMode.Fight)
        {
            Color c = View.UnitWindow.color;
            if (currentRoom.UnitSearch == 1)
            {
                c.a = 0.3f;
            }
            else
            {
                c.a = 1f;
            }
            View.UnitWindow.color = c;
        }
        else
        {
            if (currentRoom.UnitSearch != 1)
            {
                // Both halves require the same stone check and differ only in whether the unit
                // exists, so the result depends on stones >= cost. Example: a Type 3 unit costs 3,
                // so holding 2 stones gives 0.5 alpha.
                if ((!Singleton<StartGameController>.Instance.CheckCreatedUnitInRoom(IndexRoom) && numberStoneRed >= getType()) || Singleton<StartGameController>.Instance.CheckCreatedUnitInRoom(IndexRoom) && numberStoneRed >= getType())
                {
                    Color c = View.UnitWindow.color;
                    c.a = 1f;
                    View.UnitWindow.color = c;
                }
                else
                {
                    Color c = View.UnitWindow.color;
                    c.a = 0.5f;
                    View.UnitWindow.color = c;
                }
            }
        }
    }

    /// <summary>
    /// Stone cost: Type 0 costs 1, Type 3 costs 3 and any other type costs 2; this reads
    /// tempUnitData, which is set only when the room has a unit.
    /// </summary>
    int getType(){
        if(tempUnitData.Type == 0){
            return 1;
        }else if(tempUnitData.Type == 3){
            return 3;
        }else{
            return 2;
        }
    }

    public void GetDetailRoom(bool getFromLocalStorage = false)
    {
        if (getFromLocalStorage)
        {
            // Reloads every room from storage, then takes this room's entry by IndexRoom.
            LocalStorage.GetRoomDataFromLocalStorage();
            currentRoom = LocalStorage.ListRoomData[IndexRoom].Clone();
        }
        TempUnitID = currentRoom.UnitID;
        TempRoomID = currentRoom.RoomID;
        
        // Reset on every call, so an earlier unit's properties do not carry over to the next one.
        TemperatureType = RoomTemperatureType.Nomal;
        HumidityType = RoomHumidityType.Nomal;
        SoundType = RoomSoundType.Nomal;
        if (TempUnitID != 0)
        {
            tempUnitData = Singleton<LoadJsonGameData>.Instance.GetUnitById(TempUnitID);
            // Properties 2 means Cold and 1 means Wet, only one of the two; Type 3 adds Noisy on
            // its own.
            if (tempUnitData.Properties == 2)
            {
                TemperatureType = RoomTemperatureType.Cold;
            }
            else if (tempUnitData.Properties == 1)
            {
                HumidityType = RoomHumidityType.Wet;
            }
            if (tempUnitData.Type == 3){
                SoundType = RoomSoundType.Noisy;
            }
        }
    }

    public void SetUpdateEquipment(UpdateUnitEquipment update)
    {
        updateUnitEquipment = update;
    }

    public void ShowAgainRoomView(bool loadFromLocalStorage = false)
    {
        GetDetailRoom(loadFromLocalStorage);
        SetViewRoom();
        View.RoomCb = GoToRoom;
    }

    public void SetViewRoom()
    {
        if (currentRoom.Type == WindowType.Close)
        {
            // Closed doors use DoorList[0] for RoomID up to 9 and DoorList[1] above that; rooms
            // that are not closed open straight away.
            if (currentRoom.RoomID <= 9)
            {
                View.SetDoorIcon(Singleton<ResourcesManager>.Instance.DoorList[0]);
            }
            else
            {
                View.SetDoorIcon(Singleton<ResourcesManager>.Instance.DoorList[1]);
            }
            if (TempUnitID > 0)
            {
                if (currentRoom.UnitSearch != 1)
                {
                    View.SetUnitWindow(Singleton<ResourcesManager>.Instance.UnitList[TempUnitID - 1].UnitWindow);
                    Color c = View.UnitWindow.color;
                    c.a = 1.0f;
                    View.UnitWindow.color = c;
                }
                else
                {
                    // A searched unit is hidden in Fight and faded to 0.3 in other modes.
                    if (AppMannager.Mode != PlayMode.Fight)
                    {
                        View.SetUnitWindow(Singleton<ResourcesManager>.Instance.UnitList[TempUnitID - 1].UnitWindow);
                        Color c = View.UnitWindow.color;
                        c.a = 0.3f;
                        View.UnitWindow.color = c;
                    }
                    else
                    {
                        View.SetUnitWindow(null);
                    }
                }
            }
            else
            {
                View.SetUnitWindow(null);
            }
        }
        else
        {
            OpenRoomWhenFight();
        }
    }

    public void GoToRoom()
    {
        if (TutorialController.IsTutorial)
        {
            // During the tutorial, only room 0 hides the current message, but every room advances
            // the tutorial part.
            if (IndexRoom == 0)
                Singleton<PopupController>.Instance.tutorial.HideMessage();
            Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
        }
        if (AppMannager.Mode == PlayMode.Prepair)
        {
            if (TempUnitID != 0)
            {
                Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.RoomPopup, IndexRoom);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE("tap_1");
            }
        }
        else if (AppMannager.Mode == PlayMode.Fight)
        {
            // First tap on a room whose unit is not yet created: it needs a unit that is not
            // searched, not training and not blocked by a "Mao" collider, plus enough stones.
            if (TempUnitID > 0 && currentRoom.UnitSearch != 1 && currentRoom.UnitTrain == 0 && !IsOpenRoomWhenHaveEnemy && !Singleton<StartGameController>.Instance.CheckCreatedUnitInRoom(IndexRoom))
            {
                if (Singleton<PopupController>.Instance.FooterGame.NumberStoneRed >= getType())
                {
                    Singleton<StartGameController>.Instance.ShowOneUnitForStartGame(IndexRoom);
                    OpenRoomWhenFight();
                    Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(getType());
                    Singleton<PopupController>.Instance.FooterGame.ResetSelectItem();
                }
            }
            else if (TempUnitID > 0 && currentRoom.UnitSearch != 1 && currentRoom.UnitTrain == 0 && !IsOpenRoomWhenHaveEnemy && Singleton<StartGameController>.Instance.CheckCreatedUnitInRoom(IndexRoom))
            {
                if (Singleton<PopupController>.Instance.FooterGame.NumberStoneRed >= getType())
                {
                    // An already created unit is brought back: shown again, put back in its floor
                    // cell (CurrentStair is 1-based), and any enemy reference in that cell is
                    // cleared.
                    UnitController UnitInRoom = Singleton<StartGameController>.Instance.GetUnitControllerInRoom(IndexRoom);
                    UnitInRoom.ShowObjectOfUnit(true);
                    Singleton<StartGameController>.Instance.ListFloor[UnitInRoom.CurrentStair - 1][UnitInRoom.IndexSpace].isHaveUnit = true;
                    Singleton<StartGameController>.Instance.ListFloor[UnitInRoom.CurrentStair - 1][UnitInRoom.IndexSpace].unitController = UnitInRoom;
                    Singleton<StartGameController>.Instance.ListFloor[UnitInRoom.CurrentStair - 1][UnitInRoom.IndexSpace].enemyController = null;
                    UnitInRoom.ShowSliderHp();
                    // Unit 6 removes the room's miss skill and unit 13 runs its own skill when
                    // brought back.
                    if (TempUnitID == 6)
                    {
                        Singleton<StartGameController>.Instance.DeleteMissSkillAtRoom(IndexRoom);
                    }
                    else if (TempUnitID == 13)
                    {
                        UnitInRoom.SkillUnit13();
                    }
                    UnitInRoom.newTurn = true;
                    OpenRoomWhenFight();
                    Singleton<PopupController>.Instance.FooterGame.ReShowUseBall(getType());
                    Singleton<PopupController>.Instance.FooterGame.ResetSelectItem();
                }
            }
            else if (TempUnitID > 0 && currentRoom.UnitSearch != 1 && currentRoom.UnitTrain == 0 && IsOpenRoomWhenHaveEnemy)
            {
                // Runs a check every frame for 0.5 s; once the room is free it replays the tap and
                // cancels the tweens on this object. If the room is still occupied after 0.5 s,
                // the tap is dropped.
                LeanTween.value(gameObject, 0, 1, 0.5f).setOnUpdate((value) =>
                {
                    if (IsOpenRoomWhenHaveEnemy == false)
                    {
                        GoToRoom();
                        LeanTween.cancel(gameObject);
                    }
                });
            }
        }
    }

    public void OpenRoomWhenFight()
    {
        Singleton<SoundManager>.Instance.PlaySE("door_open");
        // Disabling the collider stops taps on this room until CloseRoomWhenFight turns it back
        // on.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        View.ShowDoorAndWindow(false);
    }

    public void CloseRoomWhenFight()
    {
        NumberEnemyUseRoom = 0;
        IsOpenRoomWhenHaveEnemy = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        View.ShowDoorAndWindow(true);
    }

    public void CloseNotificationPopup()
    {
        Singleton<PopupController>.Instance.CloseCurrentPopup();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Colliders are counted only while the door icon is shown.
        if (other.tag == "Mao" && View.DoorIcon.isActiveAndEnabled)
        {
            ChangeStatusOpenRoomHaveEnemy(true);
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Mao" && View.DoorIcon.isActiveAndEnabled)
        {
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Mao" && View.DoorIcon.isActiveAndEnabled)
        {
            ChangeStatusOpenRoomHaveEnemy(false);
        }
    }


    public void ChangeStatusOpenRoomHaveEnemy(bool value)
    {
        // Each enter adds one and each exit takes one away: if two enter and one leaves, the count
        // is 1 and the flag stays true. The clamp stops extra exits from going below zero.
        if (value)
        {
            IsOpenRoomWhenHaveEnemy = true;
            NumberEnemyUseRoom++;
        }
        else
        {
            NumberEnemyUseRoom--;
            if (NumberEnemyUseRoom <= 0)
            {
                NumberEnemyUseRoom = 0;
                IsOpenRoomWhenHaveEnemy = false;
            }
        }
    }
    /// <summary>
    /// Writes straight into currentRoom without touching storage. unitIDServer 0 keeps the stored
    /// server ID, and tempUnitData is refreshed only by the next GetDetailRoom.
    /// </summary>
    public void SetDataNotFormLocal(int unitID, int unitLevel, int unitLevelSkill, int unitSearch, string unitName, int unitIDServer = 0)
    {
        TempUnitID = unitID;
        currentRoom.UnitID = unitID;
        currentRoom.UnitLevel = unitLevel;
        currentRoom.UnitLevelSkill = unitLevelSkill;
        currentRoom.UnitNewName = unitName;
        currentRoom.UnitSearch = unitSearch;
        if(unitIDServer != 0){
            currentRoom.UnitIDOnServer = unitIDServer;
        }
    }

    public void RandomTip(){
        // The float range includes both ends, so 3.7 gives tip 3 and exactly 5.0 gives tip 4;
        // indexTip always ends between 1 and 4.
        float rand = Random.Range(1f, 5f);
        if(rand >= 4f){
            indexTip = 4;
        }else if(rand >= 3f){
            indexTip = 3;
        }else if(rand >= 2f){
            indexTip = 2;
        }else if(rand >= 1f){
            indexTip = 1;
        }
    }
}

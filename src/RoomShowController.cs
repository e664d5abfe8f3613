/*
 * Drives one room slot on the home screen: it shows the room's door and unit portrait and, when
 * tapped, places, swaps or lends a unit into that room. InitRoomShow or ShowAgainRoomShow must run
 * first. Both load a clone of the room's stored data into the current* fields, keep the incoming
 * unit's data in the plain-named fields (UnitID, UnitLevel and so on), and hook the view's tap to
 * GoToRoom. GoToRoom either swaps units with room RoomFirstID or hands the selection to
 * HandleSelectUnit. Each path writes LocalStorage, reloads it, and refreshes the room object,
 * header and popups through shared singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

using HedgehogTeam.EasyTouch;

[RequireComponent(typeof(RoomShowView))]
public class RoomShowController : MonoBehaviour
{
    #region Commons
    public RoomShowView View;

    /// <summary>
    /// Working copy from Clone(): SetViewRoom reads its UnitSearch, and HandleSelectUnit changes it
    /// for a friend's unit.
    /// </summary>
    public RoomData currentRoom;

    public int currentUnitID;

    /// <summary>
    /// Server-side id of the unit now in this room; SaveUnitIdCurrent keeps it in step with the
    /// stored entry.
    /// </summary>
    public int currentUnitIdServer;

    private int currentUnitLevel;

    private int currentUnitExp;

    private string currentNameUnit;

    private int currentSeachUnit;

    private int currentLevelSkill;

    private WindowType CurrentType;

    /// <summary>
    /// 1-based ID of the room whose unit is offered for a swap. A value of 0 turns off the swap
    /// branch of GoToRoom and the UnitIdServer lookup.
    /// </summary>
    private int RoomFirstID;

    /// <summary>
    /// This field and the matching ones below describe the incoming unit, which is written into
    /// this room on a swap or selection; the current* fields hold the unit already here.
    /// </summary>
    private int UnitID;

    public int UnitIdServer;

    private int UnitLevel;

    private int UnitExp;

    private string NameUnit;

    private int UnitSearch;

    private int UnitLevelSkill;

    private int CurrentRoomID;

    /// <summary>
    /// When set, HandleSelectUnit calls this instead of running the friend-card or bonus popup
    /// handling.
    /// </summary>
    private CallBack RevivalCB;
    #endregion

    #region InitObjects
    /// <summary>
    /// index is 0-based into LocalStorage.ListRoomData, while the RoomID read from that entry is
    /// used as 1-based below (CurrentRoomID - 1).
    /// </summary>
    public void InitRoomShow(int index, Vector2 pos, int roomFirstID = 0, int unitID = 0, int unitLevel = 0, int unitExp = 0, CallBack revivalCB = null, 
        string nameUnit = "", int unitSearch = 0, int unitLevelSkill = 0)
    {
        ShowRoomObject(true);

        this.currentRoom = LocalStorage.ListRoomData[index].Clone();

        this.CurrentRoomID = this.currentRoom.RoomID;

        this.currentUnitID = this.currentRoom.UnitID;

        this.currentUnitIdServer = this.currentRoom.UnitIDOnServer;

        this.currentUnitLevel = this.currentRoom.UnitLevel;

        this.currentUnitExp = this.currentRoom.UnitExp;

        this.currentNameUnit = this.currentRoom.UnitNewName;

        this.currentSeachUnit = this.currentRoom.UnitSearch;

        this.currentLevelSkill = this.currentRoom.UnitLevelSkill;

        this.CurrentType = this.currentRoom.Type;

        this.RoomFirstID = roomFirstID;

        this.UnitID = unitID;

        // RoomFirstID is 1-based, so room 5 reads entry 4; with 0 there is no lookup and the id
        // stays 0.
        this.UnitIdServer = this.RoomFirstID > 0 ? LocalStorage.ListRoomData[this.RoomFirstID - 1].UnitIDOnServer : 0;

        this.UnitLevel = unitLevel;

        this.UnitExp = unitExp;

        this.NameUnit = nameUnit;

        this.UnitSearch = unitSearch;

        this.UnitLevelSkill = unitLevelSkill;

        this.RevivalCB = revivalCB;

        this.SetPosRoom(pos);

        this.SetViewRoom();

        // Re-assigned on every call, so a tap always runs GoToRoom with the data just loaded.
        this.View.RoomCb = this.GoToRoom;
    }

    /// <summary>
    /// Loads the same state as InitRoomShow but leaves the room's position as it is.
    /// </summary>
    public void ShowAgainRoomShow(int index, int roomFirstID = 0, int unitID = 0, int unitLevel = 0, int unitExp = 0, CallBack revivalCB = null, string nameUnit = "", int unitSeach = 0, int unitLevelSkill = 0)
    {
        ShowRoomObject(true);

        this.currentRoom = LocalStorage.ListRoomData[index].Clone();

        this.CurrentRoomID = this.currentRoom.RoomID;

        this.currentUnitID = this.currentRoom.UnitID;

        this.currentUnitIdServer = this.currentRoom.UnitIDOnServer;

        this.currentUnitLevel = this.currentRoom.UnitLevel;

        this.currentNameUnit = this.currentRoom.UnitNewName;

        this.currentUnitExp = this.currentRoom.UnitExp;

        this.currentSeachUnit = this.currentRoom.UnitSearch;

        this.currentLevelSkill = this.currentRoom.UnitLevelSkill;

        this.CurrentType = this.currentRoom.Type;

        this.RoomFirstID = roomFirstID;

        this.UnitID = unitID;

        this.UnitIdServer = this.RoomFirstID > 0 ? LocalStorage.ListRoomData[this.RoomFirstID - 1].UnitIDOnServer : 0;

        this.UnitLevel = unitLevel;

        this.UnitExp = unitExp;

        this.NameUnit = nameUnit;

        this.UnitSearch = unitSeach;

        this.UnitLevelSkill = unitLevelSkill;

        this.RevivalCB = revivalCB;

        this.SetViewRoom();

        this.View.RoomCb = this.GoToRoom;
    }

    public void SetPosRoom(Vector2 pos)
    {
        this.View.SetPositionRoom(pos);
    }
    #endregion

    #region SetViewAfferInit
    public void SetViewRoom()
    {
        // Only rooms whose Type is WindowType.True show a door and unit; any other type clears
        // both icons.
        if (this.CurrentType == WindowType.True)
        {
            // Room IDs 1 to 9 use the first door sprite and 10 and up use the second: room 9 gets
            // DoorList[0], room 10 gets DoorList[1].
            if (this.CurrentRoomID <= 9)
            {
                this.View.SetDoorIcon(Singleton<ResourcesManager>.Instance.DoorList[0]);
            }
            else
            {
                this.View.SetDoorIcon(Singleton<ResourcesManager>.Instance.DoorList[1]);
            }

            if (this.currentUnitID > 0)
            {
                // Unit IDs are 1-based, so unit 3 uses UnitList[2]; 0 means an empty room and
                // takes the else branch.
                this.View.SetUnitWindow(Singleton<ResourcesManager>.Instance.UnitList[this.currentUnitID - 1].UnitWindow);

                // A stored UnitSearch of 1 dims the portrait to half alpha, and any other value
                // restores full alpha. Alpha is set in both cases because the same Image is reused
                // between rooms.
                if (this.currentRoom.UnitSearch == 1)
                {
                    Color color = this.View.UnitWindow.color;
                    color.a = 0.5f;
                    this.View.UnitWindow.color = color;
                }
                else
                {
                    Color color = this.View.UnitWindow.color;
                    color.a = 1f;
                    this.View.UnitWindow.color = color;
                }
            }
            else
            {
                this.SetNoneUnitWindown();
            }
        }
        else
        {
            this.View.SetDoorIcon(null);

            this.SetNoneUnitWindown();
        }
    }

    public void SetNoneUnitWindown()
    {
        this.View.SetUnitWindow(null);
    }
    #endregion

    #region Event
    public void GoToRoom()
    {
        if (TutorialController.IsTutorial)
        {
            Singleton<PopupController>.Instance.tutorial.HideHand();

            Singleton<PopupController>.Instance.tutorial.HideMessage();
        }

        Singleton<SoundManager>.Instance.PlaySE("door_open");

        // Swap branch, which needs replace mode and a source room. IsReplace is cleared first, so
        // this path runs once per replace request. The unit here (current* fields) goes to room
        // RoomFirstID, then the incoming unit comes into this room. Each write is followed by a
        // reload, so the next step reads fresh LocalStorage data.
        if (Singleton<AppMannager>.Instance.IsReplace && RoomFirstID != 0)
        {
            Singleton<AppMannager>.Instance.IsReplace = false;

            LocalStorage.ChangeUnitInRoom(RoomFirstID, currentUnitID, currentUnitLevel, currentUnitExp, currentSeachUnit, currentLevelSkill, currentNameUnit);

            LocalStorage.LoadDataFromLocalStorageToStartGame();

            // The server id of this room's unit moves with it to room RoomFirstID.
            SaveUnitID(this.currentUnitIdServer);

            Singleton<StartGameController>.Instance.ListRoomShow[RoomFirstID - 1].SetViewRoom();

            Singleton<StartGameController>.Instance.ShowAgainOneRoomObject(RoomFirstID - 1, false);

            LocalStorage.ChangeUnitInRoom(CurrentRoomID, UnitID, UnitLevel, UnitExp, UnitSearch, UnitLevelSkill, NameUnit);

            LocalStorage.LoadDataFromLocalStorageToStartGame();

            // UnitIdServer was read from room RoomFirstID at init, so this completes the exchange
            // of both rooms' server ids.
            SaveUnitIdCurrent(this.UnitIdServer);

            this.SetViewRoom();

            Singleton<StartGameController>.Instance.ShowAgainOneRoomObject(CurrentRoomID - 1, false);

			Singleton<PopupController>.Instance.OpenOnePopupNoButton(HomePopup.LinkToUnitPopup, CurrentRoomID - 1);

			Singleton<StartGameController>.Instance.ShowAllFireObject();
        }
        else
        {
            // Outside replace mode, a tap does something only while a unit or a friend's unit is
            // being chosen.
            if (Singleton<AppMannager>.Instance.IsSelectUnit == true || Singleton<AppMannager>.Instance.IsSelectUnitFriend != 0)
            { 
                // An empty room or a friend's unit is placed at once. An occupied room first asks
                // for confirmation and runs HandleSelectUnit only through the popup's callback.
                if (currentUnitID == 0 || Singleton<AppMannager>.Instance.IsSelectUnitFriend != 0)
                {
                    currentUnitID = UnitID;
                    HandleSelectUnit();
                }
                else
                {
                    // The message is the unit's display name plus a two-digit level: level 7 gives
                    // "Lv.07" and level 12 gives "Lv.12".
                    Singleton<PopupController>.Instance.OpenOnePopupNoButton(HomePopup.ErrorFireUnit, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, AppMannager.GetUnitCurrentName(currentNameUnit) + (currentUnitLevel < 10 ? "Lv.0" + currentUnitLevel : "Lv." + currentUnitLevel) + "を解雇しますか？", null, null, new CallBack(HandleSelectUnit), false, false, false, 20, 1.3f, false, 0f, true, true);

                    // While the link list popup is the main one, the header close button is hidden
                    // during the confirmation.
                    if(Singleton<AppMannager>.Instance.CurrentMainPopup == HomePopup.ListUnitToLinkPopup)
                    {
                        Singleton<PopupController>.Instance.HeaderGame.ShowCloseBtn(false);
                    }
                }
            }  
        }
    }

    /// <summary>
    /// Places the incoming unit in this room, then updates the header and the popup that started
    /// the selection. It runs directly from GoToRoom or as the confirmation popup's callback.
    /// </summary>
    public void HandleSelectUnit()
    {
        // A unit passed without a level (0) is stored at level 1.
        if (UnitLevel == 0)
        {
            UnitLevel = 1;
        }

        Singleton<AppMannager>.Instance.IsSelectUnit = false;

        // A friend's unit is only lent. The room index is recorded as borrowed, and the room is
        // set up from the given data instead of LocalStorage, with exp 0 and the friend selection
        // value passed along.
        if(Singleton<AppMannager>.Instance.IsSelectUnitFriend != 0)
        {
            AppMannager.ListRoomBorrow.Add(CurrentRoomID - 1);
            LocalStorage.StatusRentUnit = 1;

            currentUnitID = UnitID;

            Singleton<StartGameController>.Instance.ListRoom[CurrentRoomID - 1].SetDataNotFormLocal(UnitID, UnitLevel, UnitLevelSkill, 0, NameUnit, Singleton<AppMannager>.Instance.IsSelectUnitFriend);

            // Clears the dim flag on the working copy, so SetViewRoom draws the borrowed unit at
            // full alpha.
            currentRoom.UnitSearch = 0;
        }
        else
        {
            // Own unit: the change is written and reloaded before SaveUnit reads this room's
            // ListRoomData entry. The server id passed back goes to SaveUnitIdCurrent.
            LocalStorage.ChangeUnitInRoom(CurrentRoomID, UnitID, UnitLevel, UnitExp, UnitSearch, UnitLevelSkill, NameUnit);

            LocalStorage.LoadDataFromLocalStorageToStartGame();

            Singleton<APINetwork>.Instance.SaveUnit(LocalStorage.ListRoomData[CurrentRoomID - 1], 1, 0, SaveUnitIdCurrent);
        }

        Singleton<StartGameController>.Instance.ShowAgainOneRoomObject(CurrentRoomID - 1, false);

        Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();

        // A revival caller handles its own follow-up, and the room view is redrawn after it.
        if (RevivalCB != null)
        {
            RevivalCB();

            this.SetViewRoom();
        }
        else
        {
            if (Singleton<AppMannager>.Instance.IsSelectUnitFriend != 0)
            {
                SetViewRoom();
                // The chosen friend card is locked, and the loop also hides and locks every other
                // card with the same idUnit, so all cards for that unit end up locked.
                Singleton<PopupController>.Instance.UnitFriendPopup.ListUnitFriend[Singleton<AppMannager>.Instance.IdToLockUnit].LockObject.SetActive(true);

                for (int i = 0; i < Singleton<PopupController>.Instance.UnitFriendPopup.ListUnitFriend.Count; i++)
                {
                    if (i != Singleton<AppMannager>.Instance.IdToLockUnit && Singleton<PopupController>.Instance.UnitFriendPopup.ListUnitFriend[Singleton<AppMannager>.Instance.IdToLockUnit].idUnit == Singleton<PopupController>.Instance.UnitFriendPopup.ListUnitFriend[i].idUnit)
                    {
                        Singleton<PopupController>.Instance.UnitFriendPopup.ListUnitFriend[i].HideObject.SetActive(false);
                        Singleton<PopupController>.Instance.UnitFriendPopup.ListUnitFriend[i].LockObject.SetActive(true);
                    }
                }
            }
            else
            {
                // A drawn unit is kept: the coin bonus on its card is paid.
                Singleton<PopupController>.Instance.SelectUnitPopup.AddCoinBonus();
                Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();
                Singleton<PopupController>.Instance.SelectUnitPopup.ShowContinue.GoToCancel();
            }
        }
        // Both selection values are read above, so they are reset only after every branch has used
        // them.
        Singleton<AppMannager>.Instance.IsSelectUnitFriend = 0;

        Singleton<AppMannager>.Instance.IdToLockUnit = 0;

        Singleton<StartGameController>.Instance.ShowAllFireObject();
    }

    /// <summary>
    /// Needs RoomFirstID of 1 or more. It writes the server id into that room's entry, then saves
    /// all room data.
    /// </summary>
    public void SaveUnitID(int unitId)
    {
        LocalStorage.ListRoomData[RoomFirstID - 1].UnitIDOnServer = unitId;

        LocalStorage.SaveRoomDataToLocalStorage();
    }

    /// <summary>
    /// Keeps the field and this room's stored entry in step, then saves. It also serves as the
    /// SaveUnit callback.
    /// </summary>
    public void SaveUnitIdCurrent(int unitId)
    {
        currentUnitIdServer = unitId;

        LocalStorage.ListRoomData[this.CurrentRoomID - 1].UnitIDOnServer = unitId;

        LocalStorage.SaveRoomDataToLocalStorage();
    }
    #endregion

    #region ActiveObjects

    public void ShowRoomObject(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }

    #endregion

    /// <summary>
    /// Puts a unit into room RoomID at level 1, with exp, search and skill level 0. Damage and HP
    /// are packed into the name field: name "X", Dmg 30 and HP 200 give "X+30+200". The data is
    /// changed, reloaded and saved before the fire objects and room object RoomID - 1 are redrawn.
    /// </summary>
    public static void FixUnitForRoom(int RoomID, int UnitId, int HP, int Dmg, string name)
    {
        LocalStorage.ChangeUnitInRoom(RoomID, UnitId, 1, 0, 0, 0, name + "+" + Dmg + "+" + HP);
        LocalStorage.LoadDataFromLocalStorageToStartGame();
        LocalStorage.SaveRoomDataToLocalStorage();
        Singleton<StartGameController>.Instance.ShowAllFireObject();
        Singleton<StartGameController>.Instance.ShowAgainOneRoomObject(RoomID - 1, false);
    }
}

/*
 * Keeps player progress and game state in Unity PlayerPrefs. Scalar settings and counters are read
 * and written directly through static properties, and many of the integer setters clamp the value
 * before storing it. Unit replacement, unit death, room and grave records are held in static lists
 * shared by every caller. Each record type converts itself to and from a string, and the whole
 * list is stored as a string array through PlayerPrefsX under one key, or one key per room for
 * replacements. LoadDataWhenStart must run before the room and grave lists are used; it loads them
 * and seeds them from InputRoomData and InputGraveData when nothing usable is stored. The room and
 * grave mutators find a record by ID, change it in memory and then rewrite the whole list to
 * storage.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has only static members, so all of its state is process-wide and shared by every caller without
/// needing an instance.
/// </summary>
public class LocalStorage
{
    //Unit Replace Data
    public static List<UnitReplaceData> ListUnitReplaceData = new List<UnitReplaceData>();
    //Unit Die Data
    public static List<UnitDieData> ListUnitDieData = new List<UnitDieData>();
    //Room Data
    public static List<RoomData> ListRoomData = new List<RoomData>();
    //Grave Data
    public static List<GraveData> ListGraveData = new List<GraveData>();

    /// <summary>
    /// Room data is handled first, then grave data; unit die and unit replace lists are not loaded
    /// here and need their own calls.
    /// </summary>
    public static void LoadDataWhenStart()
    {
        LoadRoomDataWhenStart();

        // A count of 0 means either nothing was stored or every stored entry failed to parse,
        // since unparsable entries are dropped during loading.
        if (ListRoomData.Count == 0)
        {
            // Seeding then saving persists the defaults. The save reloads ListRoomData from
            // storage, so afterwards the list no longer refers to the InputRoomData list object.
            ListRoomData = InputRoomData.TempListRoomData;
            SaveRoomDataToLocalStorage();
        }

        LoadGraveWhenStart();
        if (ListGraveData.Count == 0)
        {
            // SaveGraveDataToLocalStorage does not reload. ListGraveData therefore stays the same
            // list object as InputGraveData.TempListGrave, and later grave changes also show
            // through that reference.
            ListGraveData = InputGraveData.TempListGrave;
            SaveGraveDataToLocalStorage();
        }
    }

    //Save USER_NAME
    public static string UserName
    {
        // A missing key reads as an empty string.
        get { return PlayerPrefs.GetString("USER_NAME", ""); }
        set { PlayerPrefs.SetString("USER_NAME", value); }
    }
    //ACCOUNT_ID
    public static string AccountId
    {
        get { return PlayerPrefs.GetString("ACCOUNT_ID", ""); }
        set { PlayerPrefs.SetString("ACCOUNT_ID", value); }
    }
    //LIST_UNIT_FRIEND
    public static string ListUnitFriend
    {
        get { return PlayerPrefs.GetString("LIST_UNIT_FRIEND", ""); }
        set { PlayerPrefs.SetString("LIST_UNIT_FRIEND", value); }
    }
    //NUMBER_START_GAME
    public static int NumberStartGame
    {
        // GetInt with no default returns 0 for a missing key.
        get { return PlayerPrefs.GetInt("NUMBER_START_GAME_KEY"); }
        set
        {
            // Negative values are stored as 0, so NumberStartGame = -3 persists 0.
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("NUMBER_START_GAME_KEY", value);
        }
    }
    public static int SaleUpgradeGraveID
    {
        // Setting -1 stores 0, and a missing key reads as 0.
        get { return PlayerPrefs.GetInt("SALE_UPGRADE_GRAVE_KEY"); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("SALE_UPGRADE_GRAVE_KEY", value);
        }
    }
    public static int SaleMao9001ID
    {
        get { return PlayerPrefs.GetInt("SALE_MAO9001_KEY"); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("SALE_MAO9001_KEY", value);
        }
    }
    public static int StageCurrent
    {
        // A missing key reads as 1, and any value below 1 is stored as 1. For example, setting 0
        // or -5 both persist 1, matching the read default.
        get { return PlayerPrefs.GetInt("STAGE_CURRENT_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("STAGE_CURRENT_KEY", value);
        }
    }
    public static int SceneCurrent
    {
        // Follows the same rule as StageCurrent: a missing key reads as 1 and values below 1 are
        // stored as 1.
        get { return PlayerPrefs.GetInt("SCENE_CURRENT_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("SCENE_CURRENT_KEY", value);
        }
    }
    public static int StageMax
    {
        // A missing key reads as 1, and values below 1 are stored as 1.
        get { return PlayerPrefs.GetInt("STAGE_MAX_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("STAGE_MAX_KEY", value);
        }
    }
    public static int SceneMax
    {
        // A missing key reads as 1, and values below 1 are stored as 1.
        get { return PlayerPrefs.GetInt("SCENE_MAX_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("SCENE_MAX_KEY", value);
        }
    }
    //Number Level Trap
    public static int GetCurrentLevelTrap(TrapType type)
    {
        // Each of the six trap types maps to its own level property. Any other TrapType value
        // falls through the switch and returns 0, which differs from the properties' missing-key
        // default of 1.
        int temp = 0;
        switch (type)
        {
            case TrapType.Trap01:
                temp = LevelTrapRope;
                break;
            case TrapType.Trap02:
                temp = LevelTrapBat;
                break;
            case TrapType.Trap03:
                temp = LevelTrapWall;
                break;
            case TrapType.Trap04:
                temp = LevelTrapSaw;
                break;
            case TrapType.Trap05:
                temp = LevelTrapShield;
                break;
            case TrapType.Trap06:
                temp = LevelTrapDevil;
                break;
        }
        return temp;
    }
    /// <summary>
    /// Adds level to the current value rather than replacing it. For example, a rope level of 3
    /// with level 2 becomes 5. A negative level of -5 on 3 gives -2, which the property setter
    /// clamps to 1. Unlisted types change nothing.
    /// </summary>
    public static void SetCurrentLevelTrap(TrapType type, int level)
    {
        switch (type)
        {
            case TrapType.Trap01:
                // Reads the stored value, adds level, and writes it back through the clamping
                // setter in one statement.
                LevelTrapRope += level;
                break;
            case TrapType.Trap02:
                LevelTrapBat += level;
                break;
            case TrapType.Trap03:
                LevelTrapWall += level;
                break;
            case TrapType.Trap04:
                LevelTrapSaw += level;
                break;
            case TrapType.Trap05:
                LevelTrapShield += level;
                break;
            case TrapType.Trap06:
                LevelTrapDevil += level;
                break;
        }
    }
    //LevelTrapRope
    public static int LevelTrapRope
    {
        // A missing key reads as 1, and values below 1 are stored as 1. The other five trap level
        // properties work the same way.
        get { return PlayerPrefs.GetInt("LEVEL_TRAP_ROPE_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("LEVEL_TRAP_ROPE_KEY", value);
        }
    }
    //LevelTrapBat
    public static int LevelTrapBat
    {
        get { return PlayerPrefs.GetInt("LEVEL_TRAP_BAT_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("LEVEL_TRAP_BAT_KEY", value);
        }
    }
    //LevelTrapWall
    public static int LevelTrapWall
    {
        get { return PlayerPrefs.GetInt("LEVEL_TRAP_WALL_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("LEVEL_TRAP_WALL_KEY", value);
        }
    }
    //LevelTrapSaw
    public static int LevelTrapSaw
    {
        get { return PlayerPrefs.GetInt("LEVEL_TRAP_SAW_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("LEVEL_TRAP_SAW_KEY", value);
        }
    }
    //LevelTrapShield
    public static int LevelTrapShield
    {
        get { return PlayerPrefs.GetInt("LEVEL_TRAP_SHIELD_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("LEVEL_TRAP_SHIELD_KEY", value);
        }
    }
    //LevelDevil
    public static int LevelTrapDevil
    {
        // The stored key is LEVEL_TRAP_BEATEN_KEY, not a name matching the property. Renaming it
        // would make levels already stored read as the default 1.
        get { return PlayerPrefs.GetInt("LEVEL_TRAP_BEATEN_KEY", 1); }
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            PlayerPrefs.SetInt("LEVEL_TRAP_BEATEN_KEY", value);
        }
    }
    //Save TicketMoney
    public static int TicketMoney
    {
        // A missing key reads as 0, and negative values are stored as 0.
        get { return PlayerPrefs.GetInt("TICKET_MONEY_KEY"); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("TICKET_MONEY_KEY", value);
        }
    }
    // LOSE_FIRST
    public static int TimeLoseFirst
    {
        // A missing key reads as 0, and negative values are stored as 0.
        get { return PlayerPrefs.GetInt("LOSE_FIRST"); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("LOSE_FIRST", value);
        }
    }
    // UNIT_SMALL_KILL
    public static int NumberUnitSmallKill
    {
        // A missing key reads as 0, and negative values are stored as 0.
        get { return PlayerPrefs.GetInt("UNIT_SMALL_KILL"); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("UNIT_SMALL_KILL", value);
        }
    }
    // COIN_BONUS
    public static int GetCoinBonus
    {
        get { return PlayerPrefs.GetInt("COIN_BONUS"); }
        // Unlike the money properties, this setter does not clamp, so negative values are stored
        // as given.
        set { PlayerPrefs.SetInt("COIN_BONUS", value); }
    }

    // ID_PET
    public static int IDPet
    {
        get { return PlayerPrefs.GetInt("ID_PET"); }
        // Stored without range checks, and a missing key reads as 0.
        set { PlayerPrefs.SetInt("ID_PET", value); }
    }

    //Save STONE_MONEY
    public static int StoneMoney
    {
        get { return PlayerPrefs.GetInt("STONE_MONEY_KEY"); }
        set
        {
            // Clamping here means spending more than the balance stores 0 rather than a negative
            // amount. For example, 50 - 80 persists 0.
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("STONE_MONEY_KEY", value);
        }
    }
    /// <summary>
    /// Maps each of the four stone types to a fixed amount; any other value returns 0. The amounts
    /// are not derived from stored data.
    /// </summary>
    public static int GetStoneFromDiamonType(StoneType type)
    {
        int temp = 0;
        switch (type)
        {
            case StoneType.Stone01:
                temp = 200;
                break;
            case StoneType.Stone02:
                temp = 900;
                break;
            case StoneType.Stone03:
                temp = 2000;
                break;
            case StoneType.Stone04:
                temp = 6000;
                break;
        }
        return temp;
    }
    /// <summary>
    /// Uses the same four stone types as GetStoneFromDiamonType but returns a separate set of fixed
    /// amounts; any other value returns 0.
    /// </summary>
    public static int GetJapanFromDiamonType(StoneType type)
    {
        int temp = 0;
        switch (type)
        {
            case StoneType.Stone01:
                temp = 240;
                break;
            case StoneType.Stone02:
                temp = 960;
                break;
            case StoneType.Stone03:
                temp = 1800;
                break;
            case StoneType.Stone04:
                temp = 4800;
                break;
        }
        return temp;
    }
    //Save COIN_MONEY
    public static int CoinMoney
    {
        get { return PlayerPrefs.GetInt("COIN_MONEY_KEY"); }
        set
        {
            // As with StoneMoney, a negative result is stored as 0.
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("COIN_MONEY_KEY", value);
        }
    }

    //Save MUTE SE
    public static int MuteSE
    {
        // Stored as a plain int with no range enforcement, so the meaning of each value is up to
        // the callers. A missing key reads as 0.
        get { return PlayerPrefs.GetInt("MUTE_SE"); }
        set
        {
            PlayerPrefs.SetInt("MUTE_SE", value);
        }
    }
    //Save MUTE BGM
    public static int MuteBGM
    {
        // Stored as a plain int with no range enforcement; a missing key reads as 0.
        get { return PlayerPrefs.GetInt("MUTE_BGM"); }
        set
        {
            PlayerPrefs.SetInt("MUTE_BGM", value);
        }
    }
    //Save MODE RENT UNIT
    public static int ModeRentUnit
    {
        // Stored as a plain int with no range enforcement; a missing key reads as 0.
        get { return PlayerPrefs.GetInt("MODE_RENT_UNIT"); }
        set
        {
            PlayerPrefs.SetInt("MODE_RENT_UNIT", value);
        }
    }
    //Save NOTIFICATION
    public static int Notification
    {
        get { return PlayerPrefs.GetInt("NOTIFICATION"); }
        set
        {
            PlayerPrefs.SetInt("NOTIFICATION", value);
        }
    }
    //Save NUMBER_WIN
    public static int NumberWin
    {
        // These counters have no clamping, and a missing key reads as 0.
        get { return PlayerPrefs.GetInt("NUMBER_WIN"); }
        set
        {
            PlayerPrefs.SetInt("NUMBER_WIN", value);
        }
    }
    //Save NUMBER_LOSE
    public static int NumberLose
    {
        get { return PlayerPrefs.GetInt("NUMBER_LOSE"); }
        set
        {
            PlayerPrefs.SetInt("NUMBER_LOSE", value);
        }
    }
    //Save NUMBER_INVALID
    public static int NumberInvalid
    {
        get { return PlayerPrefs.GetInt("NUMBER_INVALID"); }
        set
        {
            PlayerPrefs.SetInt("NUMBER_INVALID", value);
        }
    }
    //Save NUMBER_RENT_UNIT
    public static int NumberRentUnit
    {
        get { return PlayerPrefs.GetInt("NUMBER_RENT_UNIT"); }
        set
        {
            PlayerPrefs.SetInt("NUMBER_RENT_UNIT", value);
        }
    }
    public static int NumberWinAll
    {
        get { return PlayerPrefs.GetInt("NUMBER_WIN_ALL"); }
        set
        {
            PlayerPrefs.SetInt("NUMBER_WIN_ALL", value);
        }
    }

    //Save SHARE TWITTER
    public static int ShareTwitter
    {
        // Stored as a plain int with no range enforcement; a missing key reads as 0.
        get { return PlayerPrefs.GetInt("SHARE_TWITTER"); }
        set
        {
            PlayerPrefs.SetInt("SHARE_TWITTER", value);
        }
    }

    //Save TutorialCurrent
    public static int CurrentPartTutorial
    {
        // Stored as a plain int with no range enforcement; a missing key reads as 0.
        get { return PlayerPrefs.GetInt("TUTORIAL_CURRENT_PART"); }
        set
        {
            PlayerPrefs.SetInt("TUTORIAL_CURRENT_PART", value);
        }
    }
    //Save StatusRentUnit
    public static int StatusRentUnit
    {
        // Stored as a plain int with no range enforcement; a missing key reads as 0.
        get { return PlayerPrefs.GetInt("STATUS_RENT_UNIT"); }
        set
        {
            PlayerPrefs.SetInt("STATUS_RENT_UNIT", value);
        }
    }
    #region Unit replace data
    public static void GetListUnitReplaceFromLocalStorage(int roomID)
    {
        // The key is per room; for example, room 3 uses "UNIT_REPLACE_KEY_3".
        string key = "UNIT_REPLACE_KEY_" + roomID;
        // Replaces the shared list instead of clearing it, so references taken to the old list no
        // longer see updates.
        ListUnitReplaceData = new List<UnitReplaceData>();
        string[] arrTemp = PlayerPrefsX.GetStringArray(key);
        for (int i = 0; i < arrTemp.Length; i++)
        {
            UnitReplaceData rep = UnitReplaceData.ConvertStringToUnitReplaceData(arrTemp[i]);
            // Entries whose conversion returns null are skipped, so a corrupt string drops that
            // record instead of stopping the load.
            if (rep != null)
            {
                ListUnitReplaceData.Add(rep);
            }
        }
    }
    public static void SaveUnitReplaceToLocalStorage(int roomID)
    {
        string key = "UNIT_REPLACE_KEY_" + roomID;
        List<string> listTemp = new List<string>();
        for (int i = 0; i < ListUnitReplaceData.Count; i++)
        {
            // Every entry in the list is written, whatever room it was created for.
            listTemp.Add(ListUnitReplaceData[i].ConvertUnitReplaceDataToString());
        }
        // Overwrites the stored array for this room with the current list contents.
        PlayerPrefsX.SetStringArray(key, listTemp.ToArray());
    }
    public static void AddUnitReplaceToLocalStorage(int unitID, int roomID, int unitLevel, int unitExp)
    {
        // The lookup matches on unit ID only, not room. An existing record keeps its original room
        // and only gets the new level and experience.
        UnitReplaceData rep = GetUnitReplaceFromLocalStorageByID(unitID);
        if (rep != null)
        {
            rep.ReplaceUnit(unitLevel, unitExp);
        }
        else
        {
            // A new record is appended only when no record with this unit ID is in the currently
            // loaded list.
            ListUnitReplaceData.Add(new UnitReplaceData(unitID, roomID, unitLevel, unitExp));
        }
        // Saves immediately under the given room key, so the list should have been loaded for the
        // same room.
        SaveUnitReplaceToLocalStorage(roomID);
    }
    public static UnitReplaceData GetUnitReplaceFromLocalStorageByID(int id)
    {
        // A linear scan that returns the first record with a matching ID, or null when none
        // matches or the list is empty.
        for (int i = 0; i < ListUnitReplaceData.Count; i++)
        {
            if (ListUnitReplaceData[i].UnitReplaceID == id)
            {
                return ListUnitReplaceData[i];
            }
        }
        return null;
    }
    #endregion

    #region Unit die data
    //Get List die data from LocalStorage
    public static void GetListUnitDieFromLocalStorage()
    {
        // Starts from a fresh list, so calling this again discards unsaved in-memory changes.
        ListUnitDieData = new List<UnitDieData>();
        string[] arrTemp = PlayerPrefsX.GetStringArray("UNIT_DIE_KEY");
        for (int i = 0; i < arrTemp.Length; i++)
        {
            // Unparsable entries come back as null and are left out.
            UnitDieData die = UnitDieData.ConvertStringToUnitDieData(arrTemp[i]);
            if (die != null)
            {
                ListUnitDieData.Add(die);
            }
        }
    }

    //Save list die data to LocalStorage
    public static void SaveUnitDieToLocalStorage()
    {
        List<string> listTemp = new List<string>();
        for (int i = 0; i < ListUnitDieData.Count; i++)
        {
            listTemp.Add(ListUnitDieData[i].ConvertUnitDieDataToString());
        }
        // Uses a single fixed key, so all rooms share one stored die list.
        PlayerPrefsX.SetStringArray("UNIT_DIE_KEY", listTemp.ToArray());
    }

    //Get die data by ID
    public static UnitDieData GetUnitDieFromLocalStorageByID(int unitId, int roomId)
    {
        // A record must match both unit ID and room ID. The same unit in another room is treated
        // as a different record, and the method returns null when neither matches.
        for (int i = 0; i < ListUnitDieData.Count; i++)
        {
            if (ListUnitDieData[i].UnitDieID == unitId &&
                ListUnitDieData[i].RoomID == roomId)
            {
                return ListUnitDieData[i];
            }
        }
        return null;
    }

    //Load when game start
    public static void LoadUnitDieWhenStart()
    {
        // LoadDataWhenStart does not call this, so the die list stays empty until something calls
        // it.
        GetListUnitDieFromLocalStorage();
    }
    #endregion

    //===============Room Data
    public static void GetRoomDataFromLocalStorage()
    {
        // Rebuilds the list from storage, so any in-memory room changes not yet saved are lost.
        ListRoomData = new List<RoomData>();
        string[] arrTemp = PlayerPrefsX.GetStringArray("ROOM_DATA_KEY");
        for (int i = 0; i < arrTemp.Length; i++)
        {
            RoomData room = RoomData.ConvertStringToRoomData(arrTemp[i]);

            // Records that fail to convert are dropped, which shifts the index of every later
            // room.
            if (room != null)
            {
                ListRoomData.Add(room);
            }
        }
    }
    public static void LoadDataFromLocalStorageToStartGame()
    {
        // Pairs controller rooms and stored rooms by index. ListRoomData needs at least as many
        // entries as ListRoom, in the same order, or indexing past its end throws.
        for (int i = 0; i < Singleton<StartGameController>.Instance.ListRoom.Count; i++)
        {
            // Each controller room gets the Clone() result of the record at the same index, not
            // the list element itself.
            Singleton<StartGameController>.Instance.ListRoom[i].currentRoom = ListRoomData[i].Clone();
        }
    }
    public static void SaveRoomDataToLocalStorage()
    {
        List<string> listTemp = new List<string>();
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            listTemp.Add(ListRoomData[i].ConvertRoomDataToString());
        }
        // Rewrites the whole array even when only one room changed.
        PlayerPrefsX.SetStringArray("ROOM_DATA_KEY", listTemp.ToArray());
        // Reloading right after saving replaces every RoomData object in the list with one parsed
        // back from storage. Any reference a caller held to an old element is no longer part of
        // the list.
        GetRoomDataFromLocalStorage();
    }

    public static void ChangeUnitNewName(int roomID, string newName)
    {
        // Only the first room with a matching ID is changed. If no room matches, nothing changes,
        // but the list is still saved and reloaded.
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddUnitNewName(newName);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }

    public static void DeleteUnitLevelUp()
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            // Applies AddUnitLevelUp(false) to every room, then saves once.
            ListRoomData[i].AddUnitLevelUp(false);
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeUnitTrain(int roomID, bool train)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddUnitTrain(train);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeOpenWinDown(int roomID, bool open)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddOpenWindown(open);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeUnitSearch(int roomID, int indexSearch)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddUnitSearch(indexSearch);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeUnitSteal(int roomID, bool use)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddUnitSteal(use);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeUnitInRoom(int roomID, int unitId, int level, int exp, int unitSearch, int unitLevelSkill, string nameUnit)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                // Unit info, name and search state are applied to the same room before a single
                // save.
                ListRoomData[i].AddUnitInFo(unitId, level, exp, unitLevelSkill);
                ListRoomData[i].AddUnitNewName(nameUnit);
                ListRoomData[i].AddUnitSearch(unitSearch);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
        GetRoomDataFromLocalStorage();
    }

    public static void ChangeUnitSkillInRoom(int roomID)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddSkillUnit();
                break;
            }
        }
        // Saves even if no room matched roomID.
        SaveRoomDataToLocalStorage();
    }

    public static void ChangeUnitExpInRoom(int roomID, int exp)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                // The experience change goes through the room's own AddUnitExp; this method only
                // locates the room and persists the result.
                ListRoomData[i].AddUnitExp(exp);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeFloorLevel(int roomID, int level)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                // Each furniture-level method below follows the same pattern: find the first room
                // with a matching ID, call its level mutator, then save and reload the whole list.
                ListRoomData[i].AddFloorLevel(level);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeBedLevel(int roomID, int level)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddBedLevel(level);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }

    public static void ChangeTvLevel(int roomID, int level)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddTvLevel(level);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeWindowLevel(int roomID, int level)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddWindownLevel(level);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeWallRightLevel(int roomID, int level)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddWallRightLevel(level);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeWallLeftLevel(int roomID, int level)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddWallLeftLevel(level);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }

    public static void ChangeWetID(int roomID, bool use)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                // The item-flag methods from here to ChangeShieldID set a boolean through the
                // room's mutator and then save, whether or not a room matched.
                ListRoomData[i].AddWetID(use);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeDryID(int roomID, bool use)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddDryID(use);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeAirFreshID(int roomID, bool use)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddAirFreshID(use);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeSawID(int roomID, bool use)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddSawID(use);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static void ChangeShieldID(int roomID, bool use)
    {
        for (int i = 0; i < ListRoomData.Count; i++)
        {
            if (ListRoomData[i].RoomID == roomID)
            {
                ListRoomData[i].AddShieldID(use);
                break;
            }
        }
        SaveRoomDataToLocalStorage();
    }
    public static bool CheckUseStoneUseSaw()
    {
        // Scans exactly 12 rooms of the controller's ListRoom, which must have at least 12
        // entries. It reads currentRoom there, not ListRoomData, so it reflects the controller's
        // copies.
        for (int i = 0; i < 12; i++)
        {
            RoomData room = Singleton<StartGameController>.Instance.ListRoom[i].currentRoom;
            // UnitID 0 is treated as an empty room and skipped before the unit lookup, so
            // GetUnitById is called only for occupied rooms.
            if (room.UnitID != 0 && Singleton<LoadJsonGameData>.Instance.GetUnitById(room.UnitID).Type == 1)
            {
                // Returns true as soon as one occupied room with a unit of Type 1 has TrapSawID 0
                // and is not in the taking-care search state. For example, the room at index 2
                // holding such a unit with no saw returns true without checking the rest.
                if (room.TrapSawID == 0 && room.UnitSearch != (int)TypeUnitSearch.TypeUnitTakingCare)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public static bool CheckUseStoneUseShied()
    {
        // Mirrors CheckUseStoneUseSaw but tests TrapShieldID. It also needs at least 12 controller
        // rooms.
        for (int i = 0; i < 12; i++)
        {
            RoomData room = Singleton<StartGameController>.Instance.ListRoom[i].currentRoom;
            if (room.UnitID != 0 && Singleton<LoadJsonGameData>.Instance.GetUnitById(room.UnitID).Type == 1)
            {
                if (room.TrapShieldID == 0 && room.UnitSearch != (int)TypeUnitSearch.TypeUnitTakingCare)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public static void ResetTrapSawAndShield()
    {
        // Indexes ListRoomData directly for 12 rooms, so the list must hold at least 12 entries.
        // It clears both the saw and shield flags, then saves once.
        for (int i = 0; i < 12; i++)
        {
            ListRoomData[i].AddSawID(false);
            ListRoomData[i].AddShieldID(false);
        }
        SaveRoomDataToLocalStorage();
    }


    //Load when game start
    public static void LoadRoomDataWhenStart()
    {
        GetRoomDataFromLocalStorage();
    }
    #region Grave Data
    public static void GetGraveDataFromLocalStorage()
    {
        ListGraveData = new List<GraveData>();
        // A missing key yields an empty array, which leaves the grave list empty.
        string[] arrTemp = PlayerPrefsX.GetStringArray("GRAVE_DATA_KEY");
        for (int i = 0; i < arrTemp.Length; i++)
        {
            GraveData grave = GraveData.ConvertStringToGraveData(arrTemp[i]);

            if (grave != null)
            {
                ListGraveData.Add(grave);
            }
        }
    }
    public static void SaveGraveDataToLocalStorage()
    {
        List<string> listTemp = new List<string>();
        for (int i = 0; i < ListGraveData.Count; i++)
        {
            listTemp.Add(ListGraveData[i].ConvertGraveDataToString());
        }
        // Unlike the room save, this does not reload, so the in-memory GraveData objects remain
        // the current ones.
        PlayerPrefsX.SetStringArray("GRAVE_DATA_KEY", listTemp.ToArray());
    }
    public static void ChangeGraveDataInList(int graveID, int roomID, int unitID, int unitLevel, int unitExp, int unitRank, int unitSize, int unitLevelSkill, string unitName)
    {
        int free = 0;
        // The free flag is 1 only when the current sale ID equals 4, and 0 otherwise. It is passed
        // into the grave record as it stands.
        if (Singleton<AppMannager>.Instance.CurrentSaleID == 4)
        {
            free = 1;
        }
        for (int i = 0; i < ListGraveData.Count; i++)
        {
            // Only the first grave with this ID receives the unit. An unknown graveID changes
            // nothing, but the list is still saved.
            if (ListGraveData[i].GraveID == graveID)
            {
                ListGraveData[i].AddUnitDie(roomID, unitID, unitLevel, unitExp, unitRank, unitSize, unitLevelSkill, free, unitName);
                break;
            }
        }
        SaveGraveDataToLocalStorage();
    }
    public static void ResetGraveInsurance()
    {
        for (int i = 0; i < ListGraveData.Count; i++)
        {
            // Only graves flagged 1 are reset to 0, and the list is saved even when none were
            // flagged.
            if (ListGraveData[i].FreeStoneRevival == 1)
            {
                ListGraveData[i].AddFreeStone(0);
            }
        }
        SaveGraveDataToLocalStorage();
    }
    public static int GetIdGraveEmtryInList()
    {
        for (int i = 0; i < ListGraveData.Count; i++)
        {
            // A grave counts as empty when its UnitDieID is 0. The first empty grave in list order
            // is returned.
            if (ListGraveData[i].UnitDieID == 0)
            {
                return ListGraveData[i].GraveID;
            }
        }
        // Returns 0 when every grave is occupied or the list is empty.
        return 0;
    }
    #endregion

    public static void LoadGraveWhenStart()
    {
        // Only loads the graves; seeding from InputGraveData happens in LoadDataWhenStart.
        GetGraveDataFromLocalStorage();
    }
}

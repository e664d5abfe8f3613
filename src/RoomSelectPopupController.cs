/*
 * Shows a grid of twelve room tiles so the player can pick a room for a unit, passing the unit's
 * details and a revival callback to every tile. The tiles live in StartGameController's shared
 * ListRoomShow: the first call spawns and positions them, and later calls reuse the same instances
 * by index. RoomID 0 means no particular room, and an optional filter then shows only rooms whose
 * current occupant has UnitSearch equal to 1. A non-zero RoomID narrows which tiles stay visible.
 * HideAllRoomShow hides the tiles without destroying them, so the next call can reuse them.
 */
using UnityEngine;

public class RoomSelectPopupController : MonoBehaviour
{
    public GameObject ListRoomShowComponent;
    public GameObject RoomPrefab;
    /// <summary>
    /// Horizontal step between grid columns; Y_DISTANCE_ROOM is negative so that later rows go down
    /// the screen.
    /// </summary>
    const float X_DISTANCE_ROOM = 135.6f;
    const float Y_DISTANCE_ROOM = -156.7f;
    /// <summary>
    /// Top-left tile position. Tile i sits at column i % 3, row i / 3; for example, i = 7 gives
    /// column 1, row 2, so (-135.3 + 135.6, 161.0 - 313.4) = (0.3, -152.4).
    /// </summary>
    Vector2 START_POS_ROOM = new Vector2(-135.3f, 161.0f);
    int RoomID;
    int UnitID;
    int UnitLevel;
    int UnitExp;
    string UnitName;
    int UnitSearch;
    int UnitLevelSkill;
    /// <summary>
    /// These fields only hold the latest InitRoomShowPopup arguments so the tile loops can read
    /// them. They are overwritten on every call.
    /// </summary>
    CallBack RevivalCB;

    public void InitRoomShowPopup(int roomID, int unitID, int unitLevel, int unitExp, CallBack revivalCB, 
        string unitName, int unitSeach, int unitLevelSkill, bool showRoomSearchForRentUnit)
    {
        gameObject.SetActive(true);
        RoomID = roomID;
        UnitID = unitID;
        UnitLevel = unitLevel;
        UnitExp = unitExp;
        UnitName = unitName;
        UnitSearch = unitSeach;
        RevivalCB = revivalCB;
        UnitLevelSkill = unitLevelSkill;
        // RoomID is 1-based, so room 1 maps to tile 0. When RoomID is 0, index is -1 and matches
        // no tile, but it is only read in the non-zero branch.
        int index = RoomID - 1;
        if (RoomID == 0)
        {
            if (!showRoomSearchForRentUnit)
            {
                // An empty shared list means the tiles have never been built, so they are spawned
                // here. Otherwise the else branch assumes ListRoomShow already holds at least
                // twelve tiles in grid order.
                if (Singleton<StartGameController>.Instance.ListRoomShow.Count == 0)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        Vector2 pos = START_POS_ROOM + new Vector2((i % 3) * X_DISTANCE_ROOM, (i / 3) * Y_DISTANCE_ROOM);
                        RoomShowController RoomShow = CreateNewRoomShowController(ListRoomShowComponent.transform);
                        // Passing 0 as the room tells the tile that no specific room was
                        // requested. In this branch the caller's revival callback is handed on
                        // unchanged.
                        RoomShow.InitRoomShow(i, pos, 0, UnitID, UnitLevel, UnitExp, RevivalCB, UnitName, UnitSearch, UnitLevelSkill);
                        Singleton<StartGameController>.Instance.ListRoomShow.Add(RoomShow);
                    }
                }
                else
                {
                    for (int i = 0; i < 12; i++)
                    {
                        // Reused tiles already have their positions, so only their data is
                        // refreshed. No position is recalculated here.
                        RoomShowController RoomShow = Singleton<StartGameController>.Instance.ListRoomShow[i];
                        RoomShow.ShowAgainRoomShow(i, 0, UnitID, UnitLevel, UnitExp, RevivalCB, UnitName, UnitSearch, UnitLevelSkill);
                    }
                }
            }
            else
            {
                if (Singleton<StartGameController>.Instance.ListRoomShow.Count == 0)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        Vector2 pos = START_POS_ROOM + new Vector2((i % 3) * X_DISTANCE_ROOM, (i / 3) * Y_DISTANCE_ROOM);
                        RoomShowController RoomShow = CreateNewRoomShowController(ListRoomShowComponent.transform);
                        RoomShow.InitRoomShow(i, pos, 0, UnitID, UnitLevel, UnitExp, RevivalCB, UnitName, UnitSearch, UnitLevelSkill);
                        Singleton<StartGameController>.Instance.ListRoomShow.Add(RoomShow);
                        // ListRoom and ListRoomShow share the same index. A tile is shown only
                        // when its room's current occupant has UnitSearch exactly 1, and any other
                        // value hides it.
                        if (Singleton<StartGameController>.Instance.ListRoom[i].currentRoom.UnitSearch != 1)
                        {
                            RoomShow.ShowRoomObject(false);
                        }
                        else
                        {
                            // The tile is shown explicitly, because it may have been hidden by
                            // HideAllRoomShow or by an earlier filtered call.
                            RoomShow.ShowRoomObject(true);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 12; i++)
                    {
                        RoomShowController RoomShow = Singleton<StartGameController>.Instance.ListRoomShow[i];
                        RoomShow.ShowAgainRoomShow(i, 0, UnitID, UnitLevel, UnitExp, RevivalCB, UnitName, UnitSearch, UnitLevelSkill);
                        // The same filter runs on reuse, so the visibility left over from a
                        // previous open is replaced.
                        if (Singleton<StartGameController>.Instance.ListRoom[i].currentRoom.UnitSearch != 1)
                        {
                            Singleton<StartGameController>.Instance.ListRoomShow[i].ShowRoomObject(false);
                        }
                        else
                        {
                            Singleton<StartGameController>.Instance.ListRoomShow[i].ShowRoomObject(true);
                        }
                    }
                }
            }
        }
        else
        {
            // A specific room was given: tiles get no revival callback and only the matching tile
            // stays shown, or with IsReplace only the other tiles, on first spawn as on later ones.
            if (Singleton<StartGameController>.Instance.ListRoomShow.Count == 0)
            {
                for (int i = 0; i < 12; i++)
                {
                    Vector2 pos = START_POS_ROOM + new Vector2((i % 3) * X_DISTANCE_ROOM, (i / 3) * Y_DISTANCE_ROOM);
                    RoomShowController RoomShow = CreateNewRoomShowController(ListRoomShowComponent.GetComponent<RectTransform>());
                    if (i == index)
                    {
                        RoomShow.InitRoomShow(i, pos, RoomID, UnitID, UnitLevel, UnitExp, null, UnitName, UnitSearch, UnitLevelSkill);
                        if (Singleton<AppMannager>.Instance.IsReplace)
                        {
                            RoomShow.ShowRoomObject(false);
                        }
                    }
                    else
                    {
                        RoomShow.InitRoomShow(i, pos, RoomID, UnitID, UnitLevel, UnitExp, null, UnitName, UnitSearch, UnitLevelSkill);
                        if (!Singleton<AppMannager>.Instance.IsReplace)
                        {
                            RoomShow.ShowRoomObject(false);
                        }
                    }
                    Singleton<StartGameController>.Instance.ListRoomShow.Add(RoomShow);
                }
            }
            else
            {
                for (int i = 0; i < 12; i++)
                {
                    RoomShowController RoomShow = Singleton<StartGameController>.Instance.ListRoomShow[i];
                    if (i == index)
                    {
                        RoomShow.ShowAgainRoomShow(i, RoomID, UnitID, UnitLevel, UnitExp, null, UnitName, UnitSearch, UnitLevelSkill);
                        if (Singleton<AppMannager>.Instance.IsReplace)
                        {
                            RoomShow.ShowRoomObject(false);
                        }
                    }
                    else
                    {
                        RoomShow.ShowAgainRoomShow(i, RoomID, UnitID, UnitLevel, UnitExp, null, UnitName, UnitSearch, UnitLevelSkill);
                        if (!Singleton<AppMannager>.Instance.IsReplace)
                        {
                            RoomShow.ShowRoomObject(false);
                        }
                    }
                }
            }
        }
    }

    public void HideAllRoomShow()
    {
        // The count is read once into j before the loop. Only ShowRoomObject(false) is called, so
        // the tiles stay in the shared list for the next InitRoomShowPopup.
        for (int j = Singleton<StartGameController>.Instance.ListRoomShow.Count, i = 0; i < j; i++)
        {
            Singleton<StartGameController>.Instance.ListRoomShow[i].ShowRoomObject(false);
        }
    }

    public RoomShowController CreateNewRoomShowController(Transform parent)
    {
        // Spawn is an extension on GameObject that places the instance under parent.
        GameObject tmpMap = RoomPrefab.Spawn(parent);
        // Local scale is forced to one after parenting, so each tile keeps the prefab's size
        // inside the grid.
        tmpMap.transform.localScale = Vector3.one;
        // Returns the RoomShowController component of the new instance.
        return tmpMap.GetComponent<RoomShowController>();
    }

    public void CloseRoomShowPopup()
    {
        // Only this popup is deactivated. The tiles stay in ListRoomShow, so reopening takes the
        // reuse path.
        gameObject.SetActive(false);
    }
}

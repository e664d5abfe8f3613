/*
 * Shows a level-up popup with one marker for each of twelve rooms, laid out in a three-column
 * grid. Markers are spawned into StartGameController.ListLevel on the first open and reused
 * afterwards. Each marker is shown when its room's UnitLevelUp is 1, and one level-up sound plays
 * if any room qualifies.
 */
using UnityEngine;

public class LevelShowController : MonoBehaviour
{
    public GameObject LevelParent;
    public GameObject LevelObjectPrefab;
    // 位置
    private const float X_DISTANCE_LEVEL = 137f;
    private const float Y_DISTANCE_LEVEL = -157f;
    // 法則情報
    private Vector2 START_POS_LEVEL = new Vector2(-137, 160);
    public void InitLevelPopup()
    {
        gameObject.SetActive(true);

        if (Singleton<StartGameController>.Instance.ListLevel.Count == 0)
        {
            // Expects LocalStorage.ListRoomData to hold at least twelve entries, one per marker
            // index.
            for (int i = 0; i < 12; i++)
            {
                // Example: i = 4 gives column 1 and row 1, so the position is (-137 + 137, 160 -
                // 157) = (0, 3).
                Vector2 pos = START_POS_LEVEL + new Vector2((i % 3) * X_DISTANCE_LEVEL, (i / 3) * Y_DISTANCE_LEVEL);
                LevelObjectController LevelInfo = CreateLevelObjectController(LevelParent.GetComponent<RectTransform>());
                LevelInfo.InitLevelObject(pos);

                Singleton<StartGameController>.Instance.ListLevel.Add(LevelInfo);

                //データに応じて表示させるかどうか
                if (LocalStorage.ListRoomData[i].UnitLevelUp == 1)
                {
                    Singleton<StartGameController>.Instance.ListLevel[i].ShowLevelObject(true);
                }
                else
                {
                    Singleton<StartGameController>.Instance.ListLevel[i].ShowLevelObject(false);
                }

            }
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                //データに応じて表示させるかどうか
                if (LocalStorage.ListRoomData[i].UnitLevelUp == 1)
                {
                    Singleton<StartGameController>.Instance.ListLevel[i].ShowLevelObject(true);
                }
                else
                {
                    Singleton<StartGameController>.Instance.ListLevel[i].ShowLevelObject(false);
                }
            }
        }
        //SEレベルアップがいる
        foreach (var roomInfo in LocalStorage.ListRoomData)
        {
            // The break limits the sound to one play however many rooms level up. This loop covers
            // all room data, not just the first twelve entries.
            if (roomInfo.UnitLevelUp == 1)
            {
                Singleton<SoundManager>.Instance.PlaySE("levelup");
                break;
            }
        }

    }
    //new 
    public LevelObjectController CreateLevelObjectController(Transform parent)
    {
        var obj = LevelObjectPrefab.Spawn(parent);
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<LevelObjectController>();
    }

    public void HideAllLevelShow()
    {
        // Hides every marker but keeps it in ListLevel for reuse.
        int sizeLevel = Singleton<StartGameController>.Instance.ListLevel.Count;
        for (int i = 0; i < sizeLevel; i++)
        {
            Singleton<StartGameController>.Instance.ListLevel[i].ShowLevelObject(false);
        }
    }

    public void CloseLevelPopup()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Shows a popup of tombs built from LocalStorage.ListGraveData, laid out in rows of six starting
 * at START_POS_TOMB. Tomb objects are spawned on the first open and only reactivated on later
 * opens. Unit tomb markers are recycled and respawned on every open for graves whose UnitDieID is
 * non-zero. StartGameController.ListUnitTomb holds those markers until CloseGravePopup recycles
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraveShowController : MonoBehaviour
{
    public GameObject ListGraveComponent;
    public GameObject TombPrefab;
    public GameObject UnitTombPrefab;

    public List<TombController> LisTombNew = new List<TombController>();
    // 位置
    private const float X_DISTANCE_TOMB = -67.0f;
    private const float Y_DISTANCE_TOMB = 0.0f;
    // 法則情報
    private Vector2 START_POS_TOMB = new Vector2(136, 351);
    public void InitGraveObject()
    {
        gameObject.SetActive(true);
        // An empty cache means this is the first open; later opens only reactivate the tombs
        // already spawned.
        if (LisTombNew.Count == 0)
        {
            for (int i = 0; i < LocalStorage.ListGraveData.Count; i++)
            {
                // Column is i % 6 times -67 on x, and row is i / 6 times 0 on y. Example: i = 7
                // gives (136 - 67, 351 + 0) = (69, 351), the same y as row 0.
                Vector2 pos = START_POS_TOMB + new Vector2((i % 6) * X_DISTANCE_TOMB, (i / 6) * Y_DISTANCE_TOMB);
                GraveData grave = LocalStorage.ListGraveData[i];
                var tombController = CreateNewTombController(ListGraveComponent.GetComponent<RectTransform>());
                tombController.InitTombObject(grave, pos);
                LisTombNew.Add(tombController);
            }
        }
        else
        {
            for (int i = 0; i < LisTombNew.Count; i++)
            {
                LisTombNew[i].gameObject.SetActive(true);
            }
        }
        ShowAllUnitFrontGraveWhenInter();
    }
    //new 
    public TombController CreateNewTombController(Transform parent)
    {
        var obj = TombPrefab.Spawn(parent);
        // Scale is reset to one after the object is parented under the UI RectTransform.
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<TombController>();
    }

    public void ShowAllUnitFrontGraveWhenInter()
    {
        int curSizeGrave = LocalStorage.ListGraveData.Count;

        foreach (var unitInMe in Singleton<StartGameController>.Instance.ListUnitTomb)
        {
            if (unitInMe != null)
            {
                // Markers from the previous open are recycled and the list cleared before
                // rebuilding, so markers are not duplicated.
                unitInMe.Recycle();
            }
        }
        Singleton<StartGameController>.Instance.ListUnitTomb.Clear();
        for (int i = 0; i < curSizeGrave; i++)
        {
            Vector2 pos = START_POS_TOMB + new Vector2((i % 6) * X_DISTANCE_TOMB, (i / 6) * Y_DISTANCE_TOMB);
            if (LocalStorage.ListGraveData[i].UnitDieID != 0)
            {
                UnitTombController unitMeInfo = CreateNewUnitTombController(ListGraveComponent.GetComponent<RectTransform>());
                // Grave numbers passed to InitUnitTomb are 1-based (i + 1), and each marker uses
                // its tomb's computed position.
                unitMeInfo.InitUnitTomb(i + 1, pos, true);
                Singleton<StartGameController>.Instance.ListUnitTomb.Add(unitMeInfo);
            }
        }
    }
    //new
    public UnitTombController CreateNewUnitTombController(Transform parent)
    {
        var obj = UnitTombPrefab.Spawn(parent);
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<UnitTombController>();
    }

    public void CloseGravePopup()
    {
        Singleton<StartGameController>.Instance.RecycleAllUnitTomb();
        gameObject.SetActive(false);
    }
}

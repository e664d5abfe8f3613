/*
 * Fetches units offered for rent from the server and fills up to six UnitFriendController slots
 * with them. The response callback parses the JSON "data" array into ListUnitFriendData, then
 * shows and animates the window, sets the title from the first entry's username and initialises
 * the slots. An empty array skips the popup and continues straight to the fight. Selecting a slot
 * dims every other unlocked slot, and closing clears the selection stored in AppMannager.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

[RequireComponent(typeof(UnitFriendPopupView))]
public class UnitFriendPopupController : MonoBehaviour {
    public UnitFriendPopupView View;

	public PopupAnimation WindownAnimation;
	public List<UnitFriendController> ListUnitFriend;
    public List<UnitFriendData> ListUnitFriendData;

    private string nameUser;
	
	public void InitUnitFriendPopup() {
		APINetwork.Instance.GetUnitsForRent(InitDataForRent);
	}

    void InitDataForRent(string jsonData) {
        // The list is cleared first so a repeated request replaces the data instead of appending
        // duplicates.
        ListUnitFriendData.Clear();
        JSONNode data = JSON.Parse(jsonData)["data"];
        if (data.Count > 0)
        {
            nameUser = data[0]["username"];
            for (int i = 0; i < data.Count; i++)
            {
                JSONNode item = data[i];
                // Each entry's "type" becomes the unit id and its "id" the server id used when the
                // unit is selected.
                ListUnitFriendData.Add(new UnitFriendData((int)(item["type"]), (string)item["name"],
                    (int)(item["normal_damage"]), (int)(item["normal_hp"]), (int)(item["level"]), (int)(item["level_skill"])
                    , (int)(item["id"])));
            }
            gameObject.SetActive(true);

            WindownAnimation.StartPopupAnimation();
            View.SetTitleTxt(nameUser + "の留守番援軍");
            View.SetDetailTxt("他プレイヤーの魔物１体を選んで部屋に入れてください");

            InitUnitFriend();
        }
        else
        {
            PopupController.Instance.HeaderGame.ContinueComeFight();
        }
    }

	public void InitUnitFriend() {
		for (int i = 0; i < ListUnitFriendData.Count; i++) {
			ListUnitFriend [i].InitUnitFriend (ListUnitFriendData [i], SelectUnitToRent, CloseUnitFriendPopup);
		}
        // Slots past the data count are deactivated, so with 4 entries slots 4 and 5 are hidden;
        // this loop expects ListUnitFriend to hold at least six slots.
        if(ListUnitFriendData.Count < 6)
        {
            for (int i = ListUnitFriendData.Count; i < 6; i++)
            {
                ListUnitFriend[i].Active(false);
            }
        }

	}

	public void SelectUnitToRent (int index) {
		for (int i = 0; i < ListUnitFriend.Count; i++) {
			// The selected slot and any locked slot lose their hide overlay; all other slots get
			// it.
			if (i != index && !ListUnitFriend[i].LockObject.activeInHierarchy) {
				ListUnitFriend [i].HideObject.SetActive (true);
			} else {
				ListUnitFriend [i].HideObject.SetActive (false);
			}
		}
	}

	public void CloseUnitFriendPopup () {
        AppMannager.Instance.IsSelectUnitFriend = 0;
        AppMannager.Instance.IdToLockUnit = 0;
        // The half-second tween only delays the check. ContinueComeFight runs only if the popup is
        // still inactive and the game is still in preparation mode at that point.
        LeanTween.value(gameObject, 0, 1, 0.5f).setOnComplete(() => {
			if (!this.gameObject.activeSelf && AppMannager.Mode == PlayMode.Prepair) {
				PopupController.Instance.HeaderGame.ContinueComeFight ();
			}
		});
		gameObject.SetActive (false);
	}
}

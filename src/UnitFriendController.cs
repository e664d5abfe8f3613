/*
 * Presents one unit offered for rent by another player as a slot with name, level and animated
 * icon. InitUnitFriend stores the unit's stats and two callbacks from the owning popup. GoToTap
 * calls the selection callback with this slot's indexRent, records the server id and slot index in
 * AppMannager, and opens a room popup whose confirm callback is the stored close-and-fight
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitFriendController : MonoBehaviour {
    public UnitAnimation unitAnimation;
    public GameObject LockObject;
    public GameObject HideObject;

    [SerializeField]
    private Text textName;
    [SerializeField]
    private Text textLevel;
    [SerializeField]
    private int indexRent;
    private string name;

    public int idUnit;
    public int idInServer;
    private int level;
    private int level_skill;
    private int normal_damage;
    private int normal_hp;

    FuntionWithParamInt ChangeViewWhenSelect;
    CallBack closePopupAndFight;
	public void InitUnitFriend(UnitFriendData unitData, FuntionWithParamInt select, CallBack closePopup)
    {
        textName.text = unitData.UnitName;
        textLevel.text = unitData.LevelCurrent.ToString();

        idUnit = unitData.UnitID;
        level = unitData.LevelCurrent;
        name = unitData.UnitName;
        level_skill = unitData.SkillCurrent;
        normal_damage = unitData.Attack;
        normal_hp = unitData.HitPoint;
        idInServer = unitData.IDInServer;

        ChangeViewWhenSelect = select;
        closePopupAndFight = closePopup;

        // UnitID is 1-based, hence the minus one; SkillCurrent selects the level entry used for
        // the animation.
        unitAnimation.StartUnitAnimation(ResourcesManager.Instance.UnitList[unitData.UnitID - 1].UnitLevel[unitData.SkillCurrent]);
        Active(true);

        // A freshly initialised slot starts with its hide overlay shown and its lock overlay off;
        // the popup's SelectUnitToRent later toggles the hide overlay.
        HideObject.SetActive(true);
        LockObject.SetActive(false);
	}

	public void GoToTap() {
        if (ChangeViewWhenSelect != null)
        {
            ChangeViewWhenSelect(indexRent);
        }

        AppMannager.Instance.IsSelectUnitFriend = idInServer;
        AppMannager.Instance.IdToLockUnit = indexRent;

		// Name, attack and hit points are joined with "+" into one string argument, so name "A"
		// with 12 attack and 30 hit points gives "A+12+30".
		PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.RoomShowPopup, 0, false, 0, idUnit, level, 0, closePopupAndFight,
            name + "+" + normal_damage + "+" + normal_hp, 0, level_skill, string.Empty, null, null, null,
            false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, true, true, "window", 0f, 0f);

		PopupController.Instance.HeaderGame.ShowCloseBtn (true);
		PopupController.Instance.HeaderGame.ShowControlBtn (false);
	}

    public void ShowGrayObject(bool isShow) {
    }

    public void Active(bool active) {
        this.gameObject.SetActive(active);
    }
}

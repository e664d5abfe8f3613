/*
 * Shows the unit rolled by the gacha as a card, with attack and HP scaled by the rolled percents
 * and the coin bonus. GoToChoose opens the room selection popup with the unit's ID plus a
 * name+attack+HP string. GoToCancel resets everything back to a fresh gacha screen. Both are bound
 * as the view's tap callbacks in ShowContinueCardUnit.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ShowContinueUnitView))]
public class ShowContinueUnitController : MonoBehaviour
{
    public ShowContinueUnitView View;
    public UnitData unitData;
    private int CoinBonus;
    private int UnitDamage;
    private int UnitHp;

    public void InitShowContinueUnit(UnitData Data, int coinBonus, int percentDamge, int percentHp, GachaType type)
    {
        unitData = Data;
        CoinBonus = coinBonus;
        View.Type = type;
        // Multiplying before dividing keeps integer precision. For example, Attack 250 at 80%
        // gives 250 * 80 / 100 = 200; the remainder is truncated.
        UnitDamage = unitData.Attack * percentDamge / 100;
        UnitHp = unitData.HitPoint * percentHp / 100;
        ShowContinueObject(true);
        View.ShowCancelImg(false);
        View.ShowListObjectChange(false);
        ShowContinueCardUnit();
    }

    public void ShowContinueCardUnit()
    {
        View.SetUnitNameTxt(unitData.UnitName);
        View.SetUnitAttackTxt("" + UnitDamage);
        View.SetUnitHpTxt("" + UnitHp);
        View.SetUnitDefense(unitData.Defense);
        View.SetUnitSizeTxt(unitData.Type);
        View.SetUnitLimitTxt(unitData.Limit);
        View.SetUnitSkillTxt(unitData.Skill);
        View.SetUnitDescriptionTxt(unitData.DetailSkill);
        // Every card shows the image of the unit's first level.
        View.SetUnitImg(Singleton<ResourcesManager>.Instance.UnitList[unitData.NumberImage].UnitLevel[0].UnitImg01);
        View.SetRankImg(Singleton<ResourcesManager>.Instance.RankList[unitData.RentType]);
        View.SetBonusCoinTxt("" + CoinBonus);

        // Plain assignment replaces callbacks from an earlier card, so one tap runs one handler.
        View.ChooseCb = new OnTap(GoToChoose);
        View.CancelCb = new OnTap(GoToCancel);
        View.MoveUnitBoxImg();
    }

    public void GoToChoose()
    {
        Singleton<AppMannager>.Instance.IsSelectUnit = true;
        Singleton<PopupController>.Instance.SelectUnitPopup.ShowBoxGacha(false);
        // Relief gachas never show the cancel image after choosing, while the other types do.
        if (View.Type == GachaType.Relief)
        {
            View.ShowCancelImg(false);
        }
        else
        {
            View.ShowCancelImg(true);
        }
        View.ShowListObjectChange(false);
        Singleton<SoundManager>.Instance.PlaySE("tap_1");
        // Name, attack and HP are joined with "+" into one string, such as "Name+200+150", beside
        // the unit ID.
        Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.RoomShowPopup, 0, false, 0, unitData.UnitID, 0, 0, null, unitData.UnitName + "+" + UnitDamage + "+" + UnitHp, 0, 0,
                               string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, false, "window", 0f, 0f);

        Singleton<PopupController>.Instance.HeaderGame.ShowCloseBtn(false);
        Singleton<PopupController>.Instance.HeaderGame.ShowControlBtn(false);

        if (TutorialController.IsTutorial)
        {
            Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
        }
    }

    public void GoToCancel()
    {
        Singleton<AppMannager>.Instance.IsSelectUnit = false;
        Singleton<SoundManager>.Instance.PlaySE("tap_2");
        // A notification opened during selection is closed and its flag cleared, so it does not
        // linger over the reset screen.
        if (Singleton<AppMannager>.Instance.NotificationShow)
        {
            Singleton<AppMannager>.Instance.NotificationShow = false;
            Singleton<PopupController>.Instance.NotificationPopup.CloseNotificationPopup();
        }
        // Room tiles opened by GoToChoose are hidden but kept for reuse.
        Singleton<PopupController>.Instance.RoomShow.HideAllRoomShow();
        View.HideButtonForUse();
        View.MoveStartUnitBoxImg();
        // The gacha popup is reinitialised before this card hides itself. InitSelectUnit also
        // calls ShowContinueObject(false), so the card ends up hidden either way.
        Singleton<PopupController>.Instance.SelectUnitPopup.InitSelectUnit();
        Singleton<PopupController>.Instance.HeaderGame.ShowCloseBtn(true);
        Singleton<PopupController>.Instance.HeaderGame.ShowControlBtn(true);
        ShowContinueObject(false);
    }

    public void ShowContinueObject(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}

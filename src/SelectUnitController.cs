/*
 * Runs the gacha popup, where the player spends stones to roll a unit. InitSelectUnit chooses the
 * gacha index, and GoToUseStone charges stones and starts the box animation, which calls
 * ShowSelectUnit. ShowSelectUnit picks the unit, rolls two stat percents and a coin bonus, then
 * hands everything to ShowContinueUnitController for display. During the tutorial, fixed units are
 * chosen by tutorial part instead of rolling. indexGaCha is shared by every step and must match
 * the gacha the player paid for.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SelectUnitView))]
public class SelectUnitController : MonoBehaviour
{
    public PopupAnimation SelectAnimation;
    public SelectUnitView View;
    public ShowContinueUnitController ShowContinue;
    /// <summary>
    /// 0 is normal, 1 is advance, and 2 is used when the player owns fewer than three units. It
    /// indexes InputGachaData.ListGachas and is later cast to GachaType.
    /// </summary>
    private int indexGaCha;
    private UnitData unitData;
    /// <summary>
    /// The bonus rolled in ShowSelectUnit, kept until AddCoinBonus pays it out.
    /// </summary>
    private int CoinBonus;

    public void InitSelectUnit()
    {
        gameObject.SetActive(true);
        SelectAnimation.StartPopupAnimation();
        // With fewer than three units, gacha 2 is forced and the switch button is hidden, so the
        // player cannot leave it.
        if (Singleton<StartGameController>.Instance.TotalNumberUnit() < 3)
        {
            indexGaCha = 2;
            View.ShowGachaBtn(false);
        }
        else
        {
            // The last chosen mode lives in a static field, so the choice carries over between
            // openings.
            if (AppMannager.ModeGaCha == GachaMode.Normal)
            {
                indexGaCha = 0;
            }
            else
            {
                indexGaCha = 1;
            }
            View.ShowGachaBtn(true);
        }
        View.ChangeGaChaCb = new OnTap(GoToChangeGaCha);
        View.UseStoneCb = new OnTap(GoToUseStone);
        SetViewInitPopup(indexGaCha);
        ShowAllTextGacha(true);
        ShowBoxGacha(true);
        ShowContinue.ShowContinueObject(false);
    }

    public void SetViewInitPopup(int index)
    {
        // Index 2 has no artwork of its own in these lists and reuses the normal entry at 0. Its
        // name, price and odds still come from ListGachas[2].
        View.SetModeGaCha(Singleton<ResourcesManager>.Instance.GaChaList[(index != 2) ? index : 0]);
        View.SetBoxGaCha(Singleton<ResourcesManager>.Instance.BoxGaChaList[(index != 2) ? index : 0]);
        View.SetNameGacha(InputGachaData.ListGachas[index].GachaName);
        View.SetNumberStoneText(InputGachaData.ListGachas[index].NumberStone + "$");
        // Rank odds are listed from S down to E, matching RentTypeUnit06 down to RentTypeUnit01.
        View.SetOutPutText("Sランク..." + InputGachaData.ListGachas[index].RentTypeUnit06 + "%" +
                                    "\nAランク..." + InputGachaData.ListGachas[index].RentTypeUnit05 + "%" +
                                    "\nBランク..." + InputGachaData.ListGachas[index].RentTypeUnit04 + "%" +
                                    "\nCランク..." + InputGachaData.ListGachas[index].RentTypeUnit03 + "%" +
                                    "\nDランク..." + InputGachaData.ListGachas[index].RentTypeUnit02 + "%" +
                                    "\nEランク..." + InputGachaData.ListGachas[index].RentTypeUnit01 + "%");
    }

    public void GoToChangeGaCha()
    {
        Singleton<SoundManager>.Instance.PlaySE("window");
        // Only 0 and 1 swap with each other. At index 2 the tap just plays the sound.
        if (indexGaCha == 0)
        {
            AppMannager.ModeGaCha = GachaMode.Advance;
            indexGaCha = 1;
            SetViewInitPopup(indexGaCha);
        }
        else if (indexGaCha == 1)
        {
            AppMannager.ModeGaCha = GachaMode.Normal;
            indexGaCha = 0;
            SetViewInitPopup(indexGaCha);
        }
    }

    public void GoToUseStone()
    {
        if (TutorialController.IsTutorial)
        {
            Singleton<PopupController>.Instance.tutorial.HideHand();
            Singleton<PopupController>.Instance.tutorial.HideMessage();
        }
        // The check and the deduction read the same ListGachas entry, so the price charged is
        // always the price checked.
        if (LocalStorage.StoneMoney >= InputGachaData.ListGachas[indexGaCha].NumberStone)
        {
            Singleton<SoundManager>.Instance.PlaySE("tap_1");
            LocalStorage.StoneMoney -= InputGachaData.ListGachas[indexGaCha].NumberStone;
            Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();
            // Header buttons are hidden while the box animation plays. They come back in
            // ShowContinueUnitController.GoToCancel.
            Singleton<PopupController>.Instance.HeaderGame.ShowCloseBtn(false);
            Singleton<PopupController>.Instance.HeaderGame.ShowControlBtn(false);
            ShowAllTextGacha(false);
            // ShowSelectUnit runs when the animation calls back, not immediately.
            View.StartBoxAnimation(new CallBack(ShowSelectUnit));
        }
        else
        {
            // The shortage popup passes no close callback. Its confirm action leads to the stone
            // shop.
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                                    "魔石が足りません！購入しますか？", null, null, new CallBack(GoToBuyStone), false, false, false,
                                     20, 1.3f, false, -200f, true, true, 0, 0, false, true, "window", 0f, 0f);
        }
    }

    private void GoToBuyStone()
    {
        Singleton<PopupController>.Instance.CloseCurrentPopup();
        // The callback reopens this gacha popup through PopupController, so the player returns
        // here after the stone shop.
        Singleton<PopupController>.Instance.OpenOnePopupButton((int)PopupController.TYPE_POPUP.StonePopup, TrapType.None, new CallBack(() =>
        {
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.SelectUnitPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                            string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0f, true, true, 0, 0, false, true, "window", 0f, 0f);
        }), false, "window");
    }

    public void ShowSelectUnit()
    {
        if (TutorialController.IsTutorial)
        {
            // Tutorial parts 4, 7 and 10 get the units at indexes 1, 4 and 7. For any other part
            // unitData is not reassigned and keeps its previous value.
            if (Singleton<PopupController>.Instance.tutorial.nextPart == 4)
            {
                unitData = Singleton<LoadJsonGameData>.Instance.ListUnitData[1];
            }
            else if (Singleton<PopupController>.Instance.tutorial.nextPart == 7)
            {
                unitData = Singleton<LoadJsonGameData>.Instance.ListUnitData[4];
            }
            else if (Singleton<PopupController>.Instance.tutorial.nextPart == 10)
            {
                unitData = Singleton<LoadJsonGameData>.Instance.ListUnitData[7];
            }
        }
        else
        {
            unitData = GetUnitDataShowContinue(indexGaCha);
        }
        // Two independent rolls are made: the first scales attack and the second scales HP in
        // ShowContinueUnitController, and together they set the coin bonus.
        int percentUnit01 = InputGachaData.RandomPercentUnit();
        int percentUnit02 = InputGachaData.RandomPercentUnit();
        CoinBonus = InputGachaData.GetCoinBonusAfterRandomGacha(percentUnit01, percentUnit02);
        // The cast requires GachaType's numeric values to line up with indexGaCha 0, 1 and 2.
        ShowContinue.InitShowContinueUnit(unitData, CoinBonus, percentUnit01, percentUnit02, (GachaType)indexGaCha);
    }

    public void CloseSelectUnitPopup()
    {
        // GoToCancel calls InitSelectUnit and shows the close button again, so hiding the button
        // and deactivating this object must come after it.
        ShowContinue.GoToCancel();
        Singleton<PopupController>.Instance.HeaderGame.ShowCloseBtn(false);
        gameObject.SetActive(false);
    }

    public void ShowAllTextGacha(bool isShow)
    {
        View.ShowAllTextForUseStone(isShow);
    }

    public void ShowBoxGacha(bool isShow)
    {
        View.ShowBoxGacha(isShow);
    }

    public UnitData GetUnitDataShowContinue(int index)
    {
        // Two stages: a rank is rolled from this gacha's weights, then a unit is picked uniformly
        // among units of that rank. The upper bound of Random.Range is exclusive, so every index
        // up to Count - 1 is reachable.
        int percentRent = InputGachaData.RandomRentUnitByGaCha(InputGachaData.ListGachas[index]);
        List<UnitData> unitDataList = Singleton<LoadJsonGameData>.Instance.GetUnitDataFromListUnitByRentType(percentRent);
        return unitDataList[UnityEngine.Random.Range(0, unitDataList.Count)];
    }

    public void AddCoinBonus()
    {
        // Adds the bonus rolled in the latest ShowSelectUnit.
        LocalStorage.CoinMoney += CoinBonus;
    }
}

/*
 * Runs one sale offer from opening to payment. InitSaleBuy loads the sale's data and artwork and
 * opens a confirm popup; its callbacks lead either to closing or to GoToBuySale. Payment uses
 * coins first. If coins run short, GoBuyCoin covers the gap with stones at one stone per ten
 * coins, and if stones also run short, GoToBuyStone opens the stone shop. GoToBuyStone stores the
 * sale's ID as pending and passes a callback that reruns InitSaleBuy with the same data. Every
 * successful path ends in BuySaleSuccess, which applies the sale's effect, clears the pending ID
 * and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SaleBuyView))]
public class SaleBuyController : MonoBehaviour
{
    /// <summary>
    /// The view that displays the sale's logo, info text and icon.
    /// </summary>
    public SaleBuyView View;
    private int numberCoin;
    private int SaleID;
    private string SaleInfo;
    private string SaleAsk;
    private SaleResources SaleRs;
    private int numberTicket;
    private SaleData dataSale;

    public void InitSaleBuy(SaleData data)
    {
        // The object is turned off and then on, so it goes through a full disable and enable cycle
        // even if it was already active.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        ShowSaleBuy(true);
        dataSale = data;
        SaleID = data.SaleID;
        numberCoin = data.NumberCoin;
        // SaleID is 1-based, so sale 1 reads SaleList[0].
        SaleRs = Singleton<ResourcesManager>.Instance.SaleList[SaleID - 1];
        // Must be set before GetTextForSale, because the text for sale 1 embeds this ticket count.
        numberTicket = 6;
        GetTextForSale(SaleID);
        View.SetSaleLogo(SaleRs.SaleLogo);
        View.SetSaleInfo(SaleInfo);
        View.SetSaleIcon(SaleRs);
        // A sale with zero coin cost is paid for by watching a video, so the question gets a video
        // prompt appended and no price is shown.
        if (numberCoin == 0)
        {
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, SaleAsk + "\n動画視聴でゲットする？", null,
                                   new CallBack(CloseSaleBuyPopup), new CallBack(GoToBuySale), false, false, false, 20, 1.3f, false, -212f, true, true, 0, 0, false, false, "window", 0f, 0f);
        }
        else
        {
            // The price is shown as the coin count followed by "#".
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, SaleAsk, numberCoin + "#",
                                   new CallBack(CloseSaleBuyPopup), new CallBack(GoToBuySale), false, false, false, 20, 1.3f, false, -212f, true, true, 0, 0, false, false, "window", 0f, 0f);
        }
    }

    /// <summary>
    /// Turns 4 to 12 into full-width numeral strings by indexing at number - 4; for example, 6 maps
    /// to index 2, "６". Any value outside 4 to 12 goes out of the array's range.
    /// </summary>
    private string convertNumber(int number)
    {
        string[] fullWidthNumbers = new string[]
        {
            "４",
            "５",
            "６",
            "７",
            "８",
            "９",
            "１０",
            "１１",
            "１２"
        };
        return fullWidthNumbers[number - 4];
    }

    public void GetTextForSale(int index)
    {
        // Sale IDs other than 1 to 6 match no case, so SaleInfo and SaleAsk keep whatever the
        // previous sale set.
        switch (index)
        {
            case 1:
                SaleInfo = "魔王の旦那！魔物のレベル上げができるトレーニング\n" +
                                    "チケットを裏のルートを使って仕入れてきやした！\n" +
                                    "魔物が住んでる部屋にある訓練ボタンで使えますぜ！";
                SaleAsk = "Tチケット" + convertNumber(numberTicket) + "枚を購入しますか？";
                break;
            case 2:
                SaleInfo = "魔王様！ＭＡＯ9011は優良企業の証です！\n" +
                                    "取得すると採用時に＋値の高い優秀な魔物が集まり\n" +
                                    "エリート集団を結成することができます！";
                SaleAsk = "ＭＡＯ9011を取得しますか？";
                break;
            case 3:
                SaleInfo = "魔王さま！魔界警備保障のガードマンを利用すれば\n" +
                                    "弊社スタッフが門番として敵の侵入を防ぎます！\n" +
                                    "敵にダメージを与え、時間稼ぎにもなります！";
                SaleAsk = "魔界警備保障の門番を雇いますか？";
                break;
            case 4:
                SaleInfo = "あら魔王様！魔界保険に加入すると次の戦闘で\n" +
                                    "死んだ魔物をタダで生き返らせることができるわ！\n" +
                                    "でも契約期間は次の戦闘だけなので気を付けて！";
                SaleAsk = "次の戦闘に魔界保険を適用しますか？";
                break;
            case 5:
                SaleInfo = "魔王さま！黒龍石の鉱脈の地図はいかがでしょうか？\n" +
                                    "購入すると全ての墓石が黒龍石で作られ、魔物の亡霊\n" +
                                    "の出現率がなんと２倍になりますぞ！";
                SaleAsk = "黒龍石の鉱脈の地図を購入しますか？";
                break;
            case 6:
                SaleInfo = "魔王様～魔界飲料マクルトの販売で参りましたわ♪\n" +
                                    "これを飲めば次の戦闘で魔王様の魔力が\n" +
                                    "３つ増えた状態で開始することができるのよ♪";
                SaleAsk = "マクルトを購入しますか？";
                break;
        }
    }

    public void GoToBuySale()
    {
        if (LocalStorage.CoinMoney < numberCoin)
        {
            // The shortfall is converted at ten coins per stone, using only whole tens. For
            // example, with 57 coins and a cost of 120, tmpCoin is 50 and tmpStone is 12 - 5 = 7.
            // Both values go to the popup so it can show the exchange.
            int tmpCoin = LocalStorage.CoinMoney / 10 * 10;
            int tmpStone = numberCoin / 10 - LocalStorage.CoinMoney / 10;
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                                            "不足分を魔石で購入しますか？", null, new CallBack(CloseSaleBuyPopup), new CallBack(GoBuyCoin),
                                            false, false, false, 20, 1.3f, false, -212f, true, true, tmpCoin, tmpStone, false, true,
                                            "window", 0f, 0f);
        }
        else
        {
            LocalStorage.CoinMoney -= numberCoin;
            Singleton<SoundManager>.Instance.PlaySE("buy");
            // A free sale grants its item after the ad call; there is no charge, since numberCoin
            // is 0.
            if (numberCoin == 0)
            {
                Singleton<AppMannager>.Instance.adsManager.ShowVideo();
            }
            BuySaleSuccess();
        }
    }

    private void BuySaleSuccess()
    {
        // CurrentSaleID is stored for every sale. Of the six IDs, only 1, 2 and 5 also change
        // stored state here.
        Singleton<AppMannager>.Instance.CurrentSaleID = SaleID;
        switch (SaleID)
        {
            case 1:
                LocalStorage.TicketMoney += numberTicket;
                break;
            case 5:
                LocalStorage.SaleUpgradeGraveID = 5;
                // The sale's effect takes hold at once: all graves are recoloured as soon as the
                // upgrade is bought.
                Singleton<StartGameController>.Instance.ShowAgainColorAllGrave(GraveType.Light);
                break;
            case 2:
                LocalStorage.SaleMao9001ID = 2;
                break;
        }
        // Any pending sale left from a trip to the stone shop is now done, so the next sales popup
        // picks a new sale.
        Singleton<AppMannager>.Instance.WaitSaleID = 0;
        Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();

        ShowSaleBuy(false);
        Singleton<PopupController>.Instance.CloseCurrentPopup();
    }

    private void GoBuyCoin()
    {
        // Stones needed are the cost in tens minus the coins held in tens, the same amount
        // GoToBuySale displayed. The shortfall is shown with a "$" suffix and offers the stone
        // shop.
        if (((numberCoin / 10 - (LocalStorage.CoinMoney / 10))) > LocalStorage.StoneMoney)
        {
            Singleton<PopupController>.Instance.OpenOnePopupNoButton((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0,
                                            "魔石が足りません！", (numberCoin / 10 - LocalStorage.CoinMoney / 10) + "$",
                                            new CallBack(CloseSaleBuyPopup), new CallBack(GoToBuyStone), false, false, false,
                                            20, 1.3f, false, -212f, true, true, 0, 0, false, true, "window", 0f, 0f);
        }
        else
        {
            // Stones must be deducted before coins, because the amount reads CoinMoney. With 57
            // coins and a cost of 120, 7 stones are taken, then 50 coins, leaving 7 coins.
            // Reversing the two lines would charge 12 stones.
            LocalStorage.StoneMoney -= numberCoin / 10 - LocalStorage.CoinMoney / 10;
            LocalStorage.CoinMoney -= LocalStorage.CoinMoney / 10 * 10;
            Singleton<SoundManager>.Instance.PlaySE("buy");
            BuySaleSuccess();
        }
    }

    public void GoToBuyStone()
    {
        // The pending sale ID lets SalesPopupController.InitSaleBuy reopen this same sale instead
        // of rolling a new one.
        Singleton<AppMannager>.Instance.WaitSaleID = SaleID;
        Singleton<PopupController>.Instance.CloseCurrentPopup();
        // The callback captures dataSale and reruns InitSaleBuy with the same offer.
        Singleton<PopupController>.Instance.OpenOnePopupButton((int)PopupController.TYPE_POPUP.StonePopup, TrapType.None, new CallBack(() => InitSaleBuy(dataSale)), false, "window");
    }

    public void GoToClose()
    {
        CloseSaleBuyPopup();
    }

    public void CloseSaleBuyPopup()
    {
        // The object is hidden before the shared popup stack is closed.
        ShowSaleBuy(false);
        Singleton<PopupController>.Instance.CloseCurrentPopup();
    }

    public void ShowSaleBuy(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}

/*
 * Drives one popup that shows either a sale offer or a settings page, chosen by SalePopupType. The
 * sale side hands a SaleData to SaleBuyController, resuming a sale left pending after a trip to
 * the stone shop. The settings side fills in battle statistics and syncs four toggle buttons with
 * stored sound, rent and notification state. It also binds tap callbacks that flip those settings,
 * open the tutorial image or the leaderboards, or restart the GamePlay scene to change the user
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SalesPopupView))]
public class SalesPopupController : MonoBehaviour
{
    public PopupAnimation SaleSettingAnimation;
    public SalesPopupView View;
    public SaleBuyController SaleBuy;
    public GameObject SaleSetting;
    public Text NumberFight;
    public Text NumberInvalid;
    public Text NumberRent;

    public void InitSalesPopup(SalePopupType Type)
    {
        gameObject.SetActive(true);
        // Any type other than SaleStart opens the settings page.
        if (Type == SalePopupType.SaleStart)
        {
            InitSaleBuy();
        }
        else
        {
            InitSaleSetting();
        }
    }

    public void InitSaleSetting()
    {
        SaleBuy.gameObject.SetActive(false);
        // Shows the record as wins, losses and invalid matches, plus how many times units were
        // rented.
        NumberFight.text = LocalStorage.NumberWinAll + "勝" + LocalStorage.NumberLose + "敗";
        NumberInvalid.text = "無効" + LocalStorage.NumberInvalid;
        NumberRent.text = LocalStorage.NumberRentUnit + "回";
        SaleSetting.gameObject.SetActive(true);
        SaleSettingAnimation.StartPopupAnimation();

        // Each toggle image is set from the current state before the callbacks are bound, so the
        // buttons match what is stored.
        View.SetBtn0(Singleton<SoundManager>.Instance.volume.IsBGSound);
        View.SetBtn1(Singleton<SoundManager>.Instance.volume.IsSESound);
        View.SetBtn2(LocalStorage.ModeRentUnit == 1);
        View.SetBtn3(LocalStorage.Notification == 1);

        // Plain assignment replaces any callback bound on an earlier open, so opening the page
        // several times never stacks handlers.
        View.CloseCb = new OnTap(GoToClose);
        View.BtnCb0 = new OnTap(GoToBtn0);
        View.BtnCb1 = new OnTap(GoToBtn1);
        View.BtnCb2 = new OnTap(GoToBtn2);
        View.BtnCb3 = new OnTap(GoToBtn3);
        View.BtnCb4 = new OnTap(GoToBtn4);
        View.BtnCb5 = new OnTap(GoToBtn5);
        View.BtnCb6 = new OnTap(GoToBtn6);
    }

    public void InitSaleBuy()
    {
        // Only one of the two halves is active at a time.
        SaleSetting.gameObject.SetActive(false);
        SaleBuy.gameObject.SetActive(true);
        // A non-zero WaitSaleID means a purchase was interrupted by the stone shop, so that exact
        // sale is reloaded.
        if (Singleton<AppMannager>.Instance.WaitSaleID != 0)
        {
            SaleBuy.InitSaleBuy(InputSaleData.GetSalerForGameByID(Singleton<AppMannager>.Instance.WaitSaleID));
        }
        else
        {
            SaleBuy.InitSaleBuy(InputSaleData.GetSalerForGame());
        }
    }

    public void GoToClose()
    {
        Singleton<PopupController>.Instance.CloseCurrentPopup();
    }

    public void CloseSalesPopup()
    {
        gameObject.SetActive(false);
    }

    public void GoToBtn0()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");

        // The in-memory flag and the stored value are kept in step but inverted: sound on is
        // stored as MuteBGM 0.
        if (!Singleton<SoundManager>.Instance.volume.IsBGSound)
        {
            Singleton<SoundManager>.Instance.volume.IsBGSound = true;
            LocalStorage.MuteBGM = 0;
            View.SetBtn0(true);
        }
        else
        {
            Singleton<SoundManager>.Instance.volume.IsBGSound = false;
            LocalStorage.MuteBGM = 1;
            View.SetBtn0(false);
        }
    }

    public void GoToBtn1()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");

        // Same pattern as the music toggle: sound effects on is stored as MuteSE 0.
        if (!Singleton<SoundManager>.Instance.volume.IsSESound)
        {
            Singleton<SoundManager>.Instance.volume.IsSESound = true;
            LocalStorage.MuteSE = 0;
            View.SetBtn1(true);
        }
        else
        {
            Singleton<SoundManager>.Instance.volume.IsSESound = false;
            LocalStorage.MuteSE = 1;
            View.SetBtn1(false);
        }
    }

    public void GoToBtn2()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");

        // Only 1 counts as on. Any other stored value is treated as off, and a tap sets it to 1.
        if (LocalStorage.ModeRentUnit == 1)
        {
            LocalStorage.ModeRentUnit = 0;
            View.SetBtn2(false);
        }
        else
        {
            LocalStorage.ModeRentUnit = 1;
            View.SetBtn2(true);
        }
    }

    public void GoToBtn3()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");

        // Same rule as the rent toggle: 1 is on, and anything else flips to 1.
        if (LocalStorage.Notification == 1)
        {
            LocalStorage.Notification = 0;
            View.SetBtn3(false);
        }
        else
        {
            LocalStorage.Notification = 1;
            View.SetBtn3(true);
        }
    }

    public void GoToBtn4()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");
        // The tutorial object is activated before its how-to image, so the image shows inside an
        // active parent.
        Singleton<PopupController>.Instance.tutorial.gameObject.SetActive(true);
        Singleton<PopupController>.Instance.tutorial.ImgHow.SetActive(true);
    }

    public void GoToBtn5()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");
        Singleton<AppMannager>.Instance.googleConnect.ShowLeaderboards();
    }

    public void GoToBtn6()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_1");
        // The flag is set before the scene reload so the GamePlay scene can see it. The header,
        // footer and popup are cleared before LoadScene.
        ConstantData.IsChangeUserName = true;
        Singleton<PopupController>.Instance.FooterGame.ShowFooterGame(false);
        Singleton<PopupController>.Instance.HeaderGame.ShowHeaderGame(false);
        Singleton<PopupController>.Instance.EnemyFirst.HideEnemyFirst();
        Singleton<PopupController>.Instance.CloseCurrentPopup();
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
    }
}

/*
 * Configures and shows a reusable popup. InitNotificationPopup chooses the text mode, the coin
 * row, the position, and which of the Close and Yes buttons appear. It then wires the view's tap
 * callbacks to GoToClose and GoToYes, each of which hides the popup before running its stored
 * callback. InitNotificationPopupNoButton shows a text-only version with both buttons hidden.
 * Hiding deactivates the GameObject, so an Init call is needed each time the popup is reused.
 */
using UnityEngine;

[RequireComponent(typeof(NotificationPopupView))]
public class NotificationPopupController : MonoBehaviour
{
    public PopupAnimation NotificationAnimation;
    public NotificationPopupView View;
    public CallBack CloseCb;
    public CallBack ComeCb;
    public GameObject CoinMiss;
    private Vector2 PosTop;
    private Vector2 PosCenter;
    private Vector2 PosClose;
    private Vector2 PosYes;
    private Vector2 PosOneBtn;
    private Vector2 PosCoin01;
    private Vector2 PosCoin02;
    private Vector2 PosDefault;

    /// <summary>
    /// Fixed anchored offsets that the view uses for the text, the buttons, the coin rows and the
    /// popup's default height.
    /// </summary>
    public NotificationPopupController()
    {
        PosTop = new Vector2(0f, 15f);
        PosCenter = new Vector2(0f, 0f);
        PosClose = new Vector2(-55f, -102f);
        PosYes = new Vector2(55f, -102f);
        PosOneBtn = new Vector2(0f, -102f);
        PosCoin01 = new Vector2(0f, -10f);
        PosCoin02 = new Vector2(0f, -20f);
        PosDefault = new Vector2(0f, 142f);
    }

    public void InitNotificationPopup(string tempNotification, string value, CallBack close, CallBack come, bool isTrain, bool isUpSkill, bool isShare, int fontSize, float LineSpacing, bool ChangeCoinPos, float posY, bool showClose, int CoinSmall, int StoneSmall, float reSizeX, float reSizeY)
    {
        this.View.RectTransClose.gameObject.SetActive(true);
        this.View.RectTransYes.gameObject.SetActive(true);

        this.View.ShowText.fontSize = fontSize;
        this.View.ShowText.lineSpacing = LineSpacing;

        // A posY of 0 selects the default height of 142, so a popup cannot be placed at exactly 0.
        if (posY == 0)
        {
            this.View.SetPosNotification(PosDefault);
        }
        else
        {
            this.View.SetPosNotification(new Vector2(0f, posY));
        }

        this.View.SetSizeXBlackIcon(reSizeX, reSizeY);

        gameObject.SetActive(true);
        this.NotificationAnimation.StartPopupAnimation();
        this.CloseCb = close;
        this.ComeCb = come;

        // The text is centred when there is no value line and raised when there is one. A visible
        // coin and stone row also raises it.
        if (string.IsNullOrEmpty(value))
        {
            this.View.SetPosText(this.PosCenter);
        }
        else
        {
            this.View.SetPosText(this.PosTop);
        }
        this.CoinMiss.gameObject.SetActive(false);

        // The small coin and stone row appears when either count is non-zero.
        if (CoinSmall != 0 || StoneSmall != 0)
        {
            this.CoinMiss.gameObject.SetActive(true);

            this.View.SetCoinAndStoneSmall(CoinSmall, StoneSmall);
            this.View.SetPosText(this.PosTop);
        }

        this.View.RectTransYes.gameObject.SetActive(true);
        this.View.RectTransClose.gameObject.SetActive(true);
        // With Close shown and no Yes callback, Close sits alone in the centre; with both, they
        // sit at x -55 and 55. Without Close, Yes is centred, and it is hidden too if there is no
        // Yes callback.
        if (showClose)
        {
            if (this.ComeCb == null)
            {
                this.View.SetPosClose(this.PosOneBtn);
                this.View.RectTransYes.gameObject.SetActive(false);
            }
            else
            {
                this.View.SetPosClose(this.PosClose);
                this.View.SetPosYes(this.PosYes);
            }
        }
        else
        {
            this.View.RectTransClose.gameObject.SetActive(false);
            this.View.SetPosYes(this.PosOneBtn);
            if (this.ComeCb == null)
            {
                this.View.RectTransYes.gameObject.SetActive(false);
            }
        }
        // The flags are checked in order, so isTrain wins over isUpSkill and isShare. Only the
        // last branch shows the value as a coin amount, placed lower when ChangeCoinPos is set.
        if (isTrain)
        {
            this.View.SetTextForTrain(tempNotification);
        }
        else if (isUpSkill)
        {
            this.View.SetTextUpSkill(value);
        }
        else if (isShare)
        {
            this.View.SetTextShare();
        }
        else
        {
            this.View.SetShowText(tempNotification);
            this.View.SetNumberCoin(value, ChangeCoinPos ? this.PosCoin02 : this.PosCoin01, tempNotification);
        }
        this.View.CloseCb = new OnTap(this.GoToClose);
        this.View.YesCb = new OnTap(this.GoToYes);
    }

    public void InitNotificationPopupNoButton(string tempNotification, int textSize, float posY, float lineSpacing = 1.3f)
    {
        // Unlike InitNotificationPopup, this variant leaves CloseCb, ComeCb and the view's tap
        // callbacks as they were.
        this.View.RectTransClose.gameObject.SetActive(false);
        this.View.RectTransYes.gameObject.SetActive(false);

        this.View.SetPosNotification(new Vector2(0f, posY));
        this.View.ShowText.fontSize = textSize;
        this.View.ShowText.lineSpacing = lineSpacing;

        gameObject.SetActive(true);
        this.NotificationAnimation.StartPopupAnimation();
        this.View.SetPosText(this.PosCenter);
        this.View.SetShowText(tempNotification);
        this.View.SetNumberCoin(string.Empty, this.PosCoin01, tempNotification);
        this.CoinMiss.gameObject.SetActive(false);
    }

    public void GoToClose()
    {
        Singleton<SoundManager>.Instance.PlaySE("tap_2");
        // The popup is hidden before the callback runs, so a callback that reopens the popup is
        // not undone by the hide.
        this.CloseNotificationPopup();
        if (this.CloseCb != null)
        {
            this.CloseCb();
        }
    }

    public void GoToYes()
    {
        // Unlike GoToClose, this plays no tap sound.
        this.CloseNotificationPopup();
        if (this.ComeCb != null)
        {
            this.ComeCb();
        }
    }

    public void CloseNotificationPopup()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Runs the loading screen: it either asks for a player name or logs in with the saved account,
 * fills the loading slider over one second, then initialises the game. The main game is entered
 * once, either from the slider tween when a name is set and no rename is pending, or from
 * InputNameDone. MoveMainGame slides the main view in under a white overlay, which is removed when
 * the three-second move ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadGameController : MonoBehaviour {
    public GameObject MainGame;
    public Image ImgHeader, BlackBG;
    public GameObject Loading;
    public Slider SliderLoading;

    public GameObject OneTime;
    public InputField InputName;

    void Start() {
        Application.targetFrameRate = 60;

        // A missing name or a pending rename shows the name form, moves the loading block up by
        // 100 and fills the field with the current name; otherwise the saved account logs in.
        if (string.IsNullOrEmpty(LocalStorage.UserName) || ConstantData.IsChangeUserName) {
            Loading.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
            OneTime.SetActive(true);
            InputName.ActivateInputField();
            InputName.text = LocalStorage.UserName;
        }
        else {
            Singleton<APINetwork>.Instance.Login(LocalStorage.AccountId);
            Loading.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            OneTime.SetActive(false);
        }

        Singleton<StartGameController>.Instance.ShowStairObject();
        LeanTween.value(this.gameObject, 0f, 1f, 1.0f).setOnUpdate((float value) => {
            SliderLoading.value = value;
        }).setOnComplete(() => {
            Singleton<StartGameController>.Instance.InitStartGameController();
            if (!string.IsNullOrEmpty(LocalStorage.UserName) && !ConstantData.IsChangeUserName) {
                MoveMainGame();
            }
        });
    }

    void MoveMainGame() {
        Singleton<PopupController>.Instance.BgWhiteFull.gameObject.SetActive(true);
        // A saved mute value of 0 turns that sound on.
        Singleton<SoundManager>.Instance.volume.IsSESound = (LocalStorage.MuteSE == 0);
        Singleton<SoundManager>.Instance.volume.IsBGSound = (LocalStorage.MuteBGM == 0);

        Loading.gameObject.SetActive(false);
        Singleton<StartGameController>.Instance.ShowHeaderAndFooter();
        LeanTween.moveLocalY(MainGame.gameObject, 0f, 3.0f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
            Singleton<PopupController>.Instance.BgWhiteFull.gameObject.SetActive(false);
        });
    }

    public void SaveUserName() {
        LocalStorage.UserName = InputName.text;
    }

    /// <summary>
    /// Empty input is ignored. A new player gets 5 tickets, 10 stones and 100 coins with sound on,
    /// and is signed up under the saved name.
    /// </summary>
    public void InputNameDone() {
        if (string.IsNullOrEmpty(InputName.text)) {
            return;
        }
        if (string.IsNullOrEmpty(LocalStorage.UserName)) { // Creat new game
            SaveUserName();
            LocalStorage.TicketMoney = 5;
            LocalStorage.StoneMoney = 10;
            LocalStorage.CoinMoney = 100;
            LocalStorage.MuteSE = 0;
            LocalStorage.MuteBGM = 0;
            LocalStorage.Notification = 1;
            LocalStorage.ModeRentUnit = 1;
            Singleton<SoundManager>.Instance.volume.IsSESound = true;
            Singleton<SoundManager>.Instance.volume.IsBGSound = true;
            Singleton<APINetwork>.Instance.SignUp(LocalStorage.UserName);
        }
        else if (!string.Equals(LocalStorage.UserName, InputName.text)) { // Change name not in new game
            // An unchanged name just enters the game.
            Singleton<APINetwork>.Instance.RenameUser(InputName.text);
            SaveUserName();
        }

        // The rename flag is cleared, so the next start logs in without asking for a name.
        ConstantData.IsChangeUserName = false;
        MoveMainGame();
    }

    public void ShowBlackBg() {
        // Fades the black background from alpha 0.8 to 0 over one second, then deactivates it.
        LeanTween.value(BlackBG.gameObject, 0.8f, 0f, 1.0f).setOnUpdate((float val) => {
            Color c = BlackBG.color;
            c.a = val;
            BlackBG.color = c;
        }).setOnComplete(() => {
            BlackBG.gameObject.SetActive(false);
        });
    }

    public void ShowImgHead() {
        // Fades the header image out over one second, then sets all graves back to the Light look.
        LeanTween.value(ImgHeader.gameObject, 1f, 0f, 1.0f).setOnUpdate((float val) => {
            Color c = ImgHeader.color;
            c.a = val;
            ImgHeader.color = c;
        }).setOnComplete(() => {
            Singleton<StartGameController>.Instance.ShowAgainColorAllGrave(GraveType.Light);
        });
    }
}

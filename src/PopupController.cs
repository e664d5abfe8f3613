/*
 * Central controller for the game's popup windows, kept alive across scene loads. Callers pick a
 * popup by passing an int cast from TYPE_POPUP to OpenOnePopupButton or OpenOnePopupNoButton. Each
 * open path first dims the screen and greys the footer and the first-enemy panel, then initialises
 * the chosen popup. CloseCurrentPopup reads AppMannager.CurrentMainPopup and the RoomShow,
 * LevelShow and Notification flags to find what is open, closes it and undoes the dimming.
 * AppMannager.CurrentMainPopup is shared state: 0 means no main popup, and PrepareCloseOnePopup
 * resets it to 0. The file also holds a small coin-reward popup that runs a callback when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PopupController : Singleton<PopupController> {

	/// <summary>
	/// BgBlack is the normal dimming layer and BgBlackFull the full-screen one; the open helpers
	/// show only one of them at a time.
	/// </summary>
	public Image BgBlack, BgBlackFull, BgWhiteFull;
    public RectTransform GraveParent;

    public HeaderController HeaderGame;
	public BuyStonePopup StonePopup;
	public SelectUnitController SelectUnitPopup;
	public RoomPopupController RoomPopup;
	public NotificationPopupController NotificationPopup;
	public TrapPopupController TrapPopup;
	public SalesPopupController SalesPopup;
	public ShowResultController ResultGamePopup;
	public RoomSelectPopupController RoomShow;
	public LevelShowController LevelShow;
	public GraveShowController GraveShow;
	public FooterController FooterGame;

	public StartGamePopupController StartPopup;
	public PetPopupController PetPopup;
	public PausePopupController PausePopup;
	public UnitFriendPopupController UnitFriendPopup;
	public PopupGetCoinRentUnit getCoinPopup;
	public WatcherController watcher;
	public Text TipInGame;
	
	public EnemyFirstController EnemyFirst;

	public GameObject Ending;
	public GameObject ListUnitEnding;

	public TutorialController tutorial;

	private UnitData TempUnit;

	public const float ACTIVE_TIME = 1f; 

    void Awake() {
		base.Awake ();
		// Keeps this controller and its popup references when a new scene loads.
		DontDestroyOnLoad (this);
	}

	public void ShowEnemyFirst(){
		// Picks the enemy with GetEnemyFirst and passes it to the first-enemy panel.
		EnemyFirst.InitEnemyFirst (GetEnemyFirst ());
	}

	/// <summary>
	/// During the tutorial before part 46, returns the fixed entry at index 8. Otherwise it finds
	/// the first ListEnemyStage row whose Stage matches the current stage, capped at 16, and whose
	/// Scene matches the current scene. It then returns Phase0's enemy, or Phase1's when Phase0 is
	/// 0 or less. Both values are 1-based, so Phase0 = 3 gives ListEnemyData[2]. With StageCurrent
	/// 20 the row with Stage 16 is used. If no row matches, the method falls back to index 0.
	/// </summary>
	public EnemyData GetEnemyFirst(){
		if (TutorialController.IsTutorial && LocalStorage.CurrentPartTutorial < 46) {
			return InputEnemyData.ListEnemyData [8];
		}
		for (int i = 0; i < Singleton<LoadJsonGameData>.Instance.ListEnemyStage.Count; i++) {
			if ((LocalStorage.StageCurrent < 16 ? LocalStorage.StageCurrent : 16) == Singleton<LoadJsonGameData>.Instance.ListEnemyStage[i].Stage && LocalStorage.SceneCurrent == Singleton<LoadJsonGameData>.Instance.ListEnemyStage[i].Scene) {
				EnemyStageData temp = Singleton<LoadJsonGameData>.Instance.ListEnemyStage [i];
				return temp.Phase0 > 0 ? InputEnemyData.ListEnemyData [temp.Phase0 - 1] : InputEnemyData.ListEnemyData [temp.Phase1 - 1];
			}
		}
		return InputEnemyData.ListEnemyData [0];
	}

	public void ShowBgBlack(bool isShow, bool rayCast = true){
		// The raycast flag decides whether the dim layer swallows taps on whatever lies beneath
		// it.
		BgBlack.raycastTarget = rayCast;
		BgBlack.gameObject.SetActive (isShow);
	}

	public void ShowBgBlackFull(bool isShow){
		BgBlackFull.gameObject.SetActive (isShow);
	}

	/// <summary>
	/// Opens a popup that belongs to a footer button, so no earlier popup is closed here. Each case
	/// dims the background, highlights footer button 0 to 7 in case order, and initialises the
	/// popup. The six trap cases share TrapPopup and differ only in the tab number 1 to 6.
	/// </summary>
	public void OpenOnePopupButton(int typePopup, TrapType typeTrap = TrapType.None, CallBack HandleWhenBuySuccess = null, bool isBuyStoneSucces = false, string nameSE = "window")
	{
		// CurrentMainPopup is set before the switch, so it holds typePopup even when no case
		// matches.
		Singleton<AppMannager>.Instance.CurrentMainPopup = typePopup;
        Singleton<SoundManager>.Instance.PlaySE(nameSE);

		// Stops a running tutorial-finish coroutine and hides the tutorial, so it cannot keep
		// running over the popup.
		if (Singleton<PopupController>.Instance.tutorial.finishTutorial != null) {
			StopCoroutine (Singleton<PopupController>.Instance.tutorial.finishTutorial);
			Singleton<PopupController>.Instance.tutorial.gameObject.SetActive (false);
		}

		Debug.Log ("Open popup");
		switch (typePopup) {
		case (int)PopupController.TYPE_POPUP.StonePopup:
			PrepareOpenOnePopup(false);	
			// The flag is cleared while the stone popup is open; CloseCurrentPopup sets it back to
			// true.
			Singleton<AppMannager>.Instance.IsShowBuyStonePopup = false;
			FooterGame.ShowOneButtonWhite(0);

            StonePopup.InitStonePopup(HandleWhenBuySuccess);
			break;
		case (int)PopupController.TYPE_POPUP.SettingPopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(1);
			SalesPopup.InitSalesPopup (SalePopupType.SaleSetting);
			break;
		case (int)PopupController.TYPE_POPUP.TrapAllTypePopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(2);

				TrapPopup.InitTrapPopup (1, typeTrap, HandleWhenBuySuccess, isBuyStoneSucces);
			break;
		case (int)PopupController.TYPE_POPUP.TrapLadderPopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(3);

				TrapPopup.InitTrapPopup (2, typeTrap, HandleWhenBuySuccess, isBuyStoneSucces);
			break;
		case (int)PopupController.TYPE_POPUP.TrapPitPopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(4);

				TrapPopup.InitTrapPopup (3, typeTrap, HandleWhenBuySuccess, isBuyStoneSucces);
			break;
		case (int)PopupController.TYPE_POPUP.TrapGolemPopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(5);
				TrapPopup.InitTrapPopup (4, typeTrap, HandleWhenBuySuccess, isBuyStoneSucces);
			break;
		case (int)PopupController.TYPE_POPUP.TrapPlantPopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(6);
				TrapPopup.InitTrapPopup (5, typeTrap, HandleWhenBuySuccess, isBuyStoneSucces);
			break;
		case (int)PopupController.TYPE_POPUP.TrapMushroomPopup:
			PrepareOpenOnePopup(false);
			FooterGame.ShowOneButtonWhite(7);
				TrapPopup.InitTrapPopup (6, typeTrap, HandleWhenBuySuccess, isBuyStoneSucces);
			break;
		}
	}

	/// <summary>
	/// Dims the screen before a popup opens. With showBlackFull it uses the full black layer and
	/// keeps the footer buttons white; otherwise it uses the tappable normal layer and greys all
	/// footer buttons. Both branches grey the first-enemy panel and show the header close button.
	/// CurrentMainPopup is not set here, so callers assign it themselves.
	/// </summary>
	public void PrepareOpenOnePopup(bool showBlackFull){
		if (showBlackFull) {
			ShowBgBlackFull (true);
			ShowBgBlack (false, true);
			FooterGame.ShowAllButtonWhite ();
        }
        else
        {
            ShowBgBlack(true, true);
            ShowBgBlackFull(showBlackFull);
            FooterGame.ShowAllButtonGray();
        }
        EnemyFirst.ShowGray (true);
        HeaderGame.ShowCloseBtn(true);

    }

    /// <summary>
    /// Same as PrepareOpenOnePopup, except the non-full branch leaves the footer buttons unchanged.
    /// Notifications can then appear over a footer popup without altering its button state.
    /// </summary>
    public void PrepareOpenPopupNotification(bool showBlackFull)
    {
        if (showBlackFull) {
            ShowBgBlackFull (true);
            ShowBgBlack (false, true);
            FooterGame.ShowAllButtonWhite ();
        }
        else
        {
            ShowBgBlack(true, true);
            ShowBgBlackFull(showBlackFull);
        }
        EnemyFirst.ShowGray(true);
        HeaderGame.ShowCloseBtn(true);
    }

    /// <summary>
    /// Opens a popup chosen by typePopup. Most parameters apply only to the RoomShow or Notification
    /// cases and are passed straight through.
    /// </summary>
    public void OpenOnePopupNoButton(int typePopup = 0, int indexRoom = 0, bool result = false, int roomID = 0, int unitID = 0, int unitLevel = 0, int unitExp = 0, CallBack revival = null,
                                    string unitNewName = "", int unitSearch = 0, int unitLevelSkill = 0, string tempNotification = "", string value = null, CallBack close = null, CallBack come = null,
                                    bool train = false, bool upSkill = false, bool share = false, int fontSize = 20, float lineSpacing = 1.3f, bool changePosCoin = false, float posY = 0.0f, bool ShowClose = true,
                                    bool ShowBlackFull = false, int coin = 0, int stone = 0, bool popupForRent = false, bool SEShowPopup = true, string nameSE = "window", float ReSizeX = 0.0f, float ReSizey = 0.0f)
    {

	    // The sound and the tutorial stop happen before the switch, so they run for every
	    // typePopup value, including the header and footer cases.
	    if (SEShowPopup)
	    {
            Singleton<SoundManager>.Instance.PlaySE(nameSE);
        }

	    if (Singleton<PopupController>.Instance.tutorial.finishTutorial != null) {
			StopCoroutine (Singleton<PopupController>.Instance.tutorial.finishTutorial);
			Singleton<PopupController>.Instance.tutorial.gameObject.SetActive (false);
        }

        Debug.Log ("Open popup");
        switch (typePopup) {
			case (int)PopupController.TYPE_POPUP.SelectUnitPopup:
				// CloseCurrentPopup runs first because its PrepareCloseOnePopup resets
				// CurrentMainPopup to 0. The case therefore assigns CurrentMainPopup after the
				// close; reversing that order would lose the new value.
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				SelectUnitPopup.InitSelectUnit ();
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.SelectUnitPopup;
				break;
			case (int)PopupController.TYPE_POPUP.SalePopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				SalesPopup.InitSalesPopup (SalePopupType.SaleBuy);
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.SalePopup;
				break;
			case (int)PopupController.TYPE_POPUP.ResultPopup:
				// Waits one second through a 0-to-1 tween before showing the result. The mode is
				// checked only when the tween completes, so if the game has returned to Prepair by
				// then, no result popup opens.
				LeanTween.value (gameObject, 0, 1, 1).setOnComplete (delegate() {
					if (AppMannager.Mode != PlayMode.Prepair) {
						CloseCurrentPopup ();
                        PrepareOpenOnePopup (ShowBlackFull);
						ResultGamePopup.InitShowResultGame (result);
						Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.ResultPopup;
					}
				});
				break;
			case (int)PopupController.TYPE_POPUP.RoomPopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				RoomPopup.InitRoomPopup (indexRoom);
				// PrepareOpenOnePopup has just made BgBlack tappable; turning that off here lets
				// touches pass through to what sits behind the room popup.
				Singleton<PopupController>.Instance.BgBlack.raycastTarget = false;
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.RoomPopup;
				break;
			case (int)PopupController.TYPE_POPUP.RoomShowPopup:
                // RoomShow and Notification open over the current popup without closing it. They
                // are tracked by their own AppMannager flags rather than CurrentMainPopup, so the
                // underlying main popup stays recorded.
                PrepareOpenOnePopup(ShowBlackFull);
				RoomShow.InitRoomShowPopup (roomID, unitID, unitLevel, unitExp, revival, unitNewName, unitSearch, unitLevelSkill, popupForRent);
				Singleton<AppMannager>.Instance.CurrentRoomShow = true;
				break;
			case (int)PopupController.TYPE_POPUP.LevelPopup:
				// The level popup neither closes anything nor dims the screen; only its flag
				// records that it is open.
				LevelShow.InitLevelPopup ();
				Singleton<AppMannager>.Instance.CurrentLevelShow = true;
				break;
			case (int)PopupController.TYPE_POPUP.NotificationPopup:
                PrepareOpenPopupNotification(ShowBlackFull);

				NotificationPopup.InitNotificationPopup (tempNotification, value, close, come, train, upSkill, share, fontSize, lineSpacing, changePosCoin, posY, ShowClose, coin, stone, ReSizeX, ReSizey);
				Singleton<AppMannager>.Instance.NotificationShow = true;
				break;
			case (int)PopupController.TYPE_POPUP.StartPopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				// PrepareOpenOnePopup greyed the first-enemy panel, and this line undoes that for
				// the start popup.
				EnemyFirst.ShowGray (false);
				StartPopup.InitStartPopup (close, come);
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.StartPopup;
				break;
			case (int)PopupController.TYPE_POPUP.PetPopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				PetPopup.InitPetPopup ();
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.PetPopup;
				break;
			case (int)PopupController.TYPE_POPUP.PausePopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				PausePopup.InitPausePopup ();
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.PausePopup;
				break;
			case (int)PopupController.TYPE_POPUP.UnitFriendPopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.UnitFriendPopup;
				UnitFriendPopup.InitUnitFriendPopup ();
				break;
			case (int)PopupController.TYPE_POPUP.WatcherPopup:
				CloseCurrentPopup ();
                PrepareOpenOnePopup (ShowBlackFull);
				watcher.InitWatcher ();
				Singleton<AppMannager>.Instance.CurrentMainPopup = (int)PopupController.TYPE_POPUP.WatcherPopup;
				break;
			case (int)PopupController.TYPE_POPUP.HeaderPopup:
				// The header and footer cases only initialise those bars and leave
				// CurrentMainPopup unchanged.
				HeaderGame.InitHeaderController ();
				break;
			case (int)PopupController.TYPE_POPUP.FooterPopup:
				FooterGame.InitFooterController ();
				break;
		}
	}

    /// <summary>
    /// Closes the overlay popups first, then the main popup recorded in CurrentMainPopup. The value
    /// is copied into temp at the start because every PrepareCloseOnePopup call resets it to 0.
    /// When temp is 0 there is no main popup, so each overlay branch undoes the dimming itself. The
    /// header and footer cases only hide their bar and leave CurrentMainPopup as it was.
    /// </summary>
    public void CloseCurrentPopup()
    {
        int temp = Singleton<AppMannager>.Instance.CurrentMainPopup;

        // Any in-game tip and the grave popup are hidden on every close, whatever popup was open.
        HideTipRevival();
        GraveShow.CloseGravePopup();
        if (Singleton<AppMannager>.Instance.CurrentRoomShow)
        {
            // Clears the replace and unit-selection modes that belong to the room-show popup.
            Singleton<AppMannager>.Instance.IsReplace = false;
            Singleton<AppMannager>.Instance.IsSelectUnit = false;
            Singleton<AppMannager>.Instance.CurrentRoomShow = false;

            if (temp == 0)
                PrepareCloseOnePopup();
            RoomShow.CloseRoomShowPopup();
        }
        if (Singleton<AppMannager>.Instance.CurrentLevelShow)
        {
            Singleton<AppMannager>.Instance.CurrentLevelShow = false;
            LevelShow.CloseLevelPopup();
        }
        if (Singleton<AppMannager>.Instance.NotificationShow)
        {
            Singleton<AppMannager>.Instance.NotificationShow = false;
            if (temp == 0)
                PrepareCloseOnePopup();
            NotificationPopup.CloseNotificationPopup();
        }
        if (temp == 0)
            PrepareCloseOnePopup();
        switch (temp)
        {
            case (int)PopupController.TYPE_POPUP.StonePopup:
                PrepareCloseOnePopup();
                Singleton<AppMannager>.Instance.IsShowBuyStonePopup = true;
                StonePopup.CloseBuyStonePopup();
                break;
            case (int)PopupController.TYPE_POPUP.SelectUnitPopup:
                PrepareCloseOnePopup();
                SelectUnitPopup.CloseSelectUnitPopup();
                break;
            case (int)PopupController.TYPE_POPUP.TrapAllTypePopup:
                PrepareCloseOnePopup();
                TrapPopup.CloseTrapPopup();
                break;
            case (int)PopupController.TYPE_POPUP.TrapLadderPopup:
                PrepareCloseOnePopup();
                TrapPopup.CloseTrapPopup();
                break;
            case (int)PopupController.TYPE_POPUP.TrapPitPopup:
                PrepareCloseOnePopup();
                TrapPopup.CloseTrapPopup();
                break;
            case (int)PopupController.TYPE_POPUP.TrapGolemPopup:
                PrepareCloseOnePopup();
                TrapPopup.CloseTrapPopup();
                break;
            case (int)PopupController.TYPE_POPUP.TrapPlantPopup:
                PrepareCloseOnePopup();
                TrapPopup.CloseTrapPopup();
                break;
            case (int)PopupController.TYPE_POPUP.TrapMushroomPopup:
                PrepareCloseOnePopup();
                TrapPopup.CloseTrapPopup();
                break;
            case (int)PopupController.TYPE_POPUP.RoomPopup:
                PrepareCloseOnePopup();
                RoomPopup.CloseRoomPopup();
                // Closing the room popup also calls StartGameController.ShowMaoForStartGame.
                Singleton<StartGameController>.Instance.ShowMaoForStartGame();
                break;
            case (int)PopupController.TYPE_POPUP.SalePopup:
                PrepareCloseOnePopup();
                SalesPopup.CloseSalesPopup();
                break;
            case (int)PopupController.TYPE_POPUP.SettingPopup:
                PrepareCloseOnePopup();
                SalesPopup.CloseSalesPopup();
                break;
            case (int)PopupController.TYPE_POPUP.ResultPopup:
                PrepareCloseOnePopup();
                ResultGamePopup.CloseResultPopup();
                break;
            case (int)PopupController.TYPE_POPUP.StartPopup:
                PrepareCloseOnePopup();
                StartPopup.CloseStartPopup();
                break;
            case (int)PopupController.TYPE_POPUP.PetPopup:
                PrepareCloseOnePopup();
                PetPopup.ClosePetPopup();
                break;
            case (int)PopupController.TYPE_POPUP.PausePopup:
                PrepareCloseOnePopup();
                PausePopup.ClosePausePopup();
                break;
            case (int)PopupController.TYPE_POPUP.UnitFriendPopup:
                PrepareCloseOnePopup();
                UnitFriendPopup.CloseUnitFriendPopup();
                break;
            case (int)PopupController.TYPE_POPUP.WatcherPopup:
                PrepareCloseOnePopup();
                watcher.gameObject.SetActive(false);
                break;
            case (int)PopupController.TYPE_POPUP.HeaderPopup:
                HeaderGame.ShowHeaderGame(false);
                break;
            case (int)PopupController.TYPE_POPUP.FooterPopup:
                FooterGame.ShowFooterGame(false);
                break;
        }
    }

	/// <summary>
	/// Reverses the open helpers: hides the close button and both dim layers, whitens the footer,
	/// un-greys the first-enemy panel and marks that no main popup is open. Calling it twice leaves
	/// the same state, which CloseCurrentPopup depends on when temp is 0.
	/// </summary>
	public void PrepareCloseOnePopup(){
		HeaderGame.ShowCloseBtn (false);

		ShowBgBlack (false, true);
		ShowBgBlackFull (false);
		FooterGame.ShowAllButtonWhite ();
		EnemyFirst.ShowGray (false);

		Singleton<AppMannager>.Instance.CurrentMainPopup = 0;
	}
		
	public void ShowAgainButtonFooter(){
		// Re-lights the trap button in the footer.
		FooterGame.LightButtonTrap ();
	}

	public void GoToUnitDie(){
		ResultGamePopup.GoToUnitDie ();
	}

	/// <summary>
	/// Sets the tip's text, font size and anchored position before showing it; HideTipRevival and
	/// each CloseCurrentPopup call hide it again.
	/// </summary>
	public void InitTip(string text, int fontSize, Vector2 pos){
		TipInGame.text = text;
		TipInGame.fontSize = fontSize; 
		TipInGame.GetComponent<RectTransform> ().anchoredPosition = pos;

		TipInGame.gameObject.SetActive (true); 
	}

	public void HideTipRevival(){
		TipInGame.gameObject.SetActive (false);
	}
}

/// <summary>
/// Small popup showing which unit earned coins for which user, plus the coin amount followed by
/// "$".
/// </summary>
public class PopupGetCoinRentUnit : MonoBehaviour
{

	public Text line1, rubi;
	public CallBack callback;
	public void InitPopup(string name_user, string name_unit, int number_coin, CallBack callBack)
	{
		// Builds the first line from the unit name and the user name with fixed Japanese text
		// around them.
		line1.text = name_unit + "が" + name_user + "の留守番で";
		rubi.text = number_coin + "$";
		callback = callBack;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Does nothing while no callback is stored, so the popup stays open. Otherwise it plays the
	/// tap sound, runs the callback and then hides itself.
	/// </summary>
	public void OnClick()
	{
		
		if (callback != null)
		{
            
            Singleton<SoundManager>.Instance.PlaySE("tap_1");
            callback();
            
            gameObject.SetActive(false);
		}
	}
}

/*
 * Drives the upgrade popup for one trap type. InitTrapPopup stores the purchase callback and the
 * one-based popup index, then looks up the trap data. SetViewTrapPopup reads the stored level,
 * prices the next level and refreshes the slots, texts and icon. Upgrades from levels 0 to 4 cost
 * coins; the upgrade from level 5 costs stones. A coin shortfall can be covered with stones at ten
 * coins per stone, and a stone shortfall opens the stone shop. Each successful purchase updates
 * the stored level and redraws the view.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TrapPopupView))]
public class TrapPopupController : MonoBehaviour {
	public PopupAnimation TrapAnimation;
	public TrapPopupView View;
	public UnlockController Unlock1;
	public UnlockController Unlock2;
	public UnlockController Unlock3;
	public UnlockController Unlock4;
	public UnlockController Unlock5;
	/// <summary>
	/// At this level no upgrade dialog opens, and SetLockTrap draws six slots, numbered 0 to 5.
	/// </summary>
	private const int MAX_TRAP_LEVEL = 6;
	private int indexTrap;
	private TrapData CurrentTrapData;
	private TrapType CurentTrapType;
	private int TrapPrice;
	private int LevelTrapCurrent;
	private CallBack HandleWhenBuySuccess;
	private bool IsShowAgain;

	public void InitTrapPopup (int typePopup, TrapType typeTrap, CallBack handleWhenBuySuccess, bool isShowAgain)
	{
		HandleWhenBuySuccess = handleWhenBuySuccess;
		IsShowAgain = isShowAgain;
		this.gameObject.SetActive (true);
		TrapAnimation.StartPopupAnimation ();
		HideUnlockAnimation ();
		// One-based index into ResourcesManager.TrapList for this popup's images.
		indexTrap = typePopup;

		CurentTrapType = typeTrap;
		CurrentTrapData = LoadJsonGameData.Instance.GetTrapByType (CurentTrapType);
		SetViewTrapPopup ();
	}

	public void SetViewTrapPopup () {

		LevelTrapCurrent = LocalStorage.GetCurrentLevelTrap (CurentTrapType);

		// The price is for the next level, so a trap at level 2 is priced at level 3.
		TrapPrice = LoadJsonGameData.Instance.GetPriceLevelOfTrap (CurrentTrapData, LevelTrapCurrent + 1);
		
		GetTextTrapPopup ();
		SetLockTrap ();
		View.SetImgAreLevel (ResourcesManager.Instance.TrapList [indexTrap - 1].AreLevel);
		View.SetTxtDecoyTitle (CurrentTrapData.TrapName);
		if (CurrentTrapData.TrapID == (int)TrapType.TrapRope) {
			View.SetTxtDecoyMessage ("敵の頭上にタライを落として足止め＋ダメージ");
		}
		else if (CurrentTrapData.TrapID == (int)TrapType.TrapBat) {
			View.SetTxtDecoyMessage ("敵に対して小ダメージを与える");
		}
		else if (CurrentTrapData.TrapID == (int)TrapType.TrapWall) {
			View.SetTxtDecoyMessage ("敵の足止めをする");
		}
		else if (CurrentTrapData.TrapID == (int)TrapType.TrapSaw) {
			View.SetTxtDecoyMessage ("魔物に装備して攻撃力を上げる");
		}
		else if (CurrentTrapData.TrapID == (int)TrapType.TrapShield) {
			View.SetTxtDecoyMessage ("魔物に装備して防御力を上げる");
		}
		else {
			View.SetTxtDecoyMessage ("魔物のＨＰを回復する");
		}
		View.SetImgDecoy (ResourcesManager.Instance.TrapList [indexTrap - 1].ListIconTrap);
	}

	public void GetTextTrapPopup () {
		if (LevelTrapCurrent == MAX_TRAP_LEVEL) {
			HideUnlockAnimation ();
		} else {
			HideUnlockAnimation ();
			// An upgrade is offered only while the trap level does not exceed the current stage.
			if (LevelTrapCurrent <= LocalStorage.StageCurrent) {
				ShowUnlockAnimation ();
				string nameTrapBuy = CurrentTrapData.TrapName + "を強化しますか？";
				// The suffix marks the currency: "$" for the stone-priced upgrade from level 5,
				// "#" for the coin upgrades.
				string PriceTrapBuy = TrapPrice + (LevelTrapCurrent == (MAX_TRAP_LEVEL - 1) ? "$" : "#");
				PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, nameTrapBuy, PriceTrapBuy, null, GoToYes, false, false, false, 20, 1.3f, false, 0, false, false, 0, 0, false, false);
				// When reopened after a purchase, the coin upgrade that was confirmed proceeds
				// straight to buying, once; the gem upgrade always waits for confirmation.
				if (IsShowAgain && LevelTrapCurrent < (MAX_TRAP_LEVEL - 1)) {
					IsShowAgain = false;
					GoToYes ();
				}
			}
		}
	}

	//check status of trap and lock
	public void SetLockTrap () {
		for (int i = 0; i < MAX_TRAP_LEVEL; i++) {
			// From stage 5 on, no slot is locked. Below stage 5, slots above the stage number are
			// locked and show no unlock marker. For example, at stage 2 and level 1, slots 0 and 1
			// are plain, slot 2 shows the marker, and slots 3 to 5 are locked.
			if (LocalStorage.StageCurrent >= 5) {
				View.ShowLock (i, false);
				if (i <= LevelTrapCurrent) {
					View.ShowUnlock (i, false);
				} else {
					View.ShowUnlock (i, true);
				}
			} else {
				if (i <= LocalStorage.StageCurrent) {
					View.ShowLock (i, false);
					if (i <= LevelTrapCurrent) {
						View.ShowUnlock (i, false);
					} else {
						View.ShowUnlock (i, true);
					}
				} else {
					View.ShowLock (i, true);
					View.ShowUnlock (i, false);
				}
			}
		}
	}

	public void HideUnlockAnimation () {
		Unlock1.HideObject ();
		Unlock2.HideObject ();
		Unlock3.HideObject ();
		Unlock4.HideObject ();
		Unlock5.HideObject ();
	}

	public void ShowUnlockAnimation () {
		// Level 1 plays Unlock1, up to level 5 playing Unlock5. Level 0 plays none, so every
		// marker stays hidden.
		switch (LevelTrapCurrent) {
		case 1:
			Unlock1.StartUnlockAnimation ();                            
			break;
		case 2:
			Unlock2.StartUnlockAnimation ();                            
			break;
		case 3:
			Unlock3.StartUnlockAnimation ();                            
			break;
		case 4:
			Unlock4.StartUnlockAnimation ();                            
			break;
		case 5:
			Unlock5.StartUnlockAnimation ();                            
			break;
		}
	}

	public void GoToYes () {
		if (LevelTrapCurrent < 5) {
			if (LocalStorage.CoinMoney < TrapPrice) {
				// The trailing numbers are the coins usable in whole tens and the stones needed
				// for the rest, computed the same way GoBuyCoin charges them.
				PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "不足分を魔石で購入しますか？", null, GetTextTrapPopup, GoBuyCoin, false, false, false, 20, 1.3f, false, 0, 
					true, false, (LocalStorage.CoinMoney / 10) * 10, TrapPrice / 10 - LocalStorage.CoinMoney / 10, false, true);
			} else {
				// Also requires the stage limit that GetTextTrapPopup checks. Otherwise nothing is
				// bought or charged.
				if (LevelTrapCurrent < 5 && LevelTrapCurrent <= LocalStorage.StageCurrent) {
					LocalStorage.CoinMoney -= TrapPrice;
					SoundManager.Instance.PlaySE ("buy");
					BuyTrapSuccess ();
				}
			}
		} else {
			if (LocalStorage.StoneMoney < TrapPrice) {
				PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", TrapPrice - LocalStorage.StoneMoney + "$", GetTextTrapPopup, GoToBuyStone, false, false, false, 20, 1.3f, false, 0, true, false, 0, 0, false, true);
			} else {
				LocalStorage.StoneMoney -= TrapPrice;
				SoundManager.Instance.PlaySE ("buy");
				BuyTrapSuccess ();
			}
		}
	}

	void BuyTrapSuccess () {
		LocalStorage.SetCurrentLevelTrap (CurentTrapType, 1);
		PopupController.Instance.HeaderGame.ShowNumberOfGame();
		SetViewTrapPopup ();
	}

	void GoBuyCoin () {
		// Each stone covers ten coins. For example, price 250 with 73 coins needs 25 - 7 = 18
		// stones.
		if ((TrapPrice / 10 - LocalStorage.CoinMoney / 10) > (LocalStorage.StoneMoney)) {
			PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.NotificationPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, "魔石が足りません！購入しますか？", (TrapPrice / 10 - LocalStorage.CoinMoney / 10).ToString() + "$", GetTextTrapPopup, GoToBuyStone, false, false, false, 20, 1.3f, false, 0, 
				true, false, 0, 0, false, true);
		} else {
			LocalStorage.StoneMoney -= (TrapPrice / 10 - LocalStorage.CoinMoney / 10);
			// Only whole tens of coins are spent, so 73 coins leaves 3.
			LocalStorage.CoinMoney -= (LocalStorage.CoinMoney / 10) * 10;
			SoundManager.Instance.PlaySE ("buy");
			BuyTrapSuccess ();
		}
	}

	public void GoToBuyStone () {
		PopupController.Instance.CloseCurrentPopup ();
		// The callback stored by InitTrapPopup is handed to the stone shop, so the caller decides
		// what happens after buying stones.
		PopupController.Instance.OpenOnePopupButton ((int)PopupController.TYPE_POPUP.StonePopup, TrapType.None, HandleWhenBuySuccess, false);
	}

	public void CloseTrapPopup () {
		this.gameObject.SetActive (false);
	}
}

/*
 * Runs the pet selection popup. InitPetPopup sets up five pet slots with their unlock conditions
 * and two tap callbacks, then hides the buy sub-popup. ShowPopupBuy opens a dialog with a price
 * and the accept and cancel buttons side by side. ShowPopupLock opens the same dialog with a kill
 * progress bar and only a centered cancel button. GoToAcceptBuy buys the pet with stone money, or
 * warns once and then opens the stone shop, which reopens this popup afterwards. IdPetSelect and
 * indexTap carry state between these taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetPopupController : MonoBehaviour {

    public PetController Pet1;
    public PetController Pet2;
    public PetController Pet3;
    public PetController Pet4;
    public PetController Pet5;
	public PopupAnimation PopupBuy;
    public GameObject AcceptBtn;
    public GameObject Cancel;
    public Text message;
    public Text price;
    public ProgressController progress;
    public int IdPetSelect;
	/// <summary>
	/// Horizontal button offsets: index 0 centers a lone button, while 1 and 2 place accept and
	/// cancel side by side.
	/// </summary>
	private float[] posBtn = {0, 55, -55}; 
	public PopupAnimation PetAnimation;

	public void InitPetPopup () {
        this.gameObject.SetActive (true);

        // Pet ids are one-based. These slots get zero stats and false, unlike the in-game pet in
        // GoToAcceptBuy, which gets computed hp, damage, defense, range and true.
        Pet1.InitPet (1, InputPetData.unlockCondition[0], ShowPopupBuy, ShowPopupLock, 0, 0, 0, 0, false);
        Pet2.InitPet (2, InputPetData.unlockCondition[1], ShowPopupBuy, ShowPopupLock, 0, 0, 0, 0, false);
        Pet3.InitPet (3, InputPetData.unlockCondition[2], ShowPopupBuy, ShowPopupLock, 0, 0, 0, 0, false);
        Pet4.InitPet (4, InputPetData.unlockCondition[3], ShowPopupBuy, ShowPopupLock, 0, 0, 0, 0, false);
        Pet5.InitPet (5, InputPetData.unlockCondition[4], ShowPopupBuy, ShowPopupLock, 0, 0, 0, 0, false);

		PetAnimation.StartPopupAnimation ();
		ShowPopupBuyObject (false);
	}

    public void ShowPopupBuy (int IdPet) {
        // Tapping the pet already owned only plays a tap sound and opens nothing.
        if (LocalStorage.IDPet != IdPet) {
            SoundManager.Instance.PlaySE ("window");
            SetPosMessage (1);
            IdPetSelect = IdPet;
            // Resetting indexTap means the next failed purchase shows the warning first, instead
            // of jumping straight to the shop.
            indexTap = 0;
            message.text = InputPetData.messagesBuy[IdPet - 1];
            price.text = "$" + InputPetData.prices[IdPet - 1];
            progress.gameObject.SetActive (false);
            price.gameObject.SetActive (true);
            AcceptBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(posBtn[1], AcceptBtn.GetComponent<RectTransform>().anchoredPosition.y);
            AcceptBtn.SetActive (true);
            Cancel.GetComponent<RectTransform>().anchoredPosition = new Vector2(posBtn[2], Cancel.GetComponent<RectTransform>().anchoredPosition.y);
			ShowPopupBuyObject (true);
        } else {
            SoundManager.Instance.PlaySE ("tap_1");
        }
    }

    public void ShowPopupLock (int IdPet) {
        SoundManager.Instance.PlaySE("window");
        SetPosMessage (1);
        message.text = InputPetData.messagesLock[IdPet - 1];
        // Shows kills so far against the kills this pet needs, both as plain text.
        progress.SetProgress (LocalStorage.NumberUnitSmallKill + "", InputPetData.unlockCondition[IdPet - 1] + "");
        price.gameObject.SetActive (false);
        progress.gameObject.SetActive (true);
        AcceptBtn.SetActive (false);
        Cancel.GetComponent<RectTransform>().anchoredPosition = new Vector2(posBtn[0], Cancel.GetComponent<RectTransform>().anchoredPosition.y);
        ShowPopupBuyObject (true);
    }

    int indexTap = 0;

    public void GoToAcceptBuy () {
        // Prices are indexed by the one-based IdPetSelect, so ShowPopupBuy must have set it first.
        if (LocalStorage.StoneMoney >= InputPetData.prices[IdPetSelect - 1]) {
            SoundManager.Instance.PlaySE ("buy");
            LocalStorage.StoneMoney -= InputPetData.prices[IdPetSelect - 1];
            // In debug pet mode no kills are spent. The flag is cleared right after, so it covers
            // a single purchase.
            LocalStorage.NumberUnitSmallKill -= AppMannager.Instance.IsDebugPet ? 0 : InputPetData.unlockCondition[IdPetSelect - 1];
            AppMannager.Instance.IsDebugPet = false;
            LocalStorage.IDPet = IdPetSelect;
            PopupController.Instance.HeaderGame.ShowNumberOfGame();
            // Stats scale by the current stage's row as percentages: hp uses column 0 and damage
            // column 1. For example, base hp 200 with a row value of 150 gives 300.
            StartGameController.Instance.PetObject.InitPet (IdPetSelect, 0, null, null, 
                                                        InputPetData.hps[IdPetSelect - 1] * InputPetData.DataLevelPet [LocalStorage.StageCurrent - 1][0] / 100f,
                                                        InputPetData.damges[IdPetSelect - 1] * InputPetData.DataLevelPet [LocalStorage.StageCurrent - 1][1] / 100f,
                                                        InputPetData.typeDefenses[IdPetSelect - 1], InputPetData.rangeAttacks[IdPetSelect - 1], true);
			StartGameController.Instance.MaoObject.View.BossIcon.MaoAnimator.Rebind ();
			GoToClosePetPopup ();
        } else {
			SoundManager.Instance.PlaySE("window");
            // The first tap with too little money rewrites the message. A second tap resets the
            // counter and opens the stone shop.
            if (indexTap == 0) {
                message.text = "魔石が足りません！購入しますか？";
                SetPosMessage (1);
                price.text = "$" + InputPetData.prices[IdPetSelect - 1];
                indexTap = 1;
            } else if (indexTap == 1) {
                indexTap = 0;
                GoToBuyStone ();
            }
        }
    }

    /// <summary>
    /// Only the price text moves; values other than 1 or 2 leave it where it is.
    /// </summary>
    void SetPosMessage (int numberLine) {
        if (numberLine == 1) {
            price.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        } else if (numberLine == 2) {
            price.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -5);
        }
    }


    void GoToBuyStone () {
        this.gameObject.SetActive (false);
        PopupController.Instance.CloseCurrentPopup ();
        // When the shop finishes, this callback reopens the pet popup so the player returns here.
        PopupController.Instance.OpenOnePopupButton ((int)PopupController.TYPE_POPUP.StonePopup, TrapType.None, () => {
            PopupController.Instance.OpenOnePopupNoButton ((int)PopupController.TYPE_POPUP.PetPopup, 0, false, 0, 0, 0, 0, null, string.Empty, 0, 0, string.Empty, null, null, null, false, false, false, 20, 1.3f, false, 0, true, true, 0, 0, false, true);
        },false);
    }

    public void ClosePetPopup () {
        this.gameObject.SetActive (false);
    }

    /// <summary>
    /// Closes through the popup controller, unlike ClosePetPopup, which only deactivates this
    /// object.
    /// </summary>
    public void GoToClosePetPopup () {
        PopupController.Instance.CloseCurrentPopup ();
    }

	public void GoToHidePopupBuy () {
		SoundManager.Instance.PlaySE ("tap_2");
		ShowPopupBuyObject (false);
	}

	public void ShowPopupBuyObject (bool isShow) {
		PopupBuy.gameObject.SetActive (isShow);
		if (isShow) {
			PopupBuy.StartPopupAnimation ();
		}
	}
}

/*
 * Drives a shop popup for buying stones. It fills the price and button labels from LocalStorage,
 * asks for confirmation through PopupController, and starts a consumable purchase through
 * IAPComboManager. The store result comes back to BuyProductSuccess, which credits
 * LocalStorage.StoneMoney, refreshes the header, and then either runs the caller's handler or
 * closes the popup. InitStonePopup must run first, because it stores that handler and resets the
 * tap counter that unlocks a one-time bonus of 5 stones.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyStonePopup : MonoBehaviour {
	public PopupAnimation StoneAnimation;
	public Text PriceStone01;
	public Text PriceStone02;
	public Text PriceStone03;
	public Text PriceStone04;

	public Text TextButton01;
	public Text TextButton02;
	public Text TextButton03;
	public Text TextButton04;

	public Image btnGetCoinBonus;
	
	/// <summary>
	/// Counts taps on the bonus button; TapBtn grants the bonus on the tap that finds the counter
	/// at 9. It is reset to 0 on open and by BuyProduct.
	/// </summary>
	public int numberTap;

	/// <summary>
	/// Set when the confirmation popup is built and read later by YesBuyRuby, so a purchase uses
	/// the product last chosen in BuyProduct.
	/// </summary>
	private string product_id;

	/// <summary>
	/// Optional caller handler. When it is null, YesBuyRuby plays the buy sound and
	/// BuyProductSuccess closes the current popup itself.
	/// </summary>
	private CallBack HandleWhenBuyStone;

	public void InitStonePopup(CallBack handleWhenBuyStone){
		
		HandleWhenBuyStone = handleWhenBuyStone;
		gameObject.SetActive (true);
		StoneAnimation.StartPopupAnimation ();
		ShowTextPrice ();
		ShowTextButton ();
		numberTap = 0;
		// The bonus button shows only while the stored flag is 0; TapBtn sets the flag to 1 once
		// the bonus is granted.
		if(LocalStorage.GetCoinBonus == 0){
			btnGetCoinBonus.gameObject.SetActive(true);
		}else{
			btnGetCoinBonus.gameObject.SetActive(false);
		}
	}

	public void ShowTextPrice(){
		PriceStone01.text = LocalStorage.GetStoneFromDiamonType (StoneType.Stone01)+"$";
		PriceStone02.text = LocalStorage.GetStoneFromDiamonType (StoneType.Stone02)+"$";
		PriceStone03.text = LocalStorage.GetStoneFromDiamonType (StoneType.Stone03)+"$";
		PriceStone04.text = LocalStorage.GetStoneFromDiamonType (StoneType.Stone04)+"$";

	}

	public void ShowTextButton(){
		TextButton01.text = "¥"+LocalStorage.GetJapanFromDiamonType (StoneType.Stone01);
		TextButton02.text = "¥"+LocalStorage.GetJapanFromDiamonType (StoneType.Stone02);
		TextButton03.text = "¥"+LocalStorage.GetJapanFromDiamonType (StoneType.Stone03);
		TextButton04.text = "¥"+LocalStorage.GetJapanFromDiamonType (StoneType.Stone04);
	}

	public void BuyProduct (int id){
		numberTap = 0;
		// The confirmation popup opens from the completion of a 0.01-second tween rather than
		// immediately.
		LeanTween.value (gameObject, 0, 1, 0.01f).setOnComplete (()=>{
			// id serves both as the StoneType value and as the index into the four-entry product
			// ID arrays, so it must be 0 to 3.
			string message = "魔石"+LocalStorage.GetStoneFromDiamonType((StoneType)id)+"個を¥"+LocalStorage.GetJapanFromDiamonType((StoneType)id)+"で購入しますか？";
			product_id = IAPComboManager.IosProdcutIDs[id];
			product_id = IAPComboManager.AndroidProdcutIDs[id];

			Singleton<PopupController>.Instance.OpenOnePopupNoButton(10,0,false,0,0,0,0,null,string.Empty, 0, 0, message, null, CancleBuyRuby,YesBuyRuby,false,false,false,21,1.3f,false,-132f,true);
		});
	}

	public void CancleBuyRuby(){
		Singleton<PopupController>.Instance.NotificationPopup.CloseNotificationPopup ();
	}

	public void YesBuyRuby(){

		if(HandleWhenBuyStone == null){
			Singleton<SoundManager>.Instance.PlaySE("buy");

		}

		// BuyProductSuccess receives the result together with the StoneType mapped back from the
		// product ID.
		Singleton<IAPComboManager>.Instance.PurchaseConsumable(product_id, BuyProductSuccess);
	}

	public void BuyProductSuccess(BuyItemStatus isSuccess, StoneType type){
		// Cancel only closes the current popup. Failed skips the credit but still goes through the
		// close and sale-popup steps below.
		if(isSuccess == BuyItemStatus.Cancle){
			Singleton<PopupController>.Instance.CloseCurrentPopup();
			
		}else{
			if(isSuccess == BuyItemStatus.Success){
				// Credits the stone count for the purchased type, the same figure the price labels
				// show.
				LocalStorage.StoneMoney = LocalStorage.StoneMoney + LocalStorage.GetStoneFromDiamonType(type);
				Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();

				if(HandleWhenBuyStone != null){
					HandleWhenBuyStone();
				}

			}

			// Runs for both Success and Failed: without a handler, the popup closes itself.
			if(HandleWhenBuyStone ==null){
				
				Singleton<PopupController>.Instance.CloseCurrentPopup();
			}

			// When a sale is waiting, popup 13 opens after any result other than Cancel.
			if(Singleton<AppMannager>.Instance.WaitSaleID != 0){
				Singleton<PopupController>.Instance.OpenOnePopupNoButton(13,0,false,0,0,0,0,null,string.Empty, 0, 0, string.Empty, null, null,null,false,false,false,20,1.3f,false,0,true);
			
			}
		}
	}

	public void TapBtn(){
		// Taps 1 to 9 only count up. The tenth tap since the last reset adds 5 stones, sets the
		// bonus flag and hides the button.
		if(numberTap < 9){
			numberTap = numberTap+1;
			Singleton<SoundManager>.Instance.PlaySE("tap_1");
		}else{
			Singleton<SoundManager>.Instance.PlaySE("buy");
			LocalStorage.GetCoinBonus = 1;
			LocalStorage.StoneMoney = LocalStorage.StoneMoney+ 5;
			Singleton<PopupController>.Instance.HeaderGame.ShowNumberOfGame();
			btnGetCoinBonus.gameObject.SetActive(false);
		}
	}

	public void CloseBuyStonePopup(){
		gameObject.SetActive (false);
	}


	
}

/*
 * Wraps an IAP plugin, which takes separate iOS and Android product lists, as a singleton; on
 * Awake it initialises the plugin and requests data for the four stone products. Purchases store
 * the caller's callback in BuyCallback. When the store answers, the callback gets a status and the
 * StoneType mapped from the product ID. Because the callback is read from the shared field at
 * completion time, a later purchase or ResetBuyCallback replaces the callback an earlier purchase
 * will call.
 */
using UnityEngine;

public class IAPComboManager : Singleton<IAPComboManager> {
	
	#region Attributes

	public const string ANDROID_IAB_KEY = "YOUR_ANDROID_IAB_PUBLIC_KEY";



	/// <summary>
	/// Ordered by stone type: entry 0 is Stone01 through entry 3 for Stone04, matching
	/// ConvertStringToEnumItemType.
	/// </summary>
	public static string[] IosProdcutIDs = new string[]{"demons_maseki_200", "demons_maseki_900", "demons_maseki_2000", "demons_maseki_6000"};
	public static string[] AndroidProdcutIDs = new string[]{"demons_maseki_200", "demons_maseki_900", "demons_maseki_2000", "demons_maseki_6000"};



	#endregion

	public BuyStoneCallBack BuyCallback;


	/// <summary>
	/// Runs the singleton base setup first, then initialises the plugin, then requests product
	/// data, in that order.
	/// </summary>
	private void Awake() {
		base.Awake();

		InitIAPCombo();
		RequestProductData();

	}

	#region IAP Methods

	public void InitIAPCombo() {
		IAP.init(ANDROID_IAB_KEY);
		
	}

	public void RequestProductData() {
		IAP.requestProductData(IosProdcutIDs, AndroidProdcutIDs, productList => {
			Debug.Log("Product list received");
			Prime31.Utils.logObject(productList);
		});
	}

	/// <summary>
	/// Only logs each restored product ID; nothing is credited here.
	/// </summary>
	public void RestoreTransactions() {
		IAP.restoreCompletedTransactions(productId => {
		
			Debug.Log("restored purchased product: " + productId);
		});
	}



	public void PurchaseConsumable(string product_id, BuyStoneCallBack callback) {
		BuyCallback = callback;
		IAP.purchaseConsumableProduct(product_id, (didSucceed, error) => {
			Debug.Log("purchasing product " + product_id + " result: " + didSucceed);

			// On failure, the callback gets Failed only if one is still set.
			if(!didSucceed) {
				Debug.Log("purchase error: " + error);
				if(BuyCallback!=null){
					BuyCallback(BuyItemStatus.Failed,ConvertStringToEnumItemType(product_id));
				}
			} else {
					BuyCallback(BuyItemStatus.Success,ConvertStringToEnumItemType(product_id));
					
			}
		});
	}

	/// <summary>
	/// Same flow as PurchaseConsumable, but through the plugin's non-consumable purchase.
	/// </summary>
	public void PurchaseNonConsumable(string product_id, BuyStoneCallBack callback) {
		BuyCallback = callback;
		IAP.purchaseNonconsumableProduct(product_id, (didSucceed, error) => {
			Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
			
			if(!didSucceed) {
				Debug.Log("purchase error: " + error);
				if(BuyCallback!=null){
					BuyCallback(BuyItemStatus.Failed,ConvertStringToEnumItemType(product_id));
				}
			} else {
				BuyCallback(BuyItemStatus.Success,ConvertStringToEnumItemType(product_id));
			}
		});
	}
	public void ResetBuyCallback(){
		BuyCallback = null;
	}

	/// <summary>
	/// Maps the four product IDs to stone types; any other string, including null, falls back to
	/// Stone01.
	/// </summary>
	public StoneType ConvertStringToEnumItemType(string product_id)
	{
		StoneType type = StoneType.Stone01;
		switch (product_id)
		{
		case "demons_maseki_200":
			type = StoneType.Stone01;
			
			break;
		case "demons_maseki_900":
			type = StoneType.Stone02;
			
			break;
		case "demons_maseki_2000":
			type = StoneType.Stone03;
			
			break;
		case "demons_maseki_6000":
			type = StoneType.Stone04;
			
			break;
		
		}
		return type;
	}


	#endregion
}

// Stand-in for the Prime31 IAP Combo plug-in (global IAP, IAPProduct, Prime31.Utils).
// Billing: a purchase answers unpaid (didSucceed false, an error text) unless a test's own call has set
// IAP.StandInPays to true. Nothing in the game, host or stand-ins sets it.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class IAPProduct {
	public string productId;
}

public static class IAP {
	// Set only by a test: when true, purchases succeed.
	public static bool StandInPays;

	public static void init(string androidPublicKey) {
	}

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler) {
		List<IAPProduct> products = new List<IAPProduct>();
		foreach (string sku in androidSkus) {
			IAPProduct product = new IAPProduct();
			product.productId = sku;
			products.Add(product);
		}
		completionHandler(products);
	}

	// Nothing was bought before, so nothing is restored and the handler is not called.
	public static void restoreCompletedTransactions(Action<string> completionHandler) {
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler) {
		Purchase(completionHandler);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler) {
		Purchase(completionHandler);
	}

	static void Purchase(Action<bool, string> completionHandler) {
		if (StandInPays) {
			completionHandler(true, null);
		} else {
			completionHandler(false, "purchase not paid");
		}
	}
}

namespace Prime31 {
	public static class Utils {
		public static void logObject(object obj) {
			Debug.Log(JsonConvert.SerializeObject(obj));
		}
	}
}

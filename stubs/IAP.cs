// Stand-in for the in-app billing plug-in: no store is here, so every purchase answers unpaid; only the tests'
// own call may set it to answer paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo ("Tests")]

public class IAPProduct
{
	public string productId;
}

public static class IAP
{
	internal static bool paid;

	public static void init (string publicKey) { Debug.Log ("IAP: init"); }

	/// <summary>Answers with one product for each Android SKU asked for.</summary>
	public static void requestProductData (string[] iosProductIds, string[] androidSkus, Action<List<IAPProduct>> completion) {
		completion (androidSkus.Select (s => new IAPProduct { productId = s }).ToList ());
	}

	public static void purchaseConsumableProduct (string productId, Action<bool> completion) {
		Debug.Log ("IAP: " + productId + (paid ? " paid" : " not paid"));
		completion (paid);
	}
}

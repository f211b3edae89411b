// Stand-ins for the in-app billing plug-in and the app-coin licence scanner. Billing starts
// fine but answers unpaid to a purchase or a restore; only a test's own call may set PaidForTest.
// The licence stand-in always refuses.
using System;
using UnityEngine;

public class InAppPurchaseManager
{
	static InAppPurchaseManager self;
	public static InAppPurchaseManager Instance { get { return self ?? (self = new InAppPurchaseManager()); } }

	/// <summary>A fresh app (Engine.Reset) starts unpaid.</summary>
	internal static void Forget() { self = null; }

	/// <summary>Unpaid unless a test sets it; the host never does.</summary>
	public bool PaidForTest;

	public void Init(string publicKey, Action onSuccess, Action<string> onFailure)
	{
		Debug.Log("[billing] ready");
		onSuccess();
	}

	public void BuyProduct(string productId, Action onSuccess, Action<string> onFailure, Action onCanceled)
	{
		Debug.Log("[billing] buy " + productId + ": " + (PaidForTest ? "paid" : "not paid"));
		if (PaidForTest) onSuccess(); else onFailure("payment declined");
	}

	public void RestoreTransactions(string productId, Action onSuccess, Action<string> onFailure)
	{
		Debug.Log("[billing] restore " + productId + ": " + (PaidForTest ? "paid" : "nothing to restore"));
		if (PaidForTest) onSuccess(); else onFailure("no purchase to restore");
	}
}

public class VelreBexManager
{
	static VelreBexManager self;
	public static VelreBexManager Instance { get { return self ?? (self = new VelreBexManager()); } }

	public void OpenWatermarkController(Action<bool> onResult)
	{
		Debug.Log("[licence] watermark not validated");
		onResult(false);
	}
}

// Stand-in for the Android in-app billing plug-in and its store, which answers unpaid: a purchase
// fails for its product, and a restore restores nothing.
using System;

public static class IABAndroid {
	public static void init(string publicKey) { Console.WriteLine("[billing] init"); }
	/// <summary>
	/// Every product fails here, raising purchaseFailedEvent before this call returns, where a real
	/// store answers later, after its own purchase dialog.
	/// </summary>
	public static void purchaseProduct(string productId) {
		Console.WriteLine("[billing] purchase " + productId + ": not paid");
		IABAndroidManager.failed(productId);
	}
	public static void restoreTransactions() {
		Console.WriteLine("[billing] restore: nothing bought");
		IABAndroidManager.restored();
	}
}

public static class IABAndroidManager {
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	internal static void failed(string productId) { if (purchaseFailedEvent != null) purchaseFailedEvent(productId); }
	internal static void restored() { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }
}

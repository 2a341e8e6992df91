/*
 * Bridges Android in-app billing callbacks to the game: it initializes IABAndroid, subscribes
 * handlers to IABAndroidManager's static events, and turns purchase outcomes into package state
 * and UI. Success, cancel, refund and failure each look up the package in ProductInfo by its
 * Android product id, set its Purchased flag, pop the current panel with UIPanelManager.MoveBack
 * and show a MessageBox. The object survives scene loads, so the subscriptions made in Start stay
 * until OnDisable removes them. When ProductInfo reports billing is off, Awake destroys the object
 * instead.
 */
using UnityEngine;
using System;

public class AndroidInApp : MonoBehaviour {
	protected void Awake() {
		if (!ProductInfo.Instance.isBilling) {
			Destroy(gameObject);
		}
	}
	
	protected void Start() {
		print ("!!!!!!!!!!!!!!!!!!!!!!!! AndroidInApp Start");
		
		// verify your public key
		IABAndroid.init( @"YOUR_BILLING_PUBLIC_KEY");
		
		// listen for any billing events you're interested in. All are optional!
		DontDestroyOnLoad( gameObject );
		
		// These are static events, so each += here must be matched by the -= in OnDisable, or the
		// handlers would stay attached after this component is gone.
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
	}
	
	protected void OnEnable() {
	}

	protected void OnDisable() {
		print ("!!!!!!!!!!!!!!!!!!!!!!!! AndroidInApp OnDisabled");
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
	}
	
	
	#region billing events
	
	void billingSupportedEvent( bool isSupported )
	{
		Debug.Log("billingSupportedEvent: " + isSupported);
	}
	
	void purchaseSignatureVerifiedEvent(string signedData, string signature) {
		Debug.Log ("purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
	}
	
	void purchaseSucceededEvent( string productId ) {
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!purchaseSucceededEvent: " + productId);
		
		// pack is captured by the closure below, so the same package is used when the user
		// confirms the message.
		var pack = ProductInfo.Instance.GetPackageByAndroidID(productId);
		pack.Purchased = true;
		UIPanelManager.instance.MoveBack();
		MessageBox.Find().Show("Thank you for your purchase!", "OK", () => {
			// The package's position in ProductInfo.packages becomes App.CurrentPackageIndex
			// before Levels is brought in; for example, a pack stored at packages[2] sets the
			// index to 2.
			var index = Array.IndexOf(ProductInfo.Instance.packages, pack);
			App.CurrentPackageIndex = index;
			UIPanelManager.instance.BringIn("Levels");
		});
	}
	
	void purchaseCancelledEvent( string productId ) {
		Debug.Log( "purchaseCancelledEvent: " + productId );
		// Cancel, refund and failure all clear Purchased for the product, so a pack that was
		// bought earlier reads as not purchased after a refund.
		ProductInfo.Instance.GetPackageByAndroidID(productId).Purchased = false;
		UIPanelManager.instance.MoveBack();
		MessageBox.Find().Show("Your purchase has been canceled.", "OK", null);
	}
	
	void purchaseRefundedEvent( string productId ) {
		Debug.Log( "purchaseRefundedEvent: " + productId );
		ProductInfo.Instance.GetPackageByAndroidID(productId).Purchased = false;
		UIPanelManager.instance.MoveBack();
		MessageBox.Find().Show("Your purchase has been refunded.", "OK", null);
	}
	
	void purchaseFailedEvent( string productId ) {
		Debug.Log( "purchaseFailedEvent: " + productId );
		ProductInfo.Instance.GetPackageByAndroidID(productId).Purchased = false;
		UIPanelManager.instance.MoveBack();
		MessageBox.Find().Show("Your purchase has been failed.", "OK", null);
	}
	
	/// <summary>
	/// Restore results are only logged, and no package state changes here.
	/// </summary>
	void transactionsRestoredEvent() {
		Debug.Log( "transactionsRestoredEvent" );
	}
	
	void transactionRestoreFailedEvent( string error ) {
		Debug.Log( "transactionRestoreFailedEvent: " + error );
	}

	#endregion
}

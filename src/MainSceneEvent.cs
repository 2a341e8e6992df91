/*
 * When the main scene starts, MainMenu is brought in first. Then either CallForAction is shown for
 * a pending demo prompt or a purchase question is asked for a pending App.showPurchase. Each flag
 * is cleared, so each prompt fires once.
 */
using UnityEngine;

public class MainSceneEvent : MonoBehaviour {
	protected void Start () {
		UIPanelManager.instance.BringIn("MainMenu");
		if (ProductInfo.Instance.isDemo && App.showCallForAction) {
			App.showCallForAction = false;
			UIPanelManager.instance.BringIn("CallForAction");
		} else if (App.showPurchase) {
			App.showPurchase = false;
			YesNoPanel.Find().Quest("Do you want to buy this levels pack?", res => {
				UIPanelManager.instance.MoveBack();
				if (res) {
					IABAndroid.purchaseProduct(App.CurrentPackage.androidID);
				}
			});
		} else {
			UIPanelManager.instance.BringIn("MainMenu");
		}
	}
}

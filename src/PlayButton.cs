/*
 * With a single package, Play selects it and opens the Levels panel directly, logging analytics;
 * otherwise it opens the Packages panel so the player can choose one.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	public void Execute () 
	{
		if(ProductInfo.Instance.packages.Length==1)
		{
			App.CurrentPackageIndex=0;
			GoogleAnaylitcs.trackButtonEvent("Play button","0");
			GoogleAnaylitcs.pageView("/Levels");
			UIPanelManager.instance.BringIn("Levels");
		}
		else
		{
			UIPanelManager.instance.BringIn("Packages");
			
		}
	}
}

/*
 * Logs an event with androidID and opens that app's store page. openRevmobGMG hands off to
 * FullScreenAd.revmobGMG.
 */
using UnityEngine;

public class GameLinkButton : MonoBehaviour 
{
	public string androidID;
	public string iosID;

    public GameLinkButton()
    {
    }
	public void Execute()
	{
		GoogleAnaylitcs.trackButtonEvent("GMG "+androidID + " button", "0");
		Application.OpenURL(string.Format("market://details?id={0}", androidID));
	}	
			
	public void openRevmobGMG()
	{
		FullScreenAd.revmobGMG();
	}
	
}

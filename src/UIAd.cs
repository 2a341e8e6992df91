/*
 * Show fills in the ad's title and image and brings its panel in. Open marks the ad clicked and
 * opens its link, and NoThanks marks it clicked. Cancel counts dismissals in player prefs and
 * marks the ad clicked on the third. Each of the three then moves the panel back.
 */
using UnityEngine;

public class UIAd : MonoBehaviour {

	public UIPanelBase panel;
	public AdItem item;
	public SpriteText title;
	public Renderer image;
	public void Show(AdItem item) 
	{
		this.item=item;
		title.Text=item.title;
		image.material.mainTexture=item.image;
		UIPanelManager.instance.BringIn(panel);
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	private void Open()
	{
		GoogleAnaylitcs.trackButtonEvent("Go Full Screen "+item.id,"0");
		item.Clicked=true;
		Application.OpenURL(item.linkUrl);
		UIPanelManager.instance.MoveBack();
		
	}
	
	private void NoThanks()
	{
		item.Clicked=true;
		UIPanelManager.instance.MoveBack();
	}
	
	private void Cancel()
	{
		GoogleAnaylitcs.trackButtonEvent("Cancel Full Screen "+item.id,"0");
		var cnt=PlayerPrefs.GetInt("AdNoClick"+item.id,0);
		cnt++;
		print ("cancel no. = "+cnt);
		// On the third cancel, Clicked is set instead of storing 3, so the saved count stays at 2.
		if(cnt==3)
		{
			print("change adNoCLick");
			item.Clicked=true;
		}
		else
		{
			PlayerPrefs.SetInt("AdNoClick"+item.id, cnt);
		}
		UIPanelManager.instance.MoveBack();
	}
}

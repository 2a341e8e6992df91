/*
 * Runs once per game start and counts launches in PlayerPrefs. On the first launch it offers the
 * control choice, on even counts it shows an ad, and on multiples of 5 it offers the rate-us
 * panel. Its public methods answer those panels: they save the control mode or the rating choice,
 * then move back or show the main menu.
 */
using UnityEngine;

public class ChoiseControl : MonoBehaviour 
{
	public UIPanelBase panel;
	public UIPanelBase panelRateUs;
	public UIAd ad;
	
	public ChoiseControl()
	{
	}
	
	protected void Start() 
	{
		// The counter runs 1, then 2, 3, 4, 5 and is reset to 1 at 5. The next launch is therefore
		// 2 again, so show runs only on the very first launch.
		int count = PlayerPrefs.GetInt("GameCount", 0);
		count++;
		print("game number " + count);

        if (count == 1)
        {
            Invoke("show", 0.1f);
        }

		if (count % 2 == 0)
		{			
			Ad.Instance.Get( item => {
				ad.Show(item);
			} );
		}
		
		if (count % 5 == 0)
        {
            Invoke("ShowRateUs", 0.1f);
            count = 1;
        }
        PlayerPrefs.SetInt("GameCount", count);
        PlayerPrefs.Save();
	}
	
    private void show()
    {
        SystemLanguage lang = Application.systemLanguage;
        
        if (lang == SystemLanguage.Russian || lang == SystemLanguage.Ukrainian)
        {
            UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
            panelManager.BringIn("MainMenu");
            print("langues supprt");
        }
        else
        {
            // The control choice is shown once. The flag is set before the panel appears, so later
            // first-launch paths go straight to MainMenu.
            if (PlayerPrefs.GetInt("choiseControl", 0) == 0)
            {
                PlayerPrefs.SetInt("choiseControl", 1);
                UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
                panelManager.BringIn(panel);
                print("show control choice");
            }
            else
            {
                UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
                panelManager.BringIn("MainMenu");
                print("show main menu already show choise control");
            }
        }        
    }

	public void Tilt()
	{
		UserPrefs.Buttons = false;		
		UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        panelManager.MoveBack();

		facebookQuestion();
	}
	
	public void Buttons()
	{
		UserPrefs.Buttons = true;
		UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        panelManager.MoveBack();
		
		facebookQuestion();
	}

	void facebookQuestion()
	{
		if (ProductInfo.Instance.isFacebook)
		{
			YesNoPanel.Find().Quest("Do you want connect to facebook?", delegate(bool res) 
			{
				// Setting Facebook.Enabled also logs in or out through the live Facebook instance.
				Facebook.Enabled = res;
			} );		
		}
	}
	
	public void RateNow()
	{
        PlayerPrefs.SetInt("RateUsDontShow", 1);
        Application.OpenURL("market://details?id=com.example.trialgame");
		UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        panelManager.BringIn("MainMenu");
	}
	
	public void DoNotRate()
	{		
		int count = PlayerPrefs.GetInt("RateUsNoCount", 0);
		count++;
		// The third refusal stops the panel for good, and the count itself is then no longer
		// saved.
		if (count == 3)
		{
			PlayerPrefs.SetInt("RateUsDontShow", 1);
		}
		else
		{
			PlayerPrefs.SetInt("RateUsNoCount", count);
		}
		
		UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        panelManager.BringIn("MainMenu");
	}
	
	public void DoNotRateAgain()
	{
		PlayerPrefs.SetInt("RateUsDontShow", 1);
		UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        panelManager.BringIn("MainMenu");
	}
	
	private void ShowRateUs()
    {
		if (PlayerPrefs.GetInt("RateUsDontShow", 0) == 0)
		{			
			UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        	panelManager.BringIn(panelRateUs);	
		}
		else
		{
			UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        	panelManager.BringIn("MainMenu");
		}
    }
}

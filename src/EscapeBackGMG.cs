/*
 * On Escape, logs analytics and moves back from the more-games panel through the parent
 * UIPanelManager.
 */
using UnityEngine;

public class EscapeBackGMG : MonoBehaviour 
{

    public EscapeBackGMG()
    {
    }
	protected void Start() 
	{
		useGUILayout = false;
	}
	
	protected void Update () 
	{
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {			
			print("back");
	        print("GMG back android");
            // Tracked even without a panel manager; the page view depends on one being found.
            GoogleAnaylitcs.trackButtonEvent("GMG back android button", "0");
	        UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(this);
	        if (panelManager)
	        {
                GoogleAnaylitcs.pageView("/MainMenu");
	            panelManager.MoveBack();	            
	        }
	    }
	}
	
	/// <summary>
	/// Sends the analytics events only, with no navigation.
	/// </summary>
	protected void Execute()   //for gui button
    {
        print("GMG back gui");
		GoogleAnaylitcs.trackButtonEvent("GMG back gui button", "0");        
		GoogleAnaylitcs.pageView("/MainMenu");
    }
}

/*
 * On Escape, logs analytics and leaves the options panel through the parent UIPanelManager.
 */
using UnityEngine;

public class EscapeBackOptions : MonoBehaviour 
{

    public EscapeBackOptions()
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
	        print("Options back android");
            // Tracked whatever the lookup finds; the page view depends on a panel manager being
            // present.
            GoogleAnaylitcs.trackButtonEvent("Options back android button", "0");
	        UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(this);
	        if (panelManager)
	        {
                GoogleAnaylitcs.pageView("/MainMenu");
	            panelManager.MoveBack();
	        }
	
	    }
	}
	
		/// <summary>
		/// Sends the analytics events only, without navigation.
		/// </summary>
		protected void Execute()   //for gui button
    {
        print("Options back gui");
		GoogleAnaylitcs.trackButtonEvent("Options back gui button", "0");
		GoogleAnaylitcs.pageView("/MainMenu");
    }
}

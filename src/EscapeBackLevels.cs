/*
 * On Escape, logs analytics and leaves the levels panel through the parent UIPanelManager.
 */
using UnityEngine;

public class EscapeBackLevels : MonoBehaviour 
{

    public EscapeBackLevels()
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
            print("levels back android");
            // Sent even when no panel manager is found; the page view only goes out with the move
            // back.
            GoogleAnaylitcs.trackButtonEvent("Levels back android button", "0");
	        UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(this);
	        if (panelManager)
	        {
                GoogleAnaylitcs.pageView("/MainMenu");
	            panelManager.MoveBack();	            
	        }
	    }
	}
	
	/// <summary>
	/// Sends the analytics events only, without moving back.
	/// </summary>
	protected void Execute()   //for gui button
    {
        print("info back gui");
		GoogleAnaylitcs.trackButtonEvent("Levels back gui button", "0");        
		GoogleAnaylitcs.pageView("/MainMenu");
    }
}

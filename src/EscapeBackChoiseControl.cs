/*
 * On Escape, logs analytics and leaves the control-choice panel through the parent UIPanelManager.
 */
using UnityEngine;

public class EscapeBackChoiseControl : MonoBehaviour 
{

    public EscapeBackChoiseControl()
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
            // The button event is sent even when no panel manager is found; the page view is sent
            // only with the move back.
            GoogleAnaylitcs.trackButtonEvent("Choise Control back android button", "0");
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
        print("GMG back gui");
		GoogleAnaylitcs.trackButtonEvent("Choise Control back gui button", "0");         
		GoogleAnaylitcs.pageView("/MainMenu");         
    }
}

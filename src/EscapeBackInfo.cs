/*
 * On Escape, logs analytics and leaves the info panel through the parent UIPanelManager.
 */
using UnityEngine;

public class EscapeBackInfo : MonoBehaviour 
{

    public EscapeBackInfo()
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
	        print("info back android");
            // Sent whether or not a panel manager exists; the page view goes out only when one
            // does.
            GoogleAnaylitcs.trackButtonEvent("Info back android button", "0");
	        UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(this);
	        if (panelManager)
	        {
                GoogleAnaylitcs.pageView("/MainMenu");
	            panelManager.MoveBack();
	        }
	    }
	}
	
	/// <summary>
	/// Logs analytics only; this method does not move back itself.
	/// </summary>
	protected void Execute()   //for gui button
    {
        print("info back gui");
		GoogleAnaylitcs.trackButtonEvent("Info back gui button", "0");        
		GoogleAnaylitcs.pageView("/MainMenu");
    }
}

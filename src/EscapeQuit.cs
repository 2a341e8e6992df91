/*
 * Asks, through the scene's YesNoPanel, whether to quit, on Escape or when Execute is called. The
 * answer is logged, and a yes quits the application.
 */
using UnityEngine;

public class EscapeQuit : MonoBehaviour 
{
    public EscapeQuit()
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
			Execute();
		}
	}
	
	public void Execute()
	{
		GoogleAnaylitcs.pageView("/Quit");
		GoogleAnaylitcs.trackButtonEvent("Quit button", "0");
	    YesNoPanel panel = (YesNoPanel)FindObjectOfType(typeof(YesNoPanel));
		// Without a YesNoPanel in the scene, only the analytics events are sent and the game keeps
		// running.
		if (panel)
		{
			panel.Quest(Strings.Get("Do you want to quit the game?"), res => {
				if (res)
				{
				    Application.Quit();
					GoogleAnaylitcs.trackButtonEvent("Quit yes button", "0");
				}
				else
				{
					GoogleAnaylitcs.trackButtonEvent("Quit no button", "0");
				}
			} );
		}
	}
}

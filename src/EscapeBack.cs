/*
 * On Escape, calls MoveBack on the nearest parent UIPanelManager; if there is none, the key does
 * nothing.
 */
using UnityEngine;

public class EscapeBack : MonoBehaviour 
{

    public EscapeBack()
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
	        UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(this);
	        if (panelManager)
	        {
	            panelManager.MoveBack();
	        }
	    }
	}
}

/*
 * Keeps a panel reference and, 0.1 seconds after Start, calls showCallForAction, whose body is
 * empty.
 */
using UnityEngine;

public class CallForAction : MonoBehaviour 
{
	public UIPanelBase panel;

    public CallForAction()
    {
    }
	protected void Start() 
	{
		Invoke("showCallForAction", 0.1f);
	}

	private void showCallForAction()
	{				
	}
}

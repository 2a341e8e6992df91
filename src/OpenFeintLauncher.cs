/*
 * Scores button that opens the OpenFeint dashboard. A coroutine checks every two seconds whether
 * the controller is active. When it is inactive, the button is moved far off screen and disabled;
 * when it is active, the button gets its original position back and is enabled.
 */
using UnityEngine;
using System.Collections;

public class OpenFeintLauncher : MonoBehaviour {

	UIButton button;
	// Use this for initialization
	protected void Start () 
	{
		useGUILayout=false;
		button = GetComponent<UIButton>();
		StartCoroutine(checkStatus());
	}
	
	public void Execute () 
	{
		GoogleAnaylitcs.pageView("/MainMenu/Scores");
		GoogleAnaylitcs.trackButtonEvent("Scores","0");
		// The dashboard is skipped on that one device model and when no controller instance
		// exists.
		if(SystemInfo.deviceModel != "samsung Galaxy Nexus" && OpenFeintController.Instance)
		{
			OpenFeintController.Instance.Dashboard();			
		}
	}
	
	private IEnumerator checkStatus()
	{
		var originalPos=transform.localPosition;
		while(true)
		{
			if(OpenFeintController.IsActive)
			{
				transform.localPosition=originalPos;
				button.enabled=true;
			}
			else
			{
				transform.localPosition=new Vector3(1000,-1000,1000);
				button.enabled=false;
			}
			yield return new WaitForSeconds(2);
		}
	}
}

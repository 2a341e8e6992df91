/*
 * Keeps one persistent Facebook component and stores whether the user wants Facebook in
 * PlayerPrefs. A second component, or any component when ProductInfo disables Facebook, is
 * destroyed in Awake. One second after Start the binding is set up, and it logs in or out to match
 * Enabled.
 */
using UnityEngine;
using System.Collections;

public class Facebook : MonoBehaviour 
{

	private static Facebook instance;
	
	public static bool Enabled
	{
		get
		{
			return PlayerPrefs.GetInt("facebook") == 1;
		}
		set
		{
			// Stored as 1 or -1; an unset key reads as 0, which, like -1, makes Enabled false.
			int val = 0;
			if (value) 
				val = 1; 
				else 
				val = -1;
				
			PlayerPrefs.SetInt("facebook", val);
			
			// With no live instance, the change is only saved and is applied at the next Start.
			if (instance)
			{
				instance.enableChanged();
			}
		}
	}
	
	public Facebook()
	{		
	}
	
	protected void Awake()
	{
		if (!instance && ProductInfo.Instance.isFacebook)
		{
			instance = this;	
			DontDestroyOnLoad(this);
		}
		else
		{
			print("Destroy facebook");
			Destroy(this);
		}
	}
	
	protected IEnumerator Start() 
	{
		print("facebook started");
		yield return new WaitForSeconds(1);
		
		if(ProductInfo.Instance.isFacebook)
		{
			FacebookBinding.init(ProductInfo.Instance.facebookID);
		}
		
		enableChanged();
	}
	
	private void enableChanged()
	{
		if (Enabled && ProductInfo.Instance.isFacebook)
		{
			FacebookBinding.login();
		}
		else
		{
			FacebookBinding.logout();
		}
	}
}

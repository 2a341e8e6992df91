/*
 * Options screen that mirrors stored settings onto toggle buttons and flips them when tapped. Each
 * tap handler inverts one preference, logs analytics and schedules updateButtons 0.2 seconds later
 * to resync every toggle from the stored values. The effects and music handlers also ask their
 * systems to refresh. The screen also hides the Facebook option in builds without it, asks before
 * erasing progress, and offers restoring purchases and unlocking all levels of the first package.
 */
using UnityEngine;
using System.Collections;

public class OptionsController : MonoBehaviour 
{
	public UIStateToggleBtn music;
	public UIStateToggleBtn effects;
	public UIStateToggleBtn facebook;
	public UIStateToggleBtn controls;
	public GameObject facebookLabel;
	
	// Use this for initialization
	protected void Start ()
	{
		useGUILayout=false;
		print("Options controller start");
		updateButtons();
	}
	
	protected void OnEnable()
	{
		// This runs on every enable, not only the first, so the Facebook check repeats each time
		// the screen is shown.
		StartCoroutine(checkFacebook());
	}
	
	private IEnumerator checkFacebook()
	{
		yield return new WaitForEndOfFrame();
		if(!ProductInfo.Instance.isFacebook)
		{
			facebookLabel.SetActiveRecursively(false);
			facebook.gameObject.SetActiveRecursively(false);
		}
	}
	
	private void updateButtons()
	{
		// State 1 shows on and state 0 shows off, the same for all four toggles.
		if(UserPrefs.Effects)
		{
			effects.SetToggleState (1);
		}
		else
		{
			effects.SetToggleState (0);
		}
		
		if(UserPrefs.MusicEnabled)
		{
			music.SetToggleState(1);
		}
		else
		{
			music.SetToggleState (0);
		}
		
		if(Facebook.Enabled)
		{
			facebook.SetToggleState(1);
		}
		else
		{
			facebook.SetToggleState (0);
		}
		
		if(UserPrefs.Buttons)
		{
			controls.SetToggleState (1);
		}
		else
		{
			controls.SetToggleState (0);
		}
	}
	
	public void ControlsTaped()
	{
		GoogleAnaylitcs.trackButtonEvent("Options controls button","0");
		UserPrefs.Buttons = UserPrefs.Buttons?false:true;
		if(UserPrefs.Buttons)
		{
			GoogleAnaylitcs.trackEvent("Changed to button control","0");
		}
		else
		{
			GoogleAnaylitcs.trackEvent("Changed to tilt control","0");
		}
		// updateButtons is invoked by its name as a string after a delay, so renaming that method
		// would silently stop the resync.
		Invoke("updateButtons",0.2f);
	}	
	
	public void EffectsTaped()
	{
		GoogleAnaylitcs.trackButtonEvent("Options effects button","0");
		UserPrefs.Effects = UserPrefs.Effects?false:true;
		if(UserPrefs.Effects)
		{
			GoogleAnaylitcs.trackEvent("Changed to effects control","0");
		}
		else
		{
			GoogleAnaylitcs.trackEvent("Changed to no effects control","0");
		}
		Invoke("updateButtons",0.2f);

		Effects.NeedUpdate();
	}
	
	public void MusicTapped()
	{
		GoogleAnaylitcs.trackButtonEvent("Options music button","0");
		UserPrefs.MusicEnabled = UserPrefs.MusicEnabled?false:true; 
		if(UserPrefs.MusicEnabled)
		{
			GoogleAnaylitcs.trackEvent("Changed to music control","0");
		}
		else
		{
			GoogleAnaylitcs.trackEvent("Changed to no music control","0");
		}
		Invoke("updateButtons",0.2f);
		Music.NeedUpdate();
	}
	
	public void FacebookTapped()
	{
		Facebook.Enabled = Facebook.Enabled?false:true;
		Invoke("updateButtons",0.2f);
	
	}
	
	public void RestoreTransactions()
	{
		IABAndroid.restoreTransactions();
	}
	
	public void EraseProgress()
	{
		GoogleAnaylitcs.trackButtonEvent("Options erase button","0");
		// The erase only happens in the callback when the player answers yes; a no answer only
		// logs.
		YesNoPanel.Find().Quest(
			Strings.Get("Do you want to delete all saved data?"),
			(res)=>
			{
				if(res)
				{
					GoogleAnaylitcs.trackButtonEvent("Options erase yes button","0");
					eraseData();
				}
				else
				{
					GoogleAnaylitcs.trackButtonEvent("Options erase no button","0");
				}
			});
	}
	
	public void UnlockAllLevels()
	{
		// Marks the last level index of package 0 as passed; with 10 levels, PassedLevel becomes
		// 9.
		ProductInfo.Instance.packages[0].PassedLevel=ProductInfo.Instance.packages[0].levels.Length-1;
	}
	
	void eraseData()
	{
		ProductInfo.Instance.Clear();
	}
}

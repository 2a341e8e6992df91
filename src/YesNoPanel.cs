/*
 * Confirmation dialog. Quest sets the question text, stores the callback and brings the panel in.
 * Yes or No moves the panel back, then calls the callback with true or false.
 */
using System;
using UnityEngine;

public class YesNoPanel : MonoBehaviour 
{
	public SpriteText text;
	public UIPanel panel;
	Action<bool> action;
	
	public static YesNoPanel Find()
	{
		return (YesNoPanel)FindObjectOfType(typeof(YesNoPanel));
	}
	// Use this for initialization
	protected void Start () 
	{
		useGUILayout=false;
		
	}
	
	public void Quest(string text,Action<bool> action)
	{
		this.text.Text = text;
		this.action=action;
		UIPanelManager.instance.BringIn(panel);
		
	}
	
	protected void OnDisable()
	{
		// A disabled panel keeps no callback, so each Quest must supply a new one.
		action=null;
	}
	
	public void Yes()
	{
		UIPanelManager.instance.MoveBack();
		if(action!=null)
		{
			action(true);
		}
	}
	
	public void No()
	{
		UIPanelManager.instance.MoveBack();
		if(action!=null)
		{
			action(false);
		}
	}
}

/*
 * Keyboard and gamepad focus for child controls, kept only on device models containing R800 or
 * Z1i; elsewhere the component removes itself at start. Arrow keys move focus through enabled
 * controls sorted top to bottom, then left to right, wrapping at the ends. Return or joystick
 * button 0 presses the focused control. The focused control is tinted red; the previous one is
 * given the plain tint again and a select sound plays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class XPPanel : MonoBehaviour 
{
	public AutoSpriteControlBase current;
	public AudioClip selectClip;
	// Use this for initialization
	protected void Start ()
	{
		if(!SystemInfo.deviceModel.Contains("R800") && 
			!SystemInfo.deviceModel.Contains("Z1i"))
		{
			Destroy(this);
			return;
		}
		
		focusNext(compareTransformXY);
	}
	
	protected void OnEnable()
	{
		// Half a second after enabling, current is cleared and then selected again, so its red
		// highlight is reapplied without playing the select sound.
		Invoke("selectCurrent",0.5f);
	}
	
	protected void OnButtonChanged()
	{
		// Focus is dropped, and its control tinted, so the rebuilt list starts from its first item.
		selectButton(null);
		focusNext(compareTransformXY);
	}
	
	void selectCurrent()
	{
		var work=current;
		current=null;
		selectButton(work);
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		// Right and Down both step forward, and Left and Up both step back, through one shared
		// ordering.
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			focusNext(compareTransformXY);
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			focusNext(compareTransformXY);
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			focusNext(compareTransformXYMinus);
		}
		
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			focusNext(compareTransformXYMinus);
		}
		
		if(current)
		{
			if (Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown("joystick button 0")) 
			{
				print("activate");
				current.OnInput(new POINTER_INFO(){evt=POINTER_INFO.INPUT_EVENT.PRESS});
   			}
   		}
		
	}
	
	private int compareTransformXY(Transform a,Transform b) 
	{
		var ap=a.position;
		var bp=b.position;
		// Negated so that higher y comes first; equal y falls back to ascending x. For example,
		// (0,5) sorts before (3,2), and (1,2) before (3,2).
		var res= -Comparer.Default.Compare(ap.y,bp.y);
		if(res==0)
		{
			res= Comparer.Default.Compare(ap.x,bp.x);
		}
		return res;
	}
	
	private int compareTransformXYMinus(Transform a,Transform b) 
	{
		// Reversing the whole comparison makes the next item in the reversed list the previous
		// item in the forward one.
		return -compareTransformXY(a,b);
	}
	
	protected void focusNext(Comparison<Transform> comparison)
	{
		var list =new List<Transform>();
		foreach(var b in GetComponentsInChildren<AutoSpriteControlBase>())
		{
			// Only controls that are enabled and accept input can take focus.
			if(b.enabled && b.controlIsEnabled)
			{
				list.Add(b.transform);
			}
		}
		
		
		list.Sort(comparison);
		
		Transform item = null;
		
		if(current)
		{
			item=current.transform;
		}
		
		var next=getItemAfter(list,item);
		if(next)
		{
			selectButton(next.GetComponent<AutoSpriteControlBase>());
		}	
		
	}
	
	private Transform getItemAfter(List<Transform> list,Transform item)
	{
		if(list.Count==0)
		{
			return null;
		}
		if(item==null)
		{
			return list[0];
		}
		var index=list.IndexOf(item);
		// With no focus, the list starts at its first item; a focus that is missing from the list,
		// or sits on the last item, wraps to the first.
		if (index==-1||index==list.Count-1) 
		{
			return list [0];
		}
		
		return list [index+1];
		
	}
	
	
	void selectButton(AutoSpriteControlBase button)
	{
		bool hasPrev=false;
		if(current)
		{
			hasPrev=true;
			var c=new Color(211.0f/255,129.0f/255,40.0f/255);
			current.SetColor(c);
			if(current.spriteText)
			{
				current.spriteText.SetColor(c);
			}
		}
		current=button;
		if(current)
		{
			print("select"+button.gameObject.name);
			current.SetColor(Color.red);
			if(current.spriteText)
			{
				current.spriteText.SetColor(Color.red);
			}
			// The sound plays only when focus moves from one control to another, not on the first
			// selection.
			if(hasPrev)
			{
				Effects.PlayClipAtPoint(selectClip,Vector3.zero);
			}
		}
	}
}

/*
 * Plays animation reactions. Waving crossfades to the start clip and plays a random sound, Glade
 * to the glade clip, and a cheat to the dance clip when one is set. Each then queues the stand
 * clip so she returns to idle.
 */
using System;
using UnityEngine;

public class Girl : MonoBehaviour 
{
    public string danceClip;
    public AudioClip[] clips;
    public string stayClip = "stand";
    public string startClip = "start";
    public string gladeClip = "glade";
    
	public void Start()
	{
		useGUILayout = false;
	}
	
    public void Waved()
    {
        animation.CrossFade(startClip, 0.1f);
        animation.CrossFadeQueued(stayClip);
        Effects.PlayClipAtPoint(clips, transform.position);
    }
    
    public void Glade()
    {
        animation.CrossFade(gladeClip, 0.1f);
        animation.CrossFadeQueued(stayClip);
    }
    
    protected void OnCheat()
    {
        if (!String.IsNullOrEmpty(danceClip))
        {
            animation.CrossFade(danceClip, 0.1f);
            animation.CrossFadeQueued(stayClip);
        }
    }
}

/*
 * Plays the object's animation clips in random order without end, waiting one clip's length before
 * picking the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AnimatedRider : MonoBehaviour 
{
	public AnimatedRider()
	{		
	}
	
	protected void Start() 
	{
		useGUILayout = false;
		StartCoroutine(animate());
	}

    IEnumerator animate()
    {
        List<AnimationState> states = new List<AnimationState>();
        foreach (AnimationState state in animation)
        {
            states.Add(state);
        }

        while (true)
        {
            AnimationState state = null;

            // Picks again while the chosen state is already enabled, so the running clip is not
            // restarted; with one clip it is taken at once.
            do
            {
                state = states[UnityEngine.Random.Range(0, states.Count)];
            } while (state.enabled && states.Count > 1);

            print("start animation " + state.name);
            animation.Play(state.name);
            yield return new WaitForSeconds(state.length);
        }
    }
}

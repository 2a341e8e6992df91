/*
 * When a target is set, any collider entering this trigger starts the target's Die and removes the
 * trigger object.
 */
using UnityEngine;

public class DestroyableTrigger : MonoBehaviour 
{
	public Destroyable target;
	protected void OnTriggerEnter(Collider coll)
	{
		if(target)
		{
			print("OnTriggerEnter");
			target.StartCoroutine("Die");
			Destroy(gameObject);
		}
	}
}

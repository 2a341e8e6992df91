using UnityEngine;
using System.Collections;

public class ExplosiveActivator : MonoBehaviour 
{
	
	public Explosive target;
	public float sleepTimer=5.0f;
    /// <summary>
    /// Any entering collider starts the countdown; after sleepTimer seconds the target explodes, if it
    /// has not already.
    /// </summary>
    protected IEnumerator OnTriggerEnter(Collider coll)
	{
		yield return new WaitForSeconds(sleepTimer);
		if (target) {
			target.Explode();
		}
		Destroy(gameObject);
	}
}

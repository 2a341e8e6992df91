/*
 * Plays a random hit clip at the first contact when impactForceSum exceeds 3, that is a squared
 * size over 9. Layer 8 objects and contacts on colliders listed in ignores are skipped.
 */
using System;
using UnityEngine;

public class Hit : MonoBehaviour {
	public AudioClip[] hit;
	public Collider[] ignores;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void OnCollisionEnter(Collision coll) {
		if (coll.gameObject.layer == 8) return;
		if (coll.impactForceSum.sqrMagnitude> 9)
            if (ignores == null || Array.IndexOf(ignores, coll.contacts[0].thisCollider) == -1)
    			SoundQueue.PlayClipAtPoint(hit[UnityEngine.Random.Range(0, hit.Length)], coll.contacts[0].point);
	}
}

/*
 * Breaks an object apart when a collision from a masked layer is hard enough, or when Die is
 * started from outside. Die runs once, after an optional delay. It then unparents the object,
 * strips its colliders, spawns particle effects and a sound, and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Destroyable : MonoBehaviour 
{
	public float impactForceSum=1;
	public LayerMask mask=-1;
	public float timer;
	public ParticleEmitter[] emitters;
	public AudioClip[] dieClips;
	
	bool died;
	
	// Use this for initialization
	protected void Start () 
	{
		
	}
	
	protected void OnCollisionEnter(Collision collision) 
	{
        
		// Layer test: bit N of the mask must be set for a collider on layer N; the default -1 sets
		// every bit, so every layer passes.
		if(((1 << collision.gameObject.layer) & mask.value) > 0) 
		{
			// Only the part of the summed impact along the first contact normal counts toward
			// breaking.
			var impactForce=Vector3.Project(collision.impactForceSum,collision.contacts[0].normal);
			
			// Squared lengths are compared to skip a square root; with the default threshold of 1,
			// a projected impact longer than 1 starts Die.
			if(impactForce.sqrMagnitude>impactForceSum*impactForceSum)
			{
				StartCoroutine(Die());
			}
			
        }
    }
	
	public IEnumerator Die()
	{
		// The died flag makes later starts, from collisions or triggers, do nothing after the
		// first.
		if(!died)
		{
			died=true;
			if(timer>0)
			{
				yield return new WaitForSeconds(timer);
			}
		var trans=this.transform;
		trans.parent=null;
		
		var colliders=gameObject.GetComponentsInChildren<Collider>();
		foreach(var collider in colliders)
		{
			Destroy(collider);
		}
		
		
		foreach(var emitter in emitters)
		{
			var emitterFilter=emitter.GetComponent<MeshFilter>();
			// Emitters that carry a MeshFilter are cloned once per child mesh and given that mesh,
			// so particles come from each piece. Other emitters get one clone at the object's
			// position that keeps emitting.
			if(emitterFilter)
			{
				var filters=gameObject.GetComponentsInChildren<MeshFilter>();
				foreach(var filter in filters)
				{
					var e=(ParticleEmitter)Instantiate(emitter);
					var t=e.transform;
					t.parent=filter.transform;
					t.localScale=Vector3.one;
					t.localPosition=Vector3.zero;
					t.localRotation=Quaternion.identity;
					var f=e.GetComponent<MeshFilter>();
					f.sharedMesh=filter.sharedMesh;
					e.Emit();
					e.emit=false;
					e.Detach();
					
				}
			}
			else
			{
				var e=(ParticleEmitter)Instantiate(emitter);
				var t=e.transform;
				t.position=trans.position;
				e.emit=true;
			}
		}
		
		
		
			Effects.PlayClipAtPoint(dieClips,trans.position);
			Destroy(gameObject);
		}
		
	}
	
}

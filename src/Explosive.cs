/*
 * Explosive that blows up on a hard collision, or after a short random delay when a nearby blast
 * sends it Fall. Explode spawns a detached particle burst and a sound and pushes every rigidbody
 * within 5 units. Unless dontDie is set, it also tells those objects to Fall.
 */
using UnityEngine;
using System.Collections;

public class Explosive : MonoBehaviour 
{
	public float power=1000;
	public ParticleEmitter emitterSource;
	public AudioClip[] clips;
	public bool dontDie;
	
	// Use this for initialization
	protected void Start ()
	{
		gameObject.isStatic=false;
	}
	
	protected void OnCollisionEnter(Collision coll)
	{
		// 16 is 4 squared, so a summed impact longer than 4 explodes it.
		if(coll.impactForceSum.sqrMagnitude>16)
		{
			Explode();
		}
	}

	bool failed;
	
	protected IEnumerator Fall()
	{
		if(!failed)
		{
			// The flag makes chained blasts schedule only one delayed explosion per object.
			failed=true;
			yield return new WaitForSeconds(Random.Range(0.4f,1));
			Explode();
		}
	}
	
	public void Explode()
	{
		var trans=transform;
		var emitter=(ParticleEmitter)Instantiate(emitterSource,trans.position,Quaternion.identity);
		emitter.Emit();
		emitter.Detach();
		Effects.PlayClipAtPoint(clips,trans.position);
		foreach(var coll in Physics.OverlapSphere(trans.position,5.0f))
		{
			if(!dontDie)
			{
				coll.SendMessageUpwards("Fall",SendMessageOptions.DontRequireReceiver);
			}
			var r=coll.rigidbody;
			if(r)
			{
				r.AddExplosionForce(power,trans.position,5);
			}
		}
		Destroy(gameObject);
	}
}

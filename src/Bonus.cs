/*
 * Collectible that bobs and spins while visible; when any collider enters its trigger, it notifies
 * the shared controller, plays a sound and a detached particle burst at its position, then
 * destroys its object.
 */
using UnityEngine;
using System.Collections;

public class Bonus : MonoBehaviour
{
	
	public AudioClip clip;
	public ParticleEmitter emitterSource;
	
	Transform _transform;
	Vector3 origin;
	// Use this for initialization
	protected void Start ()
	{
		_transform=transform;
		origin=_transform.position;
	}
	
	public void Apply()
	{
		Controller.sharedController.OnBonus();
		Effects.PlayClipAtPoint(clip,_transform.position);
		var emitter=(ParticleEmitter)Instantiate(emitterSource,_transform.position,Quaternion.identity);
		emitter.Emit();
		emitter.Detach();
		Destroy(gameObject);
	}
	
	protected void OnTriggerEnter(Collider coll)
	{
		Apply();
	}
	
	protected void OnBecameVisible()
	{
		StartCoroutine(animate());
	}
	
	protected void OnBecameInvisible()
	{
		StopAllCoroutines();
	}
	
	IEnumerator animate()
	{
		while(true)
		{
			// The offset is taken from the position saved at start, so the height swings 0.3 units
			// either way with a period of pi seconds, while the yaw turns 50 degrees per second.
			_transform.position=origin+new Vector3(0, Mathf.Sin(Time.time*2)*0.3f,0);
			_transform.eulerAngles=new Vector3(0,Time.time*50,0);
			yield return new WaitForEndOfFrame();
		}
	}
}

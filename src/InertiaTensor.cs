/*
 * Overwrites the attached rigidbody's inertia tensor at start with the value set on this
 * component.
 */
using UnityEngine;

public class InertiaTensor : MonoBehaviour {

	public Vector3 inertiaTensor;
	
	protected void Start ()
	{
		useGUILayout=false;
		rigidbody.inertiaTensor=inertiaTensor;
	}
}

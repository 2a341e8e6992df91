/*
 * Holds a target transform and private state but defines no methods, so it does nothing by itself.
 */
using UnityEngine;

public class Offset : MonoBehaviour 
{
	public Transform target;
	
	Transform _transform;
	
	Vector3 offset;
	
}

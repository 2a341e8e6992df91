/*
 * Captures the world rotation at Start and reapplies it each frame, so parent rotation never turns
 * this object.
 */
using UnityEngine;

public class KeepRotation : MonoBehaviour 
{
	Quaternion rotation;

    public KeepRotation()
    {
    }
	protected void Start() 
	{
		useGUILayout = false;
		rotation = transform.rotation;
	}
	
	protected void Update() 
	{
		transform.rotation = rotation;
	}
}

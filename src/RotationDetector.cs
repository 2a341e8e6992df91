/*
 * Counts full turns of this object by summing the angles between successive frame rotations. Each
 * 360 degrees counts one loop and passes the running count to Controller.sharedController.Flip,
 * while maxLoops keeps the highest count seen. Reset ends a run.
 */
using UnityEngine;

public class RotationDetector : MonoBehaviour
{
	public int loops;
	public int maxLoops;

	private float angle;
	private Transform _transform;
	private Quaternion prev;
	private Quaternion reset;
		
	protected void Start ()
	{
		useGUILayout = false;
		_transform = transform;
		prev = reset = _transform.rotation;
	}

	protected void Update ()
	{
		Quaternion current = _transform.rotation;
		// Quaternion.Angle is unsigned, so angle only grows with any rotation.
		angle += Quaternion.Angle (prev, current);
		prev = current;
		if (angle > 360f) {
			loop ();
			// Subtracting keeps the overshoot; for example, 365 counts one loop and carries 5
			// degrees.
			angle -= 360f;
		  	maxLoops = Mathf.Max (maxLoops, loops);
		} else if (angle < -360f) {
			loop ();
			angle += 360f;
		  	maxLoops = Mathf.Max (maxLoops, loops);
		}
	}
	
	private void loop ()
	{
		loops++;
		if (Controller.sharedController) {
			Controller.sharedController.Flip (loops);
		}
	}
	
	public void Reset ()
	{
		// A partial turn above 270 degrees counts only toward maxLoops, since loops is then
		// cleared.
		if (angle > 270) {
			loops++;
		} else if (angle < -270) {
			loops++;
		}
		
		maxLoops = Mathf.Max (maxLoops, loops);
		angle = 0;
		// The next frame measures from the starting rotation.
		prev = reset;
		loops = 0;
	}
}

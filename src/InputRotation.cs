/*
 * Spins the rigidbody about the vertical axis. Only the first touch is checked: if it is moving it
 * adds torque of its x delta divided by 20, so 40 pixels gives 2. With no touches a constant -0.01
 * torque applies.
 */
using UnityEngine;

public class InputRotation : MonoBehaviour {
	Rigidbody body;
	
	// Use this for initialization
	protected void Start () {
		body = rigidbody;
		useGUILayout = false;
	}
	
	protected void FixedUpdate() {
		foreach (var touch in Input.touches) {
			if (touch.phase == TouchPhase.Moved) {
				body.AddTorque(new Vector3(0, touch.deltaPosition.x/20f, 0));
			}
			return;
		}
		body.AddTorque(new Vector3(0, -0.01f, 0));
	}
}

using UnityEngine;

/// <summary>
/// The bike: throttle spins the rear wheel and drives the bike along the track; drag brakes.
/// </summary>
public class Bike : MonoBehaviour {
	public Rigidbody rearWheel;
	public float acceleration = 6;
	public float maxSpeed = 12;
	public float brake = 3;
	public float wheelRadius = 0.3f;
	public float throttle;
	public bool drag;
	public bool grounded;
	Rigidbody body;

	protected void Start() {
		useGUILayout = false;
		body = rigidbody;
	}

	protected void FixedUpdate() {
		grounded = false;
		foreach (RaycastHit hit in Physics.RaycastAll(rearWheel.transform.position, -Vector3.up, wheelRadius + 0.05f)) {
			if (!hit.collider.isTrigger && !hit.collider.rigidbody) grounded = true;
		}
		// The track runs along z.
		float speed = body.velocity.z;
		if (throttle > 0 && speed < maxSpeed) {
			body.AddForce(Vector3.forward * acceleration * throttle * body.mass);
		}
		if (drag) {
			body.velocity *= 1 - brake * Time.deltaTime;
		}
		rearWheel.angularVelocity = new Vector3(speed / wheelRadius + throttle * 10, 0, 0);
	}
}

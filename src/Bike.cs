using UnityEngine;

/// <summary>
/// The bike: throttle spins the rear wheel and drives the bike along the track; drag brakes. While
/// the rear wheel is on the ground, the turns counted for loops start again.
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
	RotationDetector rotationDetector;

	protected void Start() {
		useGUILayout = false;
		body = rigidbody;
		rotationDetector = GetComponent<RotationDetector>();
	}

	protected void FixedUpdate() {
		grounded = false;
		foreach (RaycastHit hit in Physics.RaycastAll(rearWheel.transform.position, -Vector3.up, wheelRadius + 0.05f)) {
			if (!hit.collider.isTrigger && !hit.collider.rigidbody) grounded = true;
		}
		if (grounded && rotationDetector) rotationDetector.Reset();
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

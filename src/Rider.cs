using UnityEngine;

/// <summary>
/// The rider: leans the bike by tilt, hops it, and falls off once, when the head hits something or
/// the controller stops the run.
/// </summary>
public class Rider : MonoBehaviour {
	public Rigidbody root;
	public Collider head;
	public float tilt;
	public float leanSpeed = 4;
	public float jumpSpeed = 3;
	Bike bike;
	bool jumped;
	bool fallen;

	protected void Start() {
		useGUILayout = false;
		bike = ComponentHelper.GetParentComponent<Bike>(this);
	}

	protected void FixedUpdate() {
		if (fallen) return;
		Rigidbody body = bike.rigidbody;
		body.angularVelocity = new Vector3(tilt * leanSpeed, 0, 0);
		if (jumped && bike.grounded && body.velocity.y <= 0) jumped = false;
	}

	/// <summary>
	/// Hops the bike off the ground, once until it is down again.
	/// </summary>
	public void Jump() {
		if (fallen || jumped || !bike.grounded) return;
		jumped = true;
		Rigidbody body = bike.rigidbody;
		body.velocity += Vector3.up * jumpSpeed;
	}

	protected void OnCollisionEnter(Collision collision) {
		if (collision.contacts[0].thisCollider == head) Fall();
	}

	public void Fall() {
		if (fallen) return;
		fallen = true;
		Rigidbody body = bike.rigidbody;
		root.transform.parent = null;
		root.velocity = body.velocity + Vector3.up * 2;
		if (Controller.sharedController) Controller.sharedController.Fall();
	}
}

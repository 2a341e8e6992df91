// Stand-in for the Unity engine's physics, plain: bodies under gravity and forces, colliders seen
// as world axis-aligned boxes, trigger and collision messages when boxes begin to overlap, bodies
// pushed up out of the ground (lying level there when right side up and not turned), and rays.
// No joints, no friction, no other rotation from contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct SoftJointLimit {
		public float limit;
	}

	/// <summary>Holds its values only: the stand-in has no joints.</summary>
	public class CharacterJoint : Component {
		public Rigidbody connectedBody;
		public Vector3 axis, anchor;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}

	public class Rigidbody : Component {
		public float mass = 1, angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity, angularVelocity, inertiaTensor = Vector3.one;
		Vector3 force, torque;

		public void AddForce(Vector3 force) { this.force += force; }
		public void AddTorque(Vector3 torque) { this.torque += torque; }
		public void AddExplosionForce(float power, Vector3 position, float radius) {
			var away = transform.position - position;
			if (away.magnitude < radius) force += away.normalized * power * (1 - away.magnitude / radius);
		}

		/// <summary>The body that moves this one: the top body above it, or itself.</summary>
		internal Rigidbody top {
			get {
				var t = this;
				for (var p = transform.parent; p; p = p.parent) if (p.GetComponent<Rigidbody>()) t = p.GetComponent<Rigidbody>();
				return t;
			}
		}

		internal void Step(float dt) {
			var i = inertiaTensor;
			velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * dt;
			angularVelocity += new Vector3(torque.x / i.x, torque.y / i.y, torque.z / i.z) * dt;
			angularVelocity *= 1 - angularDrag * dt;
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			var turn = angularVelocity * dt * Mathf.Rad2Deg;
			if (turn.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(turn.magnitude, turn) * transform.rotation;
		}
	}

	public class Collider : Behaviour {
		public Vector3 center, size = Vector3.one;
		public bool isTrigger;

		/// <summary>The body that this collider belongs to: on its object or above it.</summary>
		public new Rigidbody rigidbody {
			get {
				for (var t = transform; t; t = t.parent) if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		internal Vector3 min { get { return transform.TransformPoint(center) - half; } }
		internal Vector3 max { get { return transform.TransformPoint(center) + half; } }
		Vector3 half {
			get {
				var s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}
	}

	public struct ContactPoint {
		public Vector3 point, normal;
		public Collider thisCollider;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 impactForceSum;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<object, object>> touching = new HashSet<Tuple<object, object>>();
		const float margin = 0.01f;

		static float at(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		static List<Collider> colliders() { return Player.FindAll<Collider>().Where(c => c.enabled && !Player.Doomed(c)).ToList(); }
		static bool overlap(Collider a, Collider b, float slack) {
			for (int i = 0; i < 3; i++) if (at(a.min, i) > at(b.max, i) + slack || at(b.min, i) > at(a.max, i) + slack) return false;
			return true;
		}

		/// <summary>One fixed step: move the bodies, push them out of the ground, and send the
		/// messages of the boxes that begin to overlap.</summary>
		internal static void Step() {
			var all = colliders();
			// Impacts are of the speeds before the ground stops the bodies.
			var speeds = new Dictionary<Rigidbody, Vector3>();
			foreach (var body in Player.FindAll<Rigidbody>().Where(b => b.top == b)) {
				body.Step(Time.fixedDeltaTime);
				speeds[body] = body.velocity;
				var own = all.Where(c => !c.isTrigger && c.rigidbody && c.rigidbody.top == body).ToList();
				float up = 0, top = 0;
				foreach (var c in own)
					foreach (var ground in all.Where(g => !g.isTrigger && !g.rigidbody && overlap(c, g, 0)))
						if (ground.max.y - c.min.y > up) {
							up = ground.max.y - c.min.y;
							top = ground.max.y;
						}
				if (up > 0) {
					// Right side up and not turned, it lies level on the ground, as wheels set a bike.
					var forward = body.transform.forward;
					if (body.angularVelocity == Vector3.zero && body.transform.up.y > 0) {
						body.transform.rotation = Quaternion.LookRotation(new Vector3(forward.x, 0, forward.z));
						up = top - own.Min(c => c.min.y);
					}
					body.transform.position += new Vector3(0, up, 0);
					if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
				}
			}
			var now = new HashSet<Tuple<object, object>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.rigidbody, rb = b.rigidbody;
					if (!ra && !rb || ra && rb && ra.top == rb.top || !overlap(a, b, margin)) continue;
					if (b.isTrigger && !a.isTrigger) { var s = a; a = b; b = s; var r = ra; ra = rb; rb = r; }
					// A body entering a trigger counts once, whichever of its boxes comes first.
					var key = a.isTrigger ? Tuple.Create((object) a, (object) (rb ? rb.top : (Component) b)) : Tuple.Create((object) a, (object) b);
					if (!now.Add(key) || touching.Contains(key)) continue;
					if (a.isTrigger) {
						enter(a, "OnTriggerEnter", b);
						enter(b, "OnTriggerEnter", a);
					} else {
						var speed = velocity(ra, speeds) - velocity(rb, speeds);
						enter(a, "OnCollisionEnter", contact(a, b, speed));
						enter(b, "OnCollisionEnter", contact(b, a, -speed));
					}
				}
			touching = now;
		}

		/// <summary>The speed of the body that moves this one (a body let go in this step has none
		/// kept).</summary>
		static Vector3 velocity(Rigidbody body, Dictionary<Rigidbody, Vector3> speeds) {
			Vector3 v;
			return !body ? Vector3.zero : speeds.TryGetValue(body.top, out v) ? v : body.top.velocity;
		}

		/// <summary>To the collider's object, its body's and the body's top body's.</summary>
		static void enter(Collider c, string message, object value) {
			if (!c) return;
			var targets = new List<GameObject> { c.gameObject };
			if (c.rigidbody) targets.AddRange(new[] { c.rigidbody.gameObject, c.rigidbody.top.gameObject });
			Player.Send(targets.Distinct(), message, value, SendMessageOptions.DontRequireReceiver);
		}

		static Collision contact(Collider self, Collider other, Vector3 speed) {
			int axis = 0;
			float depth = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float d = Math.Min(at(self.max, i) - at(other.min, i), at(other.max, i) - at(self.min, i));
				if (d < depth) { depth = d; axis = i; }
			}
			var normal = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
			if (at(self.min + self.max - other.min - other.max, axis) < 0) normal = -normal;
			var point = (self.min + self.max + other.min + other.max) / 4;
			return new Collision {
				gameObject = other.gameObject, impactForceSum = Vector3.Project(speed, normal),
				contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self } }
			};
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			var hits = RaycastAll(ray.origin, ray.direction, distance);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>Every box the ray enters within the distance; a ray from inside a box does
		/// not hit it.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity) {
			direction = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in colliders()) {
				float near = 0, far = distance;
				int axis = -1;
				for (int i = 0; i < 3 && near <= far; i++) {
					float o = at(origin, i), d = at(direction, i), lo = at(c.min, i), hi = at(c.max, i);
					if (Math.Abs(d) < 1e-8f) {
						if (o < lo || o > hi) near = far + 1;
						continue;
					}
					float t0 = (lo - o) / d, t1 = (hi - o) / d;
					if (t0 > t1) { var s = t0; t0 = t1; t1 = s; }
					if (t0 > near) { near = t0; axis = i; }
					far = Math.Min(far, t1);
				}
				if (near > far || axis < 0) continue;
				var n = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0) * -Math.Sign(at(direction, axis));
				hits.Add(new RaycastHit { collider = c, point = origin + direction * near, normal = n, distance = near });
			}
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return colliders().Where(c => {
				var closest = new Vector3(Mathf.Clamp(position.x, c.min.x, c.max.x), Mathf.Clamp(position.y, c.min.y, c.max.y), Mathf.Clamp(position.z, c.min.z, c.max.z));
				return (closest - position).magnitude <= radius;
			}).ToArray();
		}
	}
}

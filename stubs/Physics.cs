// Stand-in of the Unity engine's 2D physics, plain: integration without gravity, rigid hinge joints, circle colliders that touch, bounce and hold bodies out of fixed ones, Linecast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity, mass = 1, drag, angularDrag = 0.05f;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		internal Vector2 force;
		internal float torque;

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode) { if (mode == ForceMode2D.Force) force += f; else velocity += f / mass; }
		public void AddForceAtPosition(Vector2 f, Vector2 position) {
			AddForce(f);
			Vector2 r = position - (Vector2)transform.position;
			AddTorque(r.x * f.y - r.y * f.x);
		}
		// The body's inertia is taken as its mass; angularVelocity is in degrees per second.
		public void AddTorque(float t) { torque += t; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody {
			get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody2D>(); if (r) return r; } return null; }
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float worldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
	}

	public struct ContactPoint2D {
		public Vector2 point, normal;
		public Collider2D collider, otherCollider;
	}

	public class Collision2D {
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public GameObject gameObject;
		public Transform transform;
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
	}

	/// <summary>
	/// Unlike Unity's RaycastHit2D, this one has no normal, distance or rigidbody fields.
	/// </summary>
	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public float fraction;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	// A joint of the 3D engine: kept as data only.
	public struct JointSpring { public float spring, damper; }
	public class HingeJoint : Component { public JointSpring spring; public bool useSpring; }

	// Holds its body rigidly at the offset it had from the connected body (turning with it).
	public class HingeJoint2D : Behaviour {
		public Rigidbody2D connectedBody;
		internal bool hasOffset;
		internal Vector2 offset;
	}

	public static class Physics2D {
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>(), ignored = new HashSet<Tuple<Collider2D, Collider2D>>();
		internal static void Clear() { contacts.Clear(); ignored.Clear(); }

		public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add(Tuple.Create(a, b)); ignored.Add(Tuple.Create(b, a)); }

		static List<T> Live<T>() where T : Component {
			return Engine.scene.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed && (!(c is Behaviour) || (c as Behaviour).enabled)).ToList();
		}

		internal static void Step(float dt) {
			var bodies = Live<Rigidbody2D>();
			// The joints are rigid: a force on a jointed body moves the body that carries it.
			foreach (var b in bodies) { var t = Top(b); if (t != b) { t.force += b.force; b.force = Vector2.zero; } }
			foreach (var b in bodies) {
				// Bodies get no gravity in this step, unlike Unity, where a body with the default
				// gravityScale of 1 also falls under Physics2D.gravity.
				b.velocity = (b.velocity + b.force / b.mass * dt) * (1 / (1 + b.drag * dt));
				b.angularVelocity = (b.angularVelocity + b.torque / b.mass * Mathf.Rad2Deg * dt) * (1 / (1 + b.angularDrag * dt));
				b.force = Vector2.zero;
				b.torque = 0;
				b.transform.position = b.transform.position + (Vector3)(b.velocity * dt);
				b.transform.Rotate(new Vector3(0, 0, b.angularVelocity * dt));
			}
			var joints = Live<HingeJoint2D>().Where(j => j.connectedBody && j.rigidbody2D).ToList();
			var done = new HashSet<HingeJoint2D>();
			foreach (var j in joints) Hold(j, joints, done);
			Collide();
		}
		static void Hold(HingeJoint2D j, List<HingeJoint2D> joints, HashSet<HingeJoint2D> done) {
			if (!done.Add(j)) return;
			foreach (var k in joints) if (k.rigidbody2D == j.connectedBody) Hold(k, joints, done);
			Transform body = j.transform, other = j.connectedBody.transform;
			var turn = Quaternion.Euler(0, 0, other.eulerAngles.z);
			if (!j.hasOffset) { j.offset = Quaternion.Euler(0, 0, -other.eulerAngles.z) * (body.position - other.position); j.hasOffset = true; }
			var p = other.position + turn * j.offset;
			p.z = body.position.z;
			body.position = p;
			j.rigidbody2D.velocity = j.connectedBody.velocity;
		}

		static void Collide() {
			// Only circle colliders take part in contacts here, unlike Unity, which also tests
			// box, polygon and other 2D collider shapes.
			var cols = Live<CircleCollider2D>();
			var bodies = Live<Rigidbody2D>();
			var attached = cols.Select(c => c.attachedRigidbody).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < cols.Count; i++)
				for (int k = i + 1; k < cols.Count; k++) {
					CircleCollider2D a = cols[i], b = cols[k];
					Rigidbody2D ra = attached[i], rb = attached[k];
					if ((!ra && !rb) || a.transform.root == b.transform.root || ignored.Contains(Tuple.Create((Collider2D)a, (Collider2D)b))) continue;
					Vector2 pa = a.transform.position, pb = b.transform.position;
					float r = a.worldRadius + b.worldRadius;
					if ((pb - pa).sqrMagnitude >= r * r) continue;
					var key = Tuple.Create((Collider2D)a, (Collider2D)b);
					now.Add(key);
					var n = (pb - pa).normalized;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger) {
						// Every solid touch here rebounds with a fully elastic exchange, unlike
						// Unity, where the default material has zero bounciness, so bodies do not
						// bounce off each other.
						Bounce(ra, rb, n);
						if (!ra) Push(rb, n * (r - (pb - pa).magnitude), bodies);
						if (!rb) Push(ra, -n * (r - (pb - pa).magnitude), bodies);
					}
					string phase = contacts.Contains(key) ? "Stay2D" : "Enter2D";
					var point = pa + (pb - pa) * (a.worldRadius / r);
					Message(a, b, phase, trigger, point, -n);
					Message(b, a, phase, trigger, point, n);
				}
			foreach (var key in contacts)
				if (!now.Contains(key)) {
					bool trigger = key.Item1.isTrigger || key.Item2.isTrigger;
					var point = ((Vector2)key.Item1.transform.position + (Vector2)key.Item2.transform.position) / 2;
					Message(key.Item1, key.Item2, "Exit2D", trigger, point, Vector2.zero);
					Message(key.Item2, key.Item1, "Exit2D", trigger, point, Vector2.zero);
				}
			contacts = now;
		}

		// Velocities along the line between the bodies exchanged by mass; a side without a body does not move.
		static void Bounce(Rigidbody2D a, Rigidbody2D b, Vector2 n) {
			float va = a ? Vector2.Dot(a.velocity, n) : 0, vb = b ? Vector2.Dot(b.velocity, n) : 0;
			if (va - vb <= 0) return;
			if (!a) { b.velocity -= 2 * vb * n; return; }
			if (!b) { a.velocity -= 2 * va * n; return; }
			float ma = a.mass, mb = b.mass;
			a.velocity += ((ma - mb) * va + 2 * mb * vb) / (ma + mb) * n - va * n;
			b.velocity += ((mb - ma) * vb + 2 * ma * va) / (ma + mb) * n - vb * n;
		}

		// A body in a collider that has none of its own is moved back out, and with it the bodies jointed to it; each loses its speed into the collider.
		static void Push(Rigidbody2D b, Vector2 d, List<Rigidbody2D> bodies) {
			var top = Top(b);
			var n = d.normalized;
			foreach (var o in bodies)
				if (Top(o) == top) {
					o.position += d;
					o.velocity -= Mathf.Min(0, Vector2.Dot(o.velocity, n)) * n;
				}
		}
		static Rigidbody2D Top(Rigidbody2D b) {
			for (var j = b.GetComponent<HingeJoint2D>(); j && j.connectedBody; j = b.GetComponent<HingeJoint2D>()) b = j.connectedBody;
			return b;
		}

		static void Message(Collider2D self, Collider2D other, string phase, bool trigger, Vector2 point, Vector2 normal) {
			if (trigger) { Engine.Send(self.gameObject, "OnTrigger" + phase, other); return; }
			var body = other.attachedRigidbody;
			var go = body ? body.gameObject : other.gameObject;
			var selfBody = self.attachedRigidbody;
			Engine.Send(self.gameObject, "OnCollision" + phase, new Collision2D {
				collider = other, rigidbody = body, gameObject = go, transform = go.transform,
				contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self } },
				relativeVelocity = (body ? body.velocity : Vector2.zero) - (selfBody ? selfBody.velocity : Vector2.zero)
			});
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
			var hit = new RaycastHit2D { fraction = 2 };
			Vector2 d = end - start;
			// Linecast here hits only circle colliders, unlike Unity, which tests every 2D
			// collider shape on the masked layers.
			foreach (var c in Live<CircleCollider2D>()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				Vector2 f = start - (Vector2)c.transform.position;
				float r = c.worldRadius, A = Vector2.Dot(d, d), B = 2 * Vector2.Dot(f, d), C = Vector2.Dot(f, f) - r * r, t;
				if (C <= 0) t = 0;
				else {
					float disc = B * B - 4 * A * C;
					if (disc < 0 || A == 0) continue;
					t = (-B - (float)Math.Sqrt(disc)) / (2 * A);
				}
				if (t >= 0 && t <= 1 && t < hit.fraction) hit = new RaycastHit2D { collider = c, point = start + d * t, fraction = t };
			}
			return hit.collider ? hit : new RaycastHit2D();
		}
	}
}

// Stand-in for the Unity engine (UnityEngine.Physics2DModule), the least that lets the game's code run:
// bodies move by velocity and gravity, circles and boxes overlap, triggers get Enter/Stay/Exit and solid
// contacts get OnCollisionEnter2D with the moving body's velocity reflected off the other collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>Degrees per second.</summary>
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public float drag, angularDrag = 0.05f;
		public bool isKinematic;
		public bool simulated = true;
		public bool fixedAngle;
		Vector2 force;
		float torque;

		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0f, 0f, value); } }

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
		}
		public void AddRelativeForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) { AddForce(transform.rotation * (Vector3)f, mode); }
		public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) angularVelocity += t / Inertia * Mathf.Rad2Deg; else torque += t;
		}

		float Inertia
		{
			get
			{
				var circle = GetComponent<CircleCollider2D>();
				if (circle != null) return Math.Max(1e-4f, 0.5f * mass * circle.WorldRadius * circle.WorldRadius);
				var box = GetComponent<BoxCollider2D>();
				if (box != null) { Vector2 s = box.WorldSize; return Math.Max(1e-4f, mass * (s.x * s.x + s.y * s.y) / 12f); }
				return mass;
			}
		}

		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
				velocity *= 1f / (1f + drag * dt);
				angularVelocity += torque / Inertia * Mathf.Rad2Deg * dt;
				angularVelocity *= 1f / (1f + angularDrag * dt);
			}
			force = Vector2.zero;
			torque = 0f;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			if (!fixedAngle && angularVelocity != 0f) transform.rotation = Quaternion.Euler(0f, 0f, transform.eulerAngles.z + angularVelocity * dt);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal Vector2 WorldCenter { get { return transform.TransformPoint(offset); } }
		/// <summary>2D: the bounds reach far along z, so that a point tested at any depth counts.</summary>
		public abstract Bounds bounds { get; }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		public override Bounds bounds
		{
			get { Vector2 c = WorldCenter; float r = WorldRadius; return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(2 * r, 2 * r, 2000f)); }
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>
		/// The size follows scale but not rotation, so a rotated box is still treated as
		/// axis-aligned in bounds and contacts, unlike Unity.
		/// </summary>
		internal Vector2 WorldSize { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)); } }
		public override Bounds bounds
		{
			get { Vector2 c = WorldCenter, s = WorldSize; return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(s.x, s.y, 2000f)); }
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Reset()
		{
			gravity = new Vector2(0f, -9.81f);
			touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		}

		/// <summary>The point of the collider's outline nearest to p, and p's signed distance from it (below 0 inside).</summary>
		internal static Tuple<Vector2, float> Closest(Collider2D c, Vector2 p)
		{
			var circle = c as CircleCollider2D;
			Vector2 center = c.WorldCenter;
			if (circle != null)
			{
				Vector2 d = p - center;
				float m = d.magnitude, r = circle.WorldRadius;
				Vector2 dir = m > 1e-6f ? d / m : Vector2.up;
				return Tuple.Create(center + dir * r, m - r);
			}
			Vector2 half = ((BoxCollider2D)c).WorldSize * 0.5f;
			Vector2 q = p - center;
			if (Math.Abs(q.x) <= half.x && Math.Abs(q.y) <= half.y)
			{
				float dx = half.x - Math.Abs(q.x), dy = half.y - Math.Abs(q.y);
				Vector2 edge = dx < dy ? new Vector2(Math.Sign(q.x) * half.x, q.y) : new Vector2(q.x, Math.Sign(q.y) * half.y);
				return Tuple.Create(center + edge, -Math.Min(dx, dy));
			}
			Vector2 clamped = new Vector2(Mathf.Clamp(q.x, -half.x, half.x), Mathf.Clamp(q.y, -half.y, half.y));
			return Tuple.Create(center + clamped, (q - clamped).magnitude);
		}

		/// <summary>Whether a and b overlap; the contact point and the normal pointing from b towards a.</summary>
		static bool Overlap(Collider2D a, Collider2D b, out Vector2 point, out Vector2 normal, out float depth)
		{
			var ca = a as CircleCollider2D;
			var cb = b as CircleCollider2D;
			if (ca == null && cb != null)
			{
				bool hit = Overlap(b, a, out point, out normal, out depth);
				normal = -normal;
				return hit;
			}
			if (ca != null)
			{
				var closest = Closest(b, ca.WorldCenter);
				float dist = closest.Item2;
				point = closest.Item1;
				Vector2 d = ca.WorldCenter - point;
				normal = d.sqrMagnitude > 1e-10f ? d.normalized * (dist < 0f ? -1f : 1f) : Vector2.up;
				depth = ca.WorldRadius - dist;
				return depth > 0f;
			}
			Vector2 pa = a.WorldCenter, pb = b.WorldCenter;
			Vector2 ha = ((BoxCollider2D)a).WorldSize * 0.5f, hb = ((BoxCollider2D)b).WorldSize * 0.5f;
			float ox = ha.x + hb.x - Math.Abs(pa.x - pb.x), oy = ha.y + hb.y - Math.Abs(pa.y - pb.y);
			// Two boxes touch at the midpoint of their centres here, not at points on their edges
			// as Unity reports.
			point = (pa + pb) * 0.5f;
			if (ox < oy) { normal = new Vector2(Math.Sign(pa.x - pb.x), 0f); depth = ox; }
			else { normal = new Vector2(0f, Math.Sign(pa.y - pb.y)); depth = oy; }
			return ox > 0f && oy > 0f;
		}

		internal static void Simulate(float dt)
		{
			var bodies = Engine.FindObjects(typeof(Rigidbody2D)).Cast<Rigidbody2D>().Where(b => b.simulated).ToList();
			foreach (var body in bodies) body.Integrate(dt);
			var colliders = Engine.FindObjects(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			var events = new List<Action>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					Vector2 point, normal;
					float depth;
					if (!Overlap(a, b, out point, out normal, out depth)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					bool entered = !touching.Contains(pair);
					if (a.isTrigger || b.isTrigger)
					{
						string message = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
						events.Add(() => { Send(a, message, b); Send(b, message, a); });
						continue;
					}
					bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
					if (!dynA && !dynB) continue;
					Resolve(ra, rb, dynA, dynB, normal, depth);
					// Only OnCollisionEnter2D is ever sent, so OnCollisionStay2D and
					// OnCollisionExit2D, which Unity sends, never come from this stub.
					if (!entered) continue;
					var forA = new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { point = point } } };
					var forB = new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { point = point } } };
					events.Add(() => { Send(a, "OnCollisionEnter2D", forA); Send(b, "OnCollisionEnter2D", forB); });
				}
			}
			foreach (var pair in touching)
			{
				if (now.Contains(pair) || !pair.Item1 || !pair.Item2) continue;
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
				{
					var p = pair;
					events.Add(() => { Send(p.Item1, "OnTriggerExit2D", p.Item2); Send(p.Item2, "OnTriggerExit2D", p.Item1); });
				}
			}
			touching = now;
			foreach (var e in events) e();
		}

		/// <summary>Pushes the moving bodies apart and reflects the velocity that points into the contact.</summary>
		static void Resolve(Rigidbody2D ra, Rigidbody2D rb, bool dynA, bool dynB, Vector2 normal, float depth)
		{
			if (dynA && dynB)
			{
				ra.position += normal * (depth * 0.5f);
				rb.position -= normal * (depth * 0.5f);
				// Both bodies take half the push and half the change of speed whatever their
				// masses, whereas Unity weighs them by mass.
				Vector2 relative = ra.velocity - rb.velocity;
				float along = Vector2.Dot(relative, normal);
				if (along < 0f) { ra.velocity -= normal * along; rb.velocity += normal * along; }
				return;
			}
			Rigidbody2D moving = dynA ? ra : rb;
			Vector2 n = dynA ? normal : -normal;
			moving.position += n * depth;
			// The velocity is mirrored in full, a perfect bounce, while Unity with no physics
			// material has zero bounciness and stops the motion into the surface.
			if (Vector2.Dot(moving.velocity, n) < 0f) moving.velocity = Vector2.Reflect(moving.velocity, n);
		}

		static void Send(Collider2D target, string message, object arg)
		{
			if (!target) return;
			target.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var body = target.attachedRigidbody;
			if (body != null && body.gameObject != target.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// 3D colliders never enter Simulate, so they raise no trigger or collision messages here,
	/// unlike Unity's 3D physics; only their bounds are computed.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			// The box is not rotated before its bounds are taken, so a rotated object gets too
			// small a box, whereas Unity's bounds enclose the rotated collider.
			get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
		}
	}
}

// Stand-in for the engine's physics (UnityEngine API), kept plain: bodies move by their velocity
// in small steps and slow by drag, forces change velocity by force / mass x 0.02, and overlaps of
// sphere, box and capsule colliders in the x-y plane raise the trigger and collision messages on
// both objects. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation;
		public RigidbodyConstraints constraints;

		/// <summary>The engine's default fixed step is 0.02 s.</summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity += Physics.Frozen(force / mass * 0.02f, constraints);
		}
		/// <summary>
		/// The position is ignored here, so no spin arises; Unity also applies torque when the
		/// point is off the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}

		/// <summary>Largest of the x-y scales, for radii.</summary>
		internal float Scale { get { Vector3 s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

		/// <summary>Closest point of this collider to p in the x-y plane, in world space.</summary>
		internal virtual Vector3 Closest(Vector3 p) { return transform.TransformPoint(center); }
		internal virtual float Radius { get { return 0f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius * Scale; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			local.x = Mathf.Clamp(local.x, center.x - size.x / 2, center.x + size.x / 2);
			local.y = Mathf.Clamp(local.y, center.y - size.y / 2, center.y + size.y / 2);
			return transform.TransformPoint(local);
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		/// <summary>0, 1, 2: along x, y, z; along z it is a circle in the plane.</summary>
		public int direction = 1;
		internal override float Radius { get { return radius * Scale; } }
		internal override Vector3 Closest(Vector3 p)
		{
			if (direction == 2) return base.Closest(p);
			Vector3 local = transform.InverseTransformPoint(p);
			float half = Mathf.Max(0f, height / 2 - radius);
			if (direction == 0) local = new Vector3(Mathf.Clamp(local.x, center.x - half, center.x + half), center.y, local.z);
			else local = new Vector3(center.x, Mathf.Clamp(local.y, center.y - half, center.y + half), local.z);
			return transform.TransformPoint(local);
		}
	}

	public class Collision
	{
		internal readonly Collider collider;
		internal Collision(Collider other) { collider = other; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return rigidbody ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public static class Physics
	{
		// Pairs in contact (ordered by creation) and whether the contact is a trigger.
		static readonly Dictionary<KeyValuePair<Collider, Collider>, bool> contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

		internal static void Step(float dt)
		{
			List<Collider> all = Engine.components.OfType<Collider>().Where(Live).ToList();
			foreach (var pair in contacts.Keys.ToList())
				if (!Live(pair.Key) || !Live(pair.Value)) contacts.Remove(pair);
			foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy).ToList())
			{
				List<Collider> own = all.Where(c => c.attachedRigidbody == body).ToList();
				// Step adds no gravity to the velocity, whatever useGravity holds, unlike Unity,
				// which pulls such a body by Physics.gravity.
				Vector3 move = body.isKinematic ? Vector3.zero : Frozen(body.velocity * dt, body.constraints);
				float stepLength = Mathf.Max(1f, own.Count == 0 ? 1f : own.Min(c => c.Radius) / 2);
				int steps = Math.Min(200, Math.Max(1, (int)Math.Ceiling(move.magnitude / stepLength)));
				for (int i = 0; i < steps && body; i++)
				{
					body.transform.position += move / steps;
					foreach (Collider c in own) Contacts(c, all);
				}
				if (!body.isKinematic) body.velocity = Frozen(body.velocity, body.constraints) * Mathf.Max(0f, 1f - body.drag * dt);
			}
			// Only trigger contacts get a stay message each step; Unity also sends OnCollisionStay
			// for touching non-trigger pairs.
			foreach (var pair in contacts.Where(p => p.Value).Select(p => p.Key).ToList())
				if (contacts.ContainsKey(pair)) Send(pair.Key, pair.Value, "OnTriggerStay", true);
		}

		internal static Vector3 Frozen(Vector3 v, RigidbodyConstraints c)
		{
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			return v;
		}

		static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static void Contacts(Collider c, List<Collider> all)
		{
			foreach (Collider other in all)
			{
				if (other == c || other.attachedRigidbody == c.attachedRigidbody || !Live(c) || !Live(other)) continue;
				var key = c.id < other.id ? new KeyValuePair<Collider, Collider>(c, other) : new KeyValuePair<Collider, Collider>(other, c);
				bool touching = Overlap(c, other), known = contacts.ContainsKey(key);
				if (touching == known) continue;
				bool trigger = c.isTrigger || other.isTrigger;
				Rigidbody a = c.attachedRigidbody, b = other.attachedRigidbody;
				bool moving = (a && !a.isKinematic) || (b && !b.isKinematic);
				if (touching)
				{
					// A trigger pair registers here even when neither collider has a Rigidbody;
					// Unity sends trigger messages only when at least one of the two has one.
					if (!trigger && !moving) continue;
					contacts[key] = trigger;
					Send(c, other, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
				}
				else
				{
					contacts.Remove(key);
					Send(c, other, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger);
				}
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a.Radius <= 0f && b.Radius <= 0f) return false;
			if (a.Radius <= 0f) { Collider t = a; a = b; b = t; }
			Vector3 p = a.Closest(b.Closest(a.transform.TransformPoint(a.center)));
			Vector3 q = b.Closest(p);
			float dx = p.x - q.x, dy = p.y - q.y, r = a.Radius + b.Radius;
			return dx * dx + dy * dy <= r * r;
		}

		static void Send(Collider a, Collider b, string message, bool trigger)
		{
			foreach (GameObject go in Receivers(a)) Engine.SendMessage(go, message, trigger ? (object)b : new Collision(b));
			foreach (GameObject go in Receivers(b)) Engine.SendMessage(go, message, trigger ? (object)a : new Collision(a));
		}

		/// <summary>The collider's object, and its body's object when that is another one.</summary>
		static IEnumerable<GameObject> Receivers(Collider c)
		{
			yield return c.gameObject;
			Rigidbody body = c.attachedRigidbody;
			if (body && body.gameObject != c.gameObject) yield return body.gameObject;
		}
	}
}

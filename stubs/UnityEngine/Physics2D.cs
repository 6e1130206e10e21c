// Stand-in for the Unity engine's 2D physics: a plain step run after FixedUpdate. Bodies fall and
// turn, circles and axis-aligned boxes that start to overlap send OnCollisionEnter2D (or
// OnTriggerEnter2D when one is a trigger), and a dynamic body is pushed out of a static collider.
// Not Unity's physics engine: no friction, no joints, no body-to-body response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		const float ContactSkin = 0.01f;
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset() { contacts.Clear(); }

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Rigidbody2D body && !body.isKinematic)
						body.Integrate(dt);
					if (c is Collider2D collider && collider.enabled)
						colliders.Add(collider);
				}
			}
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D, bool)> entered = new List<(Collider2D, Collider2D, bool)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					bool dynamicA = bodyA != null && !bodyA.isKinematic, dynamicB = bodyB != null && !bodyB.isKinematic;
					if ((!dynamicA && !dynamicB) || (bodyA != null && bodyA == bodyB))
						continue;
					Vector2 normal;
					float depth = Overlap(a, b, out normal);
					bool wasTouching = contacts.Contains((a, b));
					if (depth <= 0 && !wasTouching || depth < -ContactSkin)
						continue;
					touching.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && depth > 0)
					{
						if (dynamicA && bodyB == null)
							bodyA.PushOut(normal, depth);
						else if (dynamicB && bodyA == null)
							bodyB.PushOut(-normal, depth);
					}
					if (!wasTouching)
						entered.Add((a, b, trigger));
				}
			contacts = touching;
			foreach ((Collider2D a, Collider2D b, bool trigger) in entered)
			{
				if (trigger)
				{
					Notify(a, "OnTriggerEnter2D", b);
					Notify(b, "OnTriggerEnter2D", a);
				}
				else
				{
					Notify(a, "OnCollisionEnter2D", new Collision2D { collider = b });
					Notify(b, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
		}

		static void Notify(Collider2D collider, string message, object argument)
		{
			if (collider.destroyed)
				return;
			Rigidbody2D body = collider.attachedRigidbody;
			foreach (GameObject go in body == null || body.gameObject == collider.gameObject
				? new[] { collider.gameObject } : new[] { collider.gameObject, body.gameObject })
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.awoken && !b.destroyed)
						Engine.Send(b, message, argument);
		}

		/// <summary>Penetration depth of a into b (negative when apart), and the normal from b to a.</summary>
		static float Overlap(Collider2D a, Collider2D b, out Vector2 normal)
		{
			if (a is BoxCollider2D && b is CircleCollider2D)
			{
				float d = Overlap(b, a, out normal);
				normal = -normal;
				return d;
			}
			Vector2 offset = a.Center - b.Center;
			if (a is CircleCollider2D circle && b is CircleCollider2D other)
			{
				float distance = offset.magnitude;
				normal = distance > 0 ? offset / distance : Vector2.up;
				return circle.radius + other.radius - distance;
			}
			// Box sizes are used as axis-aligned extents, and circle radii likewise ignore the
			// transform's rotation and scale; Unity's colliders turn and scale with their
			// transform.
			Vector2 half = ((BoxCollider2D)b).size * 0.5f;
			if (a is CircleCollider2D round)
			{
				Vector2 closest = new Vector2(Mathf.Clamp(offset.x, -half.x, half.x), Mathf.Clamp(offset.y, -half.y, half.y));
				Vector2 outside = offset - closest;
				float distance = outside.magnitude;
				if (distance > 0)
				{
					normal = outside / distance;
					return round.radius - distance;
				}
				half = half + Vector2.one * round.radius;
			}
			else
				half = half + ((BoxCollider2D)a).size * 0.5f;
			float overlapX = half.x - Mathf.Abs(offset.x), overlapY = half.y - Mathf.Abs(offset.y);
			normal = overlapX < overlapY ? new Vector2(Mathf.Sign(offset.x), 0) : new Vector2(0, Mathf.Sign(offset.y));
			return Mathf.Min(overlapX, overlapY);
		}
	}

	/// <summary>
	/// rotation is in degrees and not wrapped; it turns the transform about its own position.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f, gravityScale = 1;
		public Vector2 centerOfMass, velocity;
		public float angularVelocity;
		public bool isKinematic;
		float angle;
		[NonSerialized] Vector2 force;
		[NonSerialized] float torque;

		public float rotation
		{
			get
			{
				float turned = Mathf.DeltaAngle(angle, transform.eulerAngles.z);
				return Mathf.Abs(turned) < 0.001f ? angle : angle + turned;
			}
			set
			{
				angle = value;
				transform.rotation = Quaternion.Euler(0, 0, value);
			}
		}

		/// <summary>A fixed moment of inertia: mass times 0.05.</summary>
		float inertia { get { return mass * 0.05f; } }

		public void AddForce(Vector2 f) { force = force + f; }

		public void AddTorque(float t) { torque += t; }

		internal void Integrate(float dt)
		{
			velocity = (velocity + (Physics2D.gravity * gravityScale + force / mass) * dt) * (1 / (1 + drag * dt));
			angularVelocity = (angularVelocity + torque / inertia * dt * Mathf.Rad2Deg) * (1 / (1 + angularDrag * dt));
			force = Vector2.zero;
			torque = 0;
			transform.position = transform.position + (Vector3)(velocity * dt);
			rotation = rotation + angularVelocity * dt;
		}

		internal void PushOut(Vector2 normal, float depth)
		{
			transform.position = transform.position + (Vector3)(normal * depth);
			float into = Vector2.Dot(velocity, normal);
			if (into < 0)
				velocity = velocity - normal * into;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal Vector2 Center { get { return transform.position + transform.rotation * offset; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The center offset is added without rotation, and size ignores the transform's scale and
		/// rotation; Unity's bounds are the world-space box around the scaled, turned collider.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}
}

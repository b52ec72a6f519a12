// Stand-in for the Unity engine's 2D physics: a plain replacement, not the engine's solver. Boxes only;
// bodies move by velocity and gravity, new overlaps send the trigger or collision messages and bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic,
		Kinematic,
		Static,
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public float mass = 1;
		RigidbodyType2D type;

		/// <summary>
		/// A body that stops being dynamic loses its velocity.
		/// </summary>
		public RigidbodyType2D bodyType {
			get { return type; }
			set {
				type = value;
				if (value != RigidbodyType2D.Dynamic) velocity = Vector2.zero;
			}
		}

		public bool isKinematic {
			get { return type == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		/// <summary>
		/// A force acting for one physics step of 0.02 s.
		/// </summary>
		public void AddForce(Vector2 force) {
			if (type == RigidbodyType2D.Dynamic) velocity = velocity + force * (0.02f / mass);
		}
	}

	public abstract class Collider2D : Component
	{
		public bool isTrigger;

		internal abstract Vector2 halfSize { get; }

		internal bool contains(Vector2 point) {
			Vector2 half = halfSize;
			return Math.Abs(point.x - transform.position.x) <= half.x && Math.Abs(point.y - transform.position.y) <= half.y;
		}

		internal bool overlaps(Collider2D other) {
			Vector2 half = halfSize, otherHalf = other.halfSize;
			return Math.Abs(transform.position.x - other.transform.position.x) < half.x + otherHalf.x
				&& Math.Abs(transform.position.y - other.transform.position.y) < half.y + otherHalf.y;
		}
	}

	/// <summary>
	/// A box of size times the object's scale, centred on the object.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 halfSize {
			get { return new Vector2(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2); }
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		/// <summary>
		/// Only the point is looked at: the first collider of the scene whose box holds the origin.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
				if (c.contains(origin)) {
					hit.collider = c;
					break;
				}
			}
			return hit;
		}

		/// <summary>
		/// Moves each dynamic body, then checks its box against every collider that has no body of its own
		/// (balls, items and fireballs pass one another, as the game's layers keep them apart).
		/// </summary>
		internal static void step(float dt) {
			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
			HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
				if (body.bodyType != RigidbodyType2D.Dynamic || !body.gameObject.live) continue;
				body.velocity = body.velocity + gravity * (body.gravityScale * dt);
				body.transform.position.x += body.velocity.x * dt;
				body.transform.position.y += body.velocity.y * dt;
				Collider2D own = body.GetComponent<Collider2D>();
				if (own == null) continue;
				foreach (Collider2D other in colliders) {
					if (other.GetComponent<Rigidbody2D>() != null || !other.gameObject.live || !own.overlaps(other)) continue;
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(own, other);
					bool isNew = !contacts.Contains(pair);
					if (own.isTrigger || other.isTrigger) {
						touching.Add(pair);
						if (isNew) {
							send(body.gameObject, "OnTriggerEnter2D", other);
							send(other.gameObject, "OnTriggerEnter2D", own);
						}
					} else {
						bounce(body, own, other);
						send(body.gameObject, "OnCollisionEnter2D", collision(other.gameObject));
						send(other.gameObject, "OnCollisionEnter2D", collision(body.gameObject));
					}
					if (!body.gameObject.live || body.bodyType != RigidbodyType2D.Dynamic) break;
				}
			}
			contacts = touching;
		}

		/// <summary>
		/// Reverses the velocity along the shallower overlap and pushes the body just out of the box.
		/// </summary>
		static void bounce(Rigidbody2D body, Collider2D own, Collider2D other) {
			Vector3 p = body.transform.position, q = other.transform.position;
			Vector2 half = own.halfSize, otherHalf = other.halfSize;
			float sideX = p.x >= q.x ? 1 : -1, sideY = p.y >= q.y ? 1 : -1;
			float overlapX = half.x + otherHalf.x - Math.Abs(p.x - q.x);
			float overlapY = half.y + otherHalf.y - Math.Abs(p.y - q.y);
			if (overlapX < overlapY) {
				body.transform.position.x += sideX * (overlapX + 0.001f);
				body.velocity.x = sideX * Math.Abs(body.velocity.x);
			} else {
				body.transform.position.y += sideY * (overlapY + 0.001f);
				body.velocity.y = sideY * Math.Abs(body.velocity.y);
			}
		}

		static Collision2D collision(GameObject other) {
			Collision2D c = new Collision2D();
			c.gameObject = other;
			return c;
		}

		static void send(GameObject target, string message, object argument) {
			foreach (Component c in target.components.ToArray()) {
				if (c is MonoBehaviour) Engine.call((MonoBehaviour)c, message, argument);
			}
		}
	}
}

// A stand-in for Unity's engine, not Unity: plain 2D physics (gravity, velocity, boxes pushed out of solid
// boxes that have no body, contact messages, rays). The 3D types only carry messages: no 3D simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		/// <summary>
		/// Degrees, counter-clockwise.
		/// </summary>
		public float rotation;

		/// <summary>
		/// Unity's default force mode: the force acts over one fixed step of 0.02 s.
		/// </summary>
		public void AddForce (Vector2 force)
		{
			velocity += force * (0.02f / mass);
		}

		public void AddRelativeForce (Vector2 relativeForce)
		{
			var angle = rotation * Math.PI / 180;
			var cos = (float)Math.Cos (angle);
			var sin = (float)Math.Sin (angle);
			AddForce (new Vector2 (relativeForce.x * cos - relativeForce.y * sin, relativeForce.x * sin + relativeForce.y * cos));
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0f, -9.81f);
		/// <summary>
		/// Boxes this close count as touching, and overlaps this small are left alone.
		/// </summary>
		const float Slop = 0.001f;
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		/// <summary>
		/// The first collider that the segment from origin meets, one that holds origin included.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D ();
			var nearest = float.MaxValue;
			foreach (var box in Colliders ().Where (c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				var center = (Vector2)box.transform.position;
				float near = 0f;
				float far = distance;
				if (Slab (origin.x, direction.x, center.x, box.size.x, ref near, ref far)
				    && Slab (origin.y, direction.y, center.y, box.size.y, ref near, ref far)
				    && near < nearest)
				{
					nearest = near;
					hit.collider = box;
				}
			}
			return hit;
		}

		static bool Slab (float origin, float direction, float center, float size, ref float near, ref float far)
		{
			var min = center - size / 2 - origin;
			var max = center + size / 2 - origin;
			if (direction == 0f)
			{
				return min <= 0f && max >= 0f;
			}
			near = Math.Max (near, Math.Min (min / direction, max / direction));
			far = Math.Min (far, Math.Max (min / direction, max / direction));
			return near <= far;
		}

		static List<BoxCollider2D> Colliders ()
		{
			return Engine.Live ().Select (o => o.GetComponent<BoxCollider2D> ()).Where (c => c != null).ToList ();
		}

		/// <summary>
		/// How deep a and b overlap along each axis; negative where they are apart.
		/// </summary>
		static Vector2 Overlap (BoxCollider2D a, BoxCollider2D b)
		{
			var apart = a.transform.position - b.transform.position;
			return new Vector2 ((a.size.x + b.size.x) / 2 - Math.Abs (apart.x), (a.size.y + b.size.y) / 2 - Math.Abs (apart.y));
		}

		/// <summary>
		/// Moves the bodies, pushes them out of solid boxes without a body, then sends Enter on a
		/// contact's first frame and Stay while it lasts, to both objects.
		/// </summary>
		internal static void Step (float deltaTime)
		{
			var colliders = Colliders ();
			var walls = colliders.Where (c => !c.isTrigger && c.GetComponent<Rigidbody2D> () == null).ToList ();
			foreach (var body in Engine.Live ().Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b != null))
			{
				body.velocity += gravity * (body.gravityScale * deltaTime);
				body.transform.position += (Vector3)(body.velocity * deltaTime);
				var box = body.GetComponent<BoxCollider2D> ();
				if (box == null || box.isTrigger)
				{
					continue;
				}
				foreach (var wall in walls)
				{
					var overlap = Overlap (box, wall);
					if (overlap.x <= Slop || overlap.y <= Slop)
					{
						continue;
					}
					var apart = body.transform.position - wall.transform.position;
					if (overlap.x < overlap.y)
					{
						body.transform.position += new Vector3 (Math.Sign (apart.x) * overlap.x, 0f, 0f);
						body.velocity.x = 0f;
					}
					else
					{
						body.transform.position += new Vector3 (0f, Math.Sign (apart.y) * overlap.y, 0f);
						body.velocity.y = 0f;
					}
				}
			}
			var touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var a = colliders[i];
					var b = colliders[j];
					var overlap = Overlap (a, b);
					if (overlap.x < -Slop || overlap.y < -Slop || a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null)
					{
						continue;
					}
					touching.Add ((a, b));
					var phase = contacts.Contains ((a, b)) ? "Stay" : "Enter";
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage ("OnTrigger" + phase + "2D", b);
						b.gameObject.SendMessage ("OnTrigger" + phase + "2D", a);
					}
					else
					{
						a.gameObject.SendMessage ("OnCollision" + phase + "2D", new Collision2D { gameObject = b.gameObject, collider = b });
						b.gameObject.SendMessage ("OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject, collider = a });
					}
				}
			}
			contacts = touching;
		}
	}
}

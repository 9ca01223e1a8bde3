// Stand-in for the Unity engine (not rebuilt): plain 2D physics. Bodies fall under gravity and
// forces act at the next step; a body stops at the edge of a static, solid collider. No body-to-body collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Rigidbody2D : Component
	{
		internal Vector2 pendingForce;
		internal float pendingTorque;
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public void AddForce(Vector2 force) { pendingForce += force; }
		public void AddTorque(float torque) { pendingTorque += torque; }
	}

	public abstract partial class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		/// <summary>Whether a world point lies inside, following position, scale and rotation about z.</summary>
		public bool OverlapPoint(Vector2 point)
		{
			Vector2 local = transform.InverseTransformPoint(point);
			return ContainsLocal(local - offset);
		}
		internal abstract bool ContainsLocal(Vector2 p);
		internal abstract Vector2[] Outline();
		/// <summary>The outline's points in the world, as the walls test them.</summary>
		internal IEnumerable<Vector2> WorldOutline() { return Outline().Select(q => (Vector2)transform.TransformPoint(q + offset)); }
	}

	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override bool ContainsLocal(Vector2 p) { return Mathf.Abs(p.x) <= size.x / 2f && Mathf.Abs(p.y) <= size.y / 2f; }
		internal override Vector2[] Outline() { Vector2 h = size / 2f; return new[] { h, new Vector2(h.x, -h.y), h * -1f, new Vector2(-h.x, h.y) }; }
	}

	public partial class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override bool ContainsLocal(Vector2 p) { return p.magnitude <= radius; }
		internal override Vector2[] Outline() { return new[] { new Vector2(radius, 0), new Vector2(0, radius), new Vector2(-radius, 0), new Vector2(0, -radius) }; }
	}

	public partial class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override Vector2[] Outline() { return points; }
		internal override bool ContainsLocal(Vector2 p)
		{
			bool inside = false;
			Vector2[] v = points;
			for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
				if ((v[i].y > p.y) != (v[j].y > p.y) && p.x < (v[j].x - v[i].x) * (p.y - v[i].y) / (v[j].y - v[i].y) + v[i].x)
					inside = !inside;
			return inside;
		}
	}

	public static partial class Physics2D
	{
		static Vector2 gravity = new Vector2(0, -9.81f);

		internal static void Step(float dt)
		{
			var objects = EngineHost.scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
			List<Collider2D> walls = objects.Where(g => g.GetComponent<Rigidbody2D>() == null).SelectMany(Solid).ToList();
			foreach (GameObject g in objects)
			{
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if (rb == null || rb.destroyed) continue;
				if (rb.isKinematic) { rb.pendingForce = Vector2.zero; rb.pendingTorque = 0f; rb.velocity = Vector2.zero; continue; }
				else
				{
					float m = rb.mass > 0f ? rb.mass : 1f;
					rb.velocity += rb.pendingForce / m * dt + gravity * rb.gravityScale * dt;
					rb.angularVelocity += rb.pendingTorque / m * dt * Mathf.Rad2Deg;
					rb.pendingForce = Vector2.zero; rb.pendingTorque = 0f;
				}
				// A move is stopped when a point of the body's outline (or its centre, without a
				// collider) would enter a wall that it is not in yet.
				Vector3 p = g.transform.position;
				Vector2 v = rb.velocity;
				List<Vector2> outline = Solid(g).SelectMany(c => c.WorldOutline()).ToList();
				if (outline.Count == 0) outline.Add(p);
				Vector2 dx = new Vector2(v.x * dt, 0), dy = new Vector2(0, v.y * dt);
				if (Enters(walls, outline, dx)) { dx = Vector2.zero; v.x = 0; }
				if (Enters(walls, outline.Select(q => q + dx), dy)) { dy = Vector2.zero; v.y = 0; }
				rb.velocity = v;
				g.transform.position = p + (Vector3)(dx + dy);
				if (rb.angularVelocity != 0f)
				{
					Vector3 e = g.transform.localEulerAngles;
					g.transform.localEulerAngles = new Vector3(e.x, e.y, e.z + rb.angularVelocity * dt);
				}
			}
		}

		/// <summary>The object's enabled, non-trigger colliders.</summary>
		static IEnumerable<Collider2D> Solid(GameObject g) { return g.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger); }

		static bool Enters(List<Collider2D> walls, IEnumerable<Vector2> points, Vector2 move)
		{
			return points.Any(q => walls.Any(w => w.OverlapPoint(q + move) && !w.OverlapPoint(q)));
		}
	}
}

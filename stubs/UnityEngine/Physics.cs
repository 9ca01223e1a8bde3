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
	}

	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override bool ContainsLocal(Vector2 p) { return Mathf.Abs(p.x) <= size.x / 2f && Mathf.Abs(p.y) <= size.y / 2f; }
	}

	public partial class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override bool ContainsLocal(Vector2 p) { return p.magnitude <= radius; }
	}

	public partial class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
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
		public static Vector2 gravity = new Vector2(0, -9.81f);

		internal static void Step(float dt)
		{
			var objects = EngineHost.scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
			List<Collider2D> walls = objects.Where(g => g.GetComponent<Rigidbody2D>() == null)
				.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.isTrigger).ToList();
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
				Vector3 p = g.transform.position;
				Vector2 v = rb.velocity;
				Vector3 nx = new Vector3(p.x + v.x * dt, p.y, p.z);
				if (walls.Any(w => w.OverlapPoint(nx) && !w.OverlapPoint(p))) { nx.x = p.x; v.x = 0; }
				Vector3 ny = new Vector3(nx.x, p.y + v.y * dt, p.z);
				if (walls.Any(w => w.OverlapPoint(ny) && !w.OverlapPoint(nx))) { ny.y = p.y; v.y = 0; }
				rb.velocity = v;
				g.transform.position = ny;
				if (rb.angularVelocity != 0f)
				{
					Vector3 e = g.transform.localEulerAngles;
					g.transform.localEulerAngles = new Vector3(e.x, e.y, e.z + rb.angularVelocity * dt);
				}
			}
		}
	}
}

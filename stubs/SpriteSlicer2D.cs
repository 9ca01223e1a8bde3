// Stand-in for the SpriteSlicer2D plug-in: cuts a shape's collider polygon along a line into
// fragment objects (mesh, polygon collider, rigidbody with mass by area). Written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteSlicer2DSliceInfo {
	public GameObject SlicedObject;
	public List<GameObject> ChildObjects = new List<GameObject>();
}

/// <summary>Marks a shape, or a fragment made by the slicer, as one that can be cut.</summary>
public class SlicedSprite : MonoBehaviour {
}

public static class SpriteSlicer2D {
	public static void SliceSprite(Vector3 a, Vector3 b, GameObject sprite, bool destroySlicedObject, ref List<SpriteSlicer2DSliceInfo> info) {
		SliceSprite(new Vector2(a.x, a.y), new Vector2(b.x, b.y), sprite, destroySlicedObject, ref info);
	}

	/// <summary>
	/// Cuts the sprite in two along the line a-b, only when the segment crosses the whole shape.
	/// </summary>
	public static void SliceSprite(Vector2 a, Vector2 b, GameObject sprite, bool destroySlicedObject, ref List<SpriteSlicer2DSliceInfo> info) {
		List<Vector2> poly = WorldPolygon(sprite);
		List<Vector2> left, right;
		if (poly == null || !Split(poly, a, b, out left, out right)) return;
		info.Add(MakeFragments(sprite, new List<List<Vector2>> { left, right }, destroySlicedObject));
	}

	/// <summary>
	/// Cuts the sprite along random lines through its pieces into at most numCuts pieces, pushes them
	/// away from its centre, and reports this explosion alone in info.
	/// </summary>
	public static void ExplodeSprite(GameObject sprite, int numCuts, float explodeForce, bool destroySlicedObject, ref List<SpriteSlicer2DSliceInfo> info) {
		info.Clear();
		List<Vector2> poly = WorldPolygon(sprite);
		if (poly == null) return;
		List<List<Vector2>> pieces = new List<List<Vector2>> { poly };
		for (int tries = 0; pieces.Count < numCuts && tries < numCuts * 4; tries++) {
			int i = UnityEngine.Random.Range(0, pieces.Count);
			Vector2 c = Centre(pieces[i]);
			float reach = 1f;
			foreach (Vector2 p in pieces[i]) reach = Math.Max(reach, 2 * Length(p.x - c.x, p.y - c.y));
			double angle = UnityEngine.Random.Range(0f, (float)Math.PI);
			Vector2 d = new Vector2((float)Math.Cos(angle) * reach, (float)Math.Sin(angle) * reach);
			List<Vector2> left, right;
			if (!Split(pieces[i], new Vector2(c.x - d.x, c.y - d.y), new Vector2(c.x + d.x, c.y + d.y), out left, out right)) continue;
			pieces.RemoveAt(i);
			pieces.Add(left);
			pieces.Add(right);
		}
		if (pieces.Count < 2) return;
		Vector2 centre = Centre(poly);
		SpriteSlicer2DSliceInfo result = MakeFragments(sprite, pieces, destroySlicedObject);
		for (int i = 0; i < pieces.Count; i++) {
			Vector2 c = Centre(pieces[i]);
			float dx = c.x - centre.x, dy = c.y - centre.y, len = Length(dx, dy);
			if (len > 0) result.ChildObjects[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(dx / len * explodeForce, dy / len * explodeForce));
		}
		info.Add(result);
	}

	// The collider's outline in world space: position, scale, then rotation about z.
	static List<Vector2> WorldPolygon(GameObject go) {
		Vector2[] pts;
		PolygonCollider2D pc = go.GetComponent<PolygonCollider2D>();
		BoxCollider2D bc = go.GetComponent<BoxCollider2D>();
		if (pc != null) pts = pc.points;
		else if (bc != null) {
			float hx = bc.size.x / 2, hy = bc.size.y / 2, ox = bc.offset.x, oy = bc.offset.y;
			pts = new Vector2[] { new Vector2(ox - hx, oy - hy), new Vector2(ox + hx, oy - hy), new Vector2(ox + hx, oy + hy), new Vector2(ox - hx, oy + hy) };
		} else return null;
		if (pts == null || pts.Length < 3) return null;
		Transform tr = go.transform;
		Vector3 pos = tr.position, s = tr.localScale;
		double r = tr.localEulerAngles.z * Math.PI / 180;
		float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
		List<Vector2> world = new List<Vector2>();
		foreach (Vector2 p in pts) {
			float x = p.x * s.x, y = p.y * s.y;
			world.Add(new Vector2(x * cos - y * sin + pos.x, x * sin + y * cos + pos.y));
		}
		return world;
	}

	// Splits the polygon by the line through a and b. False unless both sides have area and the
	// segment a-b spans every point where the line meets the outline.
	static bool Split(List<Vector2> poly, Vector2 a, Vector2 b, out List<Vector2> left, out List<Vector2> right) {
		left = new List<Vector2>();
		right = new List<Vector2>();
		float dx = b.x - a.x, dy = b.y - a.y, dd = dx * dx + dy * dy;
		float tMin = float.MaxValue, tMax = float.MinValue;
		for (int i = 0; i < poly.Count; i++) {
			Vector2 p = poly[i], q = poly[(i + 1) % poly.Count];
			float sp = dx * (p.y - a.y) - dy * (p.x - a.x);
			float sq = dx * (q.y - a.y) - dy * (q.x - a.x);
			if (sp >= 0) left.Add(p);
			if (sp <= 0) right.Add(p);
			Vector2 x;
			if (sp == 0) x = p;
			else if ((sp > 0 && sq < 0) || (sp < 0 && sq > 0)) {
				float f = sp / (sp - sq);
				x = new Vector2(p.x + (q.x - p.x) * f, p.y + (q.y - p.y) * f);
				left.Add(x);
				right.Add(x);
			} else continue;
			float t = dd > 0 ? ((x.x - a.x) * dx + (x.y - a.y) * dy) / dd : -1;
			tMin = Math.Min(tMin, t);
			tMax = Math.Max(tMax, t);
		}
		float least = Area(poly) * 1e-4f;
		return tMin >= 0 && tMax <= 1 && Area(left) > least && Area(right) > least;
	}

	// One new object per world polygon, copying the sprite's transform, tag, layer, look and body.
	static SpriteSlicer2DSliceInfo MakeFragments(GameObject sprite, List<List<Vector2>> pieces, bool destroySlicedObject) {
		Transform tr = sprite.transform;
		Vector3 pos = tr.position, s = tr.localScale;
		double r = tr.localEulerAngles.z * Math.PI / 180;
		float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
		Material mat = null;
		int order = 0;
		MeshRenderer mr = sprite.GetComponent<MeshRenderer>();
		SpriteRenderer sr = sprite.GetComponent<SpriteRenderer>();
		if (mr != null) { mat = mr.sharedMaterial; order = mr.sortingOrder; }
		else if (sr != null) { mat = sr.sharedMaterial; order = sr.sortingOrder; }
		Rigidbody2D body = sprite.GetComponent<Rigidbody2D>();
		float total = 0;
		foreach (List<Vector2> piece in pieces) total += Area(piece);

		SpriteSlicer2DSliceInfo result = new SpriteSlicer2DSliceInfo { SlicedObject = sprite };
		foreach (List<Vector2> piece in pieces) {
			GameObject go = new GameObject(sprite.name);
			go.tag = sprite.tag;
			go.layer = sprite.layer;
			go.transform.position = pos;
			go.transform.localScale = s;
			go.transform.localEulerAngles = tr.localEulerAngles;
			Vector2[] local = new Vector2[piece.Count];
			Vector3[] vertices = new Vector3[piece.Count];
			for (int i = 0; i < piece.Count; i++) {
				float dx = piece[i].x - pos.x, dy = piece[i].y - pos.y;
				local[i] = new Vector2((dx * cos + dy * sin) / s.x, (dy * cos - dx * sin) / s.y);
				vertices[i] = new Vector3(local[i].x, local[i].y, 0);
			}
			int[] triangles = new int[Math.Max(0, piece.Count - 2) * 3];
			for (int i = 0; i + 2 < piece.Count; i++) {
				triangles[i * 3 + 1] = i + 1;
				triangles[i * 3 + 2] = i + 2;
			}
			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			go.AddComponent<MeshFilter>().mesh = mesh;
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = mat != null ? new Material(mat) : new Material();
			renderer.sortingOrder = order;
			go.AddComponent<PolygonCollider2D>().points = local;
			Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
			rb.mass = (body != null ? body.mass : rb.mass) * Area(piece) / total;
			if (body != null) {
				rb.velocity = body.velocity;
				rb.gravityScale = body.gravityScale;
			}
			go.AddComponent<SlicedSprite>();
			result.ChildObjects.Add(go);
		}
		if (destroySlicedObject) UnityEngine.Object.Destroy(sprite);
		else sprite.SetActive(false);
		return result;
	}

	static float Area(List<Vector2> poly) {
		float sum = 0;
		for (int i = 0; i < poly.Count; i++) {
			Vector2 p = poly[i], q = poly[(i + 1) % poly.Count];
			sum += p.x * q.y - q.x * p.y;
		}
		return Math.Abs(sum) / 2;
	}

	static Vector2 Centre(List<Vector2> poly) {
		float x = 0, y = 0;
		foreach (Vector2 p in poly) { x += p.x; y += p.y; }
		return new Vector2(x / poly.Count, y / poly.Count);
	}

	static float Length(float x, float y) {
		return (float)Math.Sqrt(x * x + y * y);
	}
}

// Stand-in for Unity's 2D colliders (Collider2D, CircleCollider2D, BoxCollider2D, PolygonCollider2D,
// EdgeCollider2D): each gives its shape in world space (a circle, a closed polygon or an open chain of
// segments), which the physics step collides and Physics2D.Raycast hits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		Vector2 _offset;
		Shape cache;
		Vector3 cachePos, cacheScale;
		Quaternion cacheRot;

		protected Collider2D() { Physics2D.Add(this); }
		public bool isTrigger { get; set; }
		public Vector2 offset { get { return _offset; } set { _offset = value; Changed(); } }

		internal void Changed() { cache = null; }
		internal bool Live { get { return !destroyed && gameObject != null && !gameObject.isAsset && enabled && gameObject.activeInHierarchy; } }
		internal Rigidbody2D body { get { return GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>The shape in world space, kept while the transform stays put.</summary>
		internal Shape World()
		{
			var t = transform;
			Vector3 p = t.position, s = t.lossyScale;
			var q = t.rotation;
			if (cache != null && Same(p, cachePos) && Same(s, cacheScale) && q.x == cacheRot.x && q.y == cacheRot.y && q.z == cacheRot.z && q.w == cacheRot.w)
				return cache;
			cachePos = p; cacheScale = s; cacheRot = q;
			return cache = Build(t);
		}
		static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		internal abstract Shape Build(Transform t);
		internal Vector2 Point(Transform t, float x, float y) { return t.TransformPoint(new Vector3(x + _offset.x, y + _offset.y, 0)); }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		float _radius = 0.5f;
		public float radius { get { return _radius; } set { _radius = value; Changed(); } }
		internal override Shape Build(Transform t)
		{
			var s = t.lossyScale;
			return Shape.Circle(Point(t, 0, 0), _radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		Vector2 _size = Vector2.one;
		public Vector2 size { get { return _size; } set { _size = value; Changed(); } }
		internal override Shape Build(Transform t)
		{
			float x = _size.x / 2, y = _size.y / 2;
			return Shape.Poly(new[] { Point(t, -x, -y), Point(t, x, -y), Point(t, x, y), Point(t, -x, y) }, true);
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		Vector2[] _points = new Vector2[0];
		public Vector2[] points { get { return (Vector2[])_points.Clone(); } set { _points = (Vector2[])(value ?? new Vector2[0]).Clone(); Changed(); } }
		internal override Shape Build(Transform t) { return Shape.Poly(Array.ConvertAll(_points, p => Point(t, p.x, p.y)), true); }
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		Vector2[] _points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		public Vector2[] points { get { return (Vector2[])_points.Clone(); } set { _points = (Vector2[])(value ?? new Vector2[0]).Clone(); Changed(); } }
		internal override Shape Build(Transform t) { return Shape.Poly(Array.ConvertAll(_points, p => Point(t, p.x, p.y)), false); }
	}

	/// <summary>A contact found between two shapes: normal pushes the first shape out of the second;
	/// depth is the overlap (negative: the gap still left between them).</summary>
	internal struct Hit
	{
		public Vector2 point, normal;
		public float depth;
		public Hit(Vector2 point, Vector2 normal, float depth) { this.point = point; this.normal = normal; this.depth = depth; }
	}

	/// <summary>A collider's shape in world space: a circle, a closed polygon (counter-clockwise) or an
	/// open chain of segments. Never changed once built.</summary>
	internal sealed class Shape
	{
		public bool round, closed;
		public Vector2 c, min, max, centroid;
		public float r, area, k; // k: moment of inertia per unit mass about the centroid
		public Vector2[] v;
		List<int>[] cells; // long outlines: segments by the x cell their left end is in
		float cellWidth, widest;
		/// <summary>The still colliders of this step: ground laid in pieces end to end.</summary>
		internal static List<Shape> ground = new List<Shape>();
		internal bool isGround;

		public static Shape Circle(Vector2 c, float r)
		{
			return new Shape { round = true, c = c, r = r, centroid = c, min = c - Vector2.one * r, max = c + Vector2.one * r, area = Mathf.PI * r * r, k = r * r / 2 };
		}

		public static Shape Poly(Vector2[] v, bool closed)
		{
			if (v.Length < 2) return null;
			var s = new Shape { v = v, closed = closed && v.Length > 2, min = v[0], max = v[0] };
			foreach (var p in v) { s.min = new Vector2(Mathf.Min(s.min.x, p.x), Mathf.Min(s.min.y, p.y)); s.max = new Vector2(Mathf.Max(s.max.x, p.x), Mathf.Max(s.max.y, p.y)); }
			var size = s.max - s.min;
			s.k = size.sqrMagnitude / 12;
			s.centroid = (s.min + s.max) / 2;
			s.Index();
			if (!s.closed) return s;
			float a = 0; var cen = Vector2.zero;
			for (int i = 0; i < v.Length; i++)
			{
				var p = v[i]; var q = v[(i + 1) % v.Length];
				float cr = Cross(p, q);
				a += cr; cen += (p + q) * cr;
			}
			if (Mathf.Abs(a) > 1e-9f) s.centroid = cen / (3 * a);
			if (a < 0) { s.v = (Vector2[])v.Clone(); Array.Reverse(s.v); s.Index(); }
			s.area = Mathf.Abs(a) / 2;
			return s;
		}

		public int Segments { get { return closed ? v.Length : v.Length - 1; } }

		void Index()
		{
			int n = Segments;
			if (n < 32) return;
			cellWidth = Mathf.Max((max.x - min.x) / (n / 8), 1e-3f);
			cells = new List<int>[(int)((max.x - min.x) / cellWidth) + 1];
			widest = 0;
			for (int i = 0; i < n; i++)
			{
				float lo = Mathf.Min(A(i).x, B(i).x);
				widest = Mathf.Max(widest, Mathf.Max(A(i).x, B(i).x) - lo);
				int c = Cell(lo);
				(cells[c] ?? (cells[c] = new List<int>())).Add(i);
			}
		}
		int Cell(float x) { return Mathf.Clamp((int)((x - min.x) / cellWidth), 0, cells.Length - 1); }

		/// <summary>The segments that may reach into the x range [x0, x1].</summary>
		IEnumerable<int> Within(float x0, float x1)
		{
			if (cells == null) { for (int i = 0; i < Segments; i++) yield return i; yield break; }
			if (x1 < min.x || x0 > max.x) yield break;
			for (int c = Cell(x0 - widest), last = Cell(x1); c <= last; c++)
				if (cells[c] != null) foreach (var i in cells[c]) yield return i;
		}
		public Vector2 A(int i) { return v[i % v.Length]; }
		public Vector2 B(int i) { return v[(i + 1) % v.Length]; }
		/// <summary>The segment's normal: outward for a closed polygon.</summary>
		public Vector2 Outward(int i) { var d = B(i) - A(i); return new Vector2(d.y, -d.x).normalized; }

		public static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
		static float Param(Vector2 p, Vector2 a, Vector2 b)
		{
			var e = b - a;
			float l = e.sqrMagnitude;
			return l < 1e-12f ? 0 : Vector2.Dot(p - a, e) / l;
		}
		static bool Near(Vector2 a, Vector2 b, Vector2 min, Vector2 max)
		{
			return Mathf.Max(a.x, b.x) >= min.x && Mathf.Min(a.x, b.x) <= max.x && Mathf.Max(a.y, b.y) >= min.y && Mathf.Min(a.y, b.y) <= max.y;
		}
		bool InBox(Vector2 p, float m) { return p.x >= min.x - m && p.x <= max.x + m && p.y >= min.y - m && p.y <= max.y + m; }
		public bool Overlaps(Shape o, float m) { return o.max.x + m >= min.x && o.min.x - m <= max.x && o.max.y + m >= min.y && o.min.y - m <= max.y; }

		public bool Inside(Vector2 p)
		{
			if (round) return (p - c).sqrMagnitude <= r * r;
			if (!closed || !InBox(p, 0)) return false;
			bool inside = false;
			foreach (int i in Within(p.x, p.x))
			{
				Vector2 a = A(i), b = B(i);
				if ((a.x > p.x) != (b.x > p.x) && p.y < a.y + (p.x - a.x) * (b.y - a.y) / (b.x - a.x)) inside = !inside;
			}
			return inside;
		}

		int Nearest(Vector2 p, out Vector2 q, out float dist)
		{
			int best = 0; q = v[0]; dist = float.MaxValue;
			// widen the search until the nearest found is nearer than the search reaches
			for (float reach = 1; dist > reach; reach *= 4)
			{
				foreach (int i in Within(p.x - reach, p.x + reach))
				{
					if (Covered((A(i) + B(i)) / 2)) continue;
					var x = A(i) + (B(i) - A(i)) * Mathf.Clamp01(Param(p, A(i), B(i)));
					float d = (p - x).magnitude;
					if (d < dist) { dist = d; q = x; best = i; }
				}
				if (reach > max.x - min.x + max.y - min.y) break;
			}
			return best;
		}

		// ---- contacts ----
		/// <summary>Adds the contacts of a against b closer than margin.</summary>
		public static void Collide(Shape a, Shape b, float margin, List<Hit> hits)
		{
			if (a.round && b.round)
			{
				var d = a.c - b.c;
				float dist = d.magnitude, depth = a.r + b.r - dist;
				if (depth < -margin) return;
				var n = dist > 1e-6f ? d / dist : Vector2.up;
				hits.Add(new Hit(b.c + n * b.r, n, depth));
			}
			else if (a.round) CirclePoly(a, b, margin, hits, 1);
			else if (b.round) CirclePoly(b, a, margin, hits, -1);
			else if (a.closed) PolyPoly(a, b, margin, hits, 1);
			else if (b.closed) PolyPoly(b, a, margin, hits, -1);
		}

		static void CirclePoly(Shape s, Shape p, float margin, List<Hit> hits, float sign)
		{
			Vector2 q; float dist;
			if (p.closed && p.Inside(s.c))
			{
				int i = p.Nearest(s.c, out q, out dist);
				hits.Add(new Hit(q, (dist > 1e-6f ? (q - s.c) / dist : p.Outward(i)) * sign, s.r + dist));
				return;
			}
			int m = p.Segments;
			Vector2 lo = s.c - Vector2.one * (s.r + margin), hi = s.c + Vector2.one * (s.r + margin);
			foreach (int i in p.Within(lo.x, hi.x))
			{
				Vector2 a = p.A(i), b = p.B(i);
				if (!Near(a, b, lo, hi)) continue;
				float t = Param(s.c, a, b);
				// A shared corner belongs to the segment that ends there, and only when the circle is
				// past the next segment too: a joint in flat ground gives no bump.
				if (t <= 0 && (p.closed || i > 0)) continue;
				if (t >= 1 && (p.closed || i < m - 1) && Param(s.c, p.A(i + 1), p.B(i + 1)) > 0) continue;
				q = a + (b - a) * Mathf.Clamp01(t);
				if ((t <= 0 || t >= 1) && p.Covered(q)) continue;
				var d = s.c - q;
				dist = d.magnitude;
				if (dist > s.r + margin) continue;
				var n = dist > 1e-6f ? d / dist : p.Outward(i);
				hits.Add(new Hit(q, n * sign, s.r - dist));
			}
		}

		static void PolyPoly(Shape a, Shape b, float margin, List<Hit> hits, float sign)
		{
			float reach = (a.max - a.min).magnitude;
			// a's corners against b's faces
			foreach (var p in a.v)
			{
				if (!b.InBox(p, margin)) continue;
				Vector2 q; float dist;
				if (b.closed && b.Inside(p))
				{
					int i = b.Nearest(p, out q, out dist);
					hits.Add(new Hit(p, (dist > 1e-6f ? (q - p) / dist : b.Outward(i)) * sign, dist));
					continue;
				}
				foreach (int i in b.Within(a.min.x - margin, a.max.x + margin))
				{
					Vector2 s0 = b.A(i), s1 = b.B(i);
					if (!Near(s0, s1, a.min - Vector2.one * margin, a.max + Vector2.one * margin)) continue;
					float t = Param(p, s0, s1);
					if (t < 0 || t > 1) continue;
					var n = b.Outward(i);
					if (!b.closed && Vector2.Dot(a.centroid - s0, n) < 0) n = -n;
					float sd = Vector2.Dot(p - s0, n);
					if (sd > margin || sd < (b.closed ? 0 : -reach)) continue;
					hits.Add(new Hit(p, n * sign, -sd));
				}
			}
			// b's corners that poke into a (a is convex: a box or a small polygon)
			foreach (int k in b.Corners(a.min.x, a.max.x))
			{
				var q = b.v[k];
				if (!a.Inside(q) || !b.Pokes(k, a.centroid) || b.Covered(q)) continue;
				int best = 0; float sd = float.MinValue;
				for (int j = 0; j < a.Segments; j++)
				{
					float d = Vector2.Dot(q - a.A(j), a.Outward(j));
					if (d > sd) { sd = d; best = j; }
				}
				hits.Add(new Hit(q, -a.Outward(best) * sign, -sd));
			}
		}

		/// <summary>Whether a point of this ground lies on another piece of ground too: a seam, where
		/// the ground goes on and no corner or side sticks out.</summary>
		bool Covered(Vector2 p)
		{
			if (!isGround) return false;
			foreach (var g in ground)
			{
				if (g == this || g.round || !g.InBox(p, 1e-3f)) continue;
				foreach (int i in g.Within(p.x - 1e-3f, p.x + 1e-3f))
					if ((g.A(i) + (g.B(i) - g.A(i)) * Mathf.Clamp01(Param(p, g.A(i), g.B(i))) - p).sqrMagnitude < 1e-6f) return true;
			}
			return false;
		}

		IEnumerable<int> Corners(float x0, float x1)
		{
			foreach (int i in Within(x0, x1))
			{
				yield return i;
				if (!closed && i == Segments - 1) yield return i + 1;
			}
		}

		/// <summary>Whether corner k sticks out towards a point: an end of a chain, or a corner where
		/// the outline turns away from that side (flat joints don't).</summary>
		bool Pokes(int k, Vector2 towards)
		{
			if (!closed && (k == 0 || k == v.Length - 1)) return true;
			Vector2 prev = v[(k + v.Length - 1) % v.Length], cur = v[k], next = v[(k + 1) % v.Length];
			float turn = Cross(cur - prev, next - cur);
			if (closed) return turn > 1e-6f;
			var n = new Vector2(prev.y - cur.y, cur.x - prev.x);
			if (Vector2.Dot(towards - prev, n) < 0) turn = -turn;
			return turn < -1e-6f;
		}

		// ---- rays ----
		public bool Ray(Vector2 o, Vector2 d, float far, out float dist, out Vector2 normal)
		{
			dist = 0; normal = -d;
			if (!RayBox(o, d, far)) return false;
			if (round)
			{
				var m = o - c;
				float cc = m.sqrMagnitude - r * r, b = Vector2.Dot(m, d);
				if (cc <= 0) return true;
				if (b > 0 || b * b - cc < 0) return false;
				dist = -b - Mathf.Sqrt(b * b - cc);
				if (dist > far) return false;
				normal = (o + d * dist - c).normalized;
				return true;
			}
			if (closed && Inside(o)) return true;
			bool any = false;
			float best = far;
			float reachX = d.x * Mathf.Min(far, (max - min).magnitude + (o - min).magnitude);
			foreach (int i in Within(Mathf.Min(o.x, o.x + reachX), Mathf.Max(o.x, o.x + reachX)))
			{
				Vector2 a = A(i), e = B(i) - a, ao = a - o;
				float den = Cross(d, e);
				if (Mathf.Abs(den) < 1e-12f) continue;
				float s = Cross(ao, e) / den, u = Cross(ao, d) / den;
				if (s < 0 || s > best || u < 0 || u > 1) continue;
				best = s; any = true;
				normal = new Vector2(e.y, -e.x).normalized;
				if (Vector2.Dot(normal, d) > 0) normal = -normal;
			}
			dist = best;
			return any;
		}

		bool RayBox(Vector2 o, Vector2 d, float far)
		{
			float t0 = 0, t1 = far;
			for (int ax = 0; ax < 2; ax++)
			{
				float oo = ax == 0 ? o.x : o.y, dd = ax == 0 ? d.x : d.y, lo = ax == 0 ? min.x : min.y, hi = ax == 0 ? max.x : max.y;
				if (Mathf.Abs(dd) < 1e-12f) { if (oo < lo || oo > hi) return false; continue; }
				float ta = (lo - oo) / dd, tb = (hi - oo) / dd;
				if (ta > tb) { var x = ta; ta = tb; tb = x; }
				t0 = Mathf.Max(t0, ta); t1 = Mathf.Min(t1, tb);
				if (t0 > t1) return false;
			}
			return true;
		}
	}
}

// Stand-in for Unity's Rect, Ray, RaycastHit and Bounds (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine {
	[Serializable]
	public struct Rect {
		float rx, ry, rw, rh;

		public Rect (float x, float y, float width, float height) {
			rx = x;
			ry = y;
			rw = width;
			rh = height;
		}

		public Rect (Vector2 position, Vector2 size) : this (position.x, position.y, size.x, size.y) {
		}

		public float x { get { return rx; } set { rx = value; } }
		public float y { get { return ry; } set { ry = value; } }
		public float width { get { return rw; } set { rw = value; } }
		public float height { get { return rh; } set { rh = value; } }
		/// <summary>
		/// xMin through yMax are read-only here, while Unity's setters move one edge and keep the
		/// opposite edge where it was.
		/// </summary>
		public float xMin { get { return rx; } }
		public float yMin { get { return ry; } }
		public float xMax { get { return rx + rw; } }
		public float yMax { get { return ry + rh; } }
		public Vector2 position { get { return new Vector2 (rx, ry); } }
		public Vector2 size { get { return new Vector2 (rw, rh); } }
		public Vector2 center { get { return new Vector2 (rx + rw / 2f, ry + rh / 2f); } }

		public bool Contains (Vector2 p) {
			return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		}

		public bool Contains (Vector3 p) {
			return Contains ((Vector2)p);
		}

		public static bool operator == (Rect a, Rect b) {
			return a.rx == b.rx && a.ry == b.ry && a.rw == b.rw && a.rh == b.rh;
		}

		public static bool operator != (Rect a, Rect b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Rect && this == (Rect)other;
		}

		public override int GetHashCode () {
			return rx.GetHashCode () ^ (rw.GetHashCode () << 2) ^ (ry.GetHashCode () >> 2) ^ (rh.GetHashCode () >> 1);
		}

		public override string ToString () {
			return "(x:" + F (rx) + ", y:" + F (ry) + ", width:" + F (rw) + ", height:" + F (rh) + ")";
		}

		static string F (float f) {
			return f.ToString ("F2", CultureInfo.InvariantCulture);
		}
	}

	public struct Ray {
		Vector3 rayOrigin;
		Vector3 rayDirection;

		public Ray (Vector3 origin, Vector3 direction) {
			rayOrigin = origin;
			rayDirection = direction.normalized;
		}

		public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
		public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }

		public Vector3 GetPoint (float distance) {
			return rayOrigin + rayDirection * distance;
		}

		public override string ToString () {
			return "Origin: " + rayOrigin + ", Dir: " + rayDirection;
		}
	}

	public struct RaycastHit {
		internal Collider hitCollider;

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public int triangleIndex { get; internal set; }
		public Collider collider {
			get { return hitCollider; }
		}

		/// <summary>
		/// Always the collider's own transform, while Unity gives the transform of the collider's
		/// attached Rigidbody when there is one.
		/// </summary>
		public Transform transform {
			get { return hitCollider != null ? hitCollider.transform : null; }
		}
	}

	[Serializable]
	public struct Bounds {
		Vector3 boundsCenter;
		Vector3 boundsExtents;

		public Bounds (Vector3 center, Vector3 size) {
			boundsCenter = center;
			boundsExtents = size * 0.5f;
		}

		public Vector3 center { get { return boundsCenter; } set { boundsCenter = value; } }
		public Vector3 size { get { return boundsExtents * 2f; } set { boundsExtents = value * 0.5f; } }
		public Vector3 min { get { return boundsCenter - boundsExtents; } }
		public Vector3 max { get { return boundsCenter + boundsExtents; } }

		public void SetMinMax (Vector3 min, Vector3 max) {
			boundsExtents = (max - min) * 0.5f;
			boundsCenter = min + boundsExtents;
		}

		public void Encapsulate (Vector3 point) {
			SetMinMax (Vector3.Min (min, point), Vector3.Max (max, point));
		}

		public void Encapsulate (Bounds bounds) {
			Encapsulate (bounds.min);
			Encapsulate (bounds.max);
		}

		public bool Contains (Vector3 p) {
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		public override string ToString () {
			return "Center: " + boundsCenter + ", Extents: " + boundsExtents;
		}
	}
}

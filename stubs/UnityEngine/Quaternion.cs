// Stand-in for Unity's Quaternion (UnityEngine): rotations, Euler angles in Unity's Z-X-Y order.
using System;

namespace UnityEngine {
	[Serializable]
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0f, 0f, 0f, 1f); }
		}

		public Vector3 eulerAngles {
			get { return ToEuler (this); }
			set { this = Euler (value); }
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) return identity;
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin (half);
			return new Quaternion (n.x * s, n.y * s, n.z * s, (float)Math.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		static Vector3 ToEuler (Quaternion q) {
			Matrix4x4 m = Matrix4x4.TRS (Vector3.zero, q, Vector3.one);
			float sx = Mathf.Clamp (-m.m12, -1f, 1f);
			float ex = (float)Math.Asin (sx);
			float ey, ez;
			if (Math.Abs (sx) < 0.99999f) {
				ey = (float)Math.Atan2 (m.m02, m.m22);
				ez = (float)Math.Atan2 (m.m10, m.m11);
			} else {
				ey = (float)Math.Atan2 (-m.m20, m.m00);
				ez = 0f;
			}
			return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
		}

		static float Wrap (float a) {
			a %= 360f;
			if (a < 0f) a += 360f;
			if (a >= 359.9999f) a = 0f;
			return a;
		}

		public static Quaternion LookRotation (Vector3 forward) {
			return LookRotation (forward, Vector3.up);
		}

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero forward returns identity silently; Unity also returns identity but logs that
			// the viewing vector is zero.
			if (f.sqrMagnitude == 0f) return identity;
			Vector3 r = Vector3.Cross (upwards, f);
			if (r.sqrMagnitude < 1E-10f) r = Vector3.Cross (Math.Abs (f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			return FromBasis (r, u, f);
		}

		internal static Quaternion FromBasis (Vector3 r, Vector3 u, Vector3 f) {
			float m00 = r.x, m10 = r.y, m20 = r.z;
			float m01 = u.x, m11 = u.y, m21 = u.z;
			float m02 = f.x, m12 = f.y, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt (trace + 1f) * 2f;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt (1f + m00 - m11 - m22) * 2f;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt (1f + m11 - m00 - m22) * 2f;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt (1f + m22 - m00 - m11) * 2f;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize (q);
		}

		public static Quaternion FromToRotation (Vector3 from, Vector3 to) {
			Vector3 a = from.normalized, b = to.normalized;
			float d = Vector3.Dot (a, b);
			if (d > 0.999999f) return identity;
			if (d < -0.999999f) {
				Vector3 axis = Vector3.Cross (Vector3.right, a);
				if (axis.sqrMagnitude < 1E-6f) axis = Vector3.Cross (Vector3.up, a);
				return AngleAxis (180f, axis);
			}
			Vector3 c = Vector3.Cross (a, b);
			return Normalize (new Quaternion (c.x, c.y, c.z, 1f + d));
		}

		public static Quaternion Inverse (Quaternion q) {
			float n = Dot (q, q);
			if (n == 0f) return identity;
			return new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Dot (Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static float Angle (Quaternion a, Quaternion b) {
			float d = Math.Min (Math.Abs (Dot (a, b)), 1f);
			return d > 0.999999f ? 0f : (float)Math.Acos (d) * 2f * Mathf.Rad2Deg;
		}

		static Quaternion Normalize (Quaternion q) {
			float m = (float)Math.Sqrt (Dot (q, q));
			if (m < Mathf.Epsilon) return identity;
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public static bool operator == (Quaternion a, Quaternion b) {
			return Dot (a, b) > 0.999999f;
		}

		public static bool operator != (Quaternion a, Quaternion b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			if (!(other is Quaternion)) return false;
			Quaternion q = (Quaternion)other;
			return x.Equals (q.x) && y.Equals (q.y) && z.Equals (q.z) && w.Equals (q.w);
		}

		public override int GetHashCode () {
			return x.GetHashCode () ^ (y.GetHashCode () << 2) ^ (z.GetHashCode () >> 2) ^ (w.GetHashCode () >> 1);
		}

		public override string ToString () {
			return "(" + Vector3.F (x) + ", " + Vector3.F (y) + ", " + Vector3.F (z) + ", " + Vector3.F (w) + ")";
		}
	}
}

// Stand-in for Unity's Matrix4x4 (UnityEngine): TRS, products, inverse, point and vector transforms.
using System;

namespace UnityEngine {
	[Serializable]
	public struct Matrix4x4 {
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity {
			get {
				Matrix4x4 m = new Matrix4x4 ();
				m.m00 = m.m11 = m.m22 = m.m33 = 1f;
				return m;
			}
		}

		/// <summary>
		/// Only the row-and-column indexer exists here, and Unity's single-index this[int] is
		/// missing; that indexer counts column by column, so index 1 would be m10, not m01.
		/// </summary>
		public float this[int row, int column] {
			get { return Get (row * 4 + column); }
			set { Set (row * 4 + column, value); }
		}

		float Get (int i) {
			switch (i) {
			case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
			case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
			case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
			case 12: return m30; case 13: return m31; case 14: return m32; case 15: return m33;
			default: throw new IndexOutOfRangeException ("Invalid matrix index!");
			}
		}

		void Set (int i, float v) {
			switch (i) {
			case 0: m00 = v; break; case 1: m01 = v; break; case 2: m02 = v; break; case 3: m03 = v; break;
			case 4: m10 = v; break; case 5: m11 = v; break; case 6: m12 = v; break; case 7: m13 = v; break;
			case 8: m20 = v; break; case 9: m21 = v; break; case 10: m22 = v; break; case 11: m23 = v; break;
			case 12: m30 = v; break; case 13: m31 = v; break; case 14: m32 = v; break; case 15: m33 = v; break;
			default: throw new IndexOutOfRangeException ("Invalid matrix index!");
			}
		}

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			float x = q.x, y = q.y, z = q.z, w = q.w;
			Matrix4x4 m = new Matrix4x4 ();
			m.m00 = (1f - 2f * (y * y + z * z)) * s.x;
			m.m10 = (2f * (x * y + z * w)) * s.x;
			m.m20 = (2f * (x * z - y * w)) * s.x;
			m.m01 = (2f * (x * y - z * w)) * s.y;
			m.m11 = (1f - 2f * (x * x + z * z)) * s.y;
			m.m21 = (2f * (y * z + x * w)) * s.y;
			m.m02 = (2f * (x * z + y * w)) * s.z;
			m.m12 = (2f * (y * z - x * w)) * s.z;
			m.m22 = (1f - 2f * (x * x + y * y)) * s.z;
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) {
			Matrix4x4 r = new Matrix4x4 ();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++) {
					float sum = 0f;
					for (int k = 0; k < 4; k++) sum += a[i, k] * b[k, j];
					r[i, j] = sum;
				}
			return r;
		}

		public Vector3 MultiplyPoint3x4 (Vector3 p) {
			return new Vector3 (
				m00 * p.x + m01 * p.y + m02 * p.z + m03,
				m10 * p.x + m11 * p.y + m12 * p.z + m13,
				m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		public Vector3 MultiplyVector (Vector3 v) {
			return new Vector3 (
				m00 * v.x + m01 * v.y + m02 * v.z,
				m10 * v.x + m11 * v.y + m12 * v.z,
				m20 * v.x + m21 * v.y + m22 * v.z);
		}

		public Matrix4x4 inverse {
			get { return Inverse (this); }
		}

		public static Matrix4x4 Inverse (Matrix4x4 m) {
			double[,] a = new double[4, 8];
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 4; j++) a[i, j] = m[i, j];
				a[i, 4 + i] = 1.0;
			}
			for (int c = 0; c < 4; c++) {
				int pivot = c;
				for (int r = c + 1; r < 4; r++)
					if (Math.Abs (a[r, c]) > Math.Abs (a[pivot, c])) pivot = r;
				if (Math.Abs (a[pivot, c]) < 1e-12) return new Matrix4x4 ();
				for (int j = 0; j < 8; j++) {
					double t = a[c, j];
					a[c, j] = a[pivot, j];
					a[pivot, j] = t;
				}
				double d = a[c, c];
				for (int j = 0; j < 8; j++) a[c, j] /= d;
				for (int r = 0; r < 4; r++) {
					if (r == c) continue;
					double f = a[r, c];
					if (f == 0.0) continue;
					for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
				}
			}
			Matrix4x4 inv = new Matrix4x4 ();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++) inv[i, j] = (float)a[i, 4 + j];
			return inv;
		}
	}
}

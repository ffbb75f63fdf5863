// Stand-in for Unity's Color and Color32 (UnityEngine): RGBA colours with the named colours.
using System;
using System.Globalization;

namespace UnityEngine {
	[Serializable]
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f) {
		}

		/// <summary>
		/// Only white and clear are defined here; Unity's Color has more named colours, such as red
		/// and black.
		/// </summary>
		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public static Color clear { get { return new Color (0f, 0f, 0f, 0f); } }

		/// <summary>
		/// Read-only here; Unity's indexer can also set a component.
		/// </summary>
		public float this[int index] {
			get {
				switch (index) {
				case 0: return r;
				case 1: return g;
				case 2: return b;
				case 3: return a;
				default: throw new IndexOutOfRangeException ("Invalid Color index!");
				}
			}
		}

		public static Color Lerp (Color x, Color y, float t) {
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public static Color operator + (Color x, Color y) {
			return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator - (Color x, Color y) {
			return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}

		public static Color operator * (Color x, Color y) {
			return new Color (x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		}

		public static Color operator * (Color x, float f) {
			return new Color (x.r * f, x.g * f, x.b * f, x.a * f);
		}

		public static Color operator * (float f, Color x) {
			return x * f;
		}

		public static Color operator / (Color x, float f) {
			return new Color (x.r / f, x.g / f, x.b / f, x.a / f);
		}

		/// <summary>
		/// Compares each component exactly here; Unity compares through Vector4, which counts
		/// nearly equal colours as equal.
		/// </summary>
		public static bool operator == (Color x, Color y) {
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator != (Color x, Color y) {
			return !(x == y);
		}

		public static implicit operator Vector4 (Color c) {
			return new Vector4 (c.r, c.g, c.b, c.a);
		}

		public static implicit operator Color (Vector4 v) {
			return new Color (v.x, v.y, v.z, v.w);
		}

		public override bool Equals (object other) {
			return other is Color && this == (Color)other;
		}

		public override int GetHashCode () {
			return r.GetHashCode () ^ (g.GetHashCode () << 2) ^ (b.GetHashCode () >> 2) ^ (a.GetHashCode () >> 1);
		}

		public override string ToString () {
			return "RGBA(" + F (r) + ", " + F (g) + ", " + F (b) + ", " + F (a) + ")";
		}

		static string F (float f) {
			return f.ToString ("F3", CultureInfo.InvariantCulture);
		}
	}

	[Serializable]
	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32 (Color c) {
			return new Color32 (ToByte (c.r), ToByte (c.g), ToByte (c.b), ToByte (c.a));
		}

		public static implicit operator Color (Color32 c) {
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		static byte ToByte (float f) {
			return (byte)Math.Round (Mathf.Clamp01 (f) * 255f);
		}

		public override string ToString () {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}
}

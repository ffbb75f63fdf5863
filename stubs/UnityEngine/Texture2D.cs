// Stand-in for Unity's Texture and Texture2D (UnityEngine): pixels in memory, PNG through the Stb packages.
using System;
using System.IO;

namespace UnityEngine {
	public enum TextureFormat {
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		BGRA32 = 14
	}

	public class Texture : Object {
		public virtual int width {
			get { return 0; }
		}

		public virtual int height {
			get { return 0; }
		}
	}

	public class Texture2D : Texture {
		Color[] pixels;
		int w, h;
		TextureFormat textureFormat;

		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			textureFormat = format;
			Allocate (width, height);
		}

		public Texture2D (int width, int height, TextureFormat format, bool mipmap, bool linear) : this (width, height, format, mipmap) {
		}

		void Allocate (int width, int height) {
			w = Math.Max (0, width);
			h = Math.Max (0, height);
			pixels = new Color[w * h];
		}

		public override int width {
			get { return w; }
		}

		public override int height {
			get { return h; }
		}

		public Color GetPixel (int x, int y) {
			if (w == 0 || h == 0) return Color.clear;
			// Out-of-range coordinates are always clamped to the edge, unlike Unity, where the
			// texture's wrap mode (Repeat by default) decides.
			x = Math.Max (0, Math.Min (w - 1, x));
			y = Math.Max (0, Math.Min (h - 1, y));
			return pixels[y * w + x];
		}

		public void SetPixel (int x, int y, Color color) {
			if (x < 0 || y < 0 || x >= w || y >= h) return;
			pixels[y * w + x] = color;
		}

		public Color[] GetPixels () {
			return (Color[])pixels.Clone ();
		}

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel (x + i, y + j);
			return block;
		}

		public void SetPixels (Color[] colors) {
			// Any length other than width*height throws, unlike Unity, which also accepts a longer
			// array.
			if (colors == null || colors.Length != pixels.Length) throw new ArgumentException ("Array size must be at least width*height");
			Array.Copy (colors, pixels, pixels.Length);
		}

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors) {
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel (x + i, y + j, colors[j * blockWidth + i]);
		}

		public bool Resize (int width, int height) {
			Allocate (width, height);
			return true;
		}

		public bool Resize (int width, int height, TextureFormat format, bool hasMipMap) {
			textureFormat = format;
			return Resize (width, height);
		}

		/// <summary>
		/// The pixels are already live in memory, so Apply does nothing, unlike Unity, which
		/// uploads them to the GPU.
		/// </summary>
		public void Apply () {
		}

		public void Apply (bool updateMipmaps) {
		}

		public void Apply (bool updateMipmaps, bool makeNoLongerReadable) {
		}

		public void ReadPixels (Rect source, int destX, int destY) {
			ReadPixels (source, destX, destY, true);
		}

		public void ReadPixels (Rect source, int destX, int destY, bool recalculateMipMaps) {
			// Fills the area with opaque black instead of reading the active render target, as
			// Unity does.
			Color blank = new Color (0f, 0f, 0f, 1f);
			int sw = (int)source.width, sh = (int)source.height;
			for (int j = 0; j < sh; j++)
				for (int i = 0; i < sw; i++) SetPixel (destX + i, destY + j, blank);
		}

		public bool LoadImage (byte[] data) {
			StbImageSharp.ImageResult image = null;
			try {
				if (data != null && data.Length > 0) image = StbImageSharp.ImageResult.FromMemory (data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
			}
			if (image == null) {
				Allocate (8, 8);
				for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color (1f, 0f, 1f, 1f);
				return false;
			}
			Allocate (image.Width, image.Height);
			byte[] d = image.Data;
			for (int y = 0; y < h; y++) {
				int row = (h - 1 - y) * w * 4;
				for (int x = 0; x < w; x++) {
					int p = row + x * 4;
					pixels[y * w + x] = new Color (d[p] / 255f, d[p + 1] / 255f, d[p + 2] / 255f, d[p + 3] / 255f);
				}
			}
			return true;
		}

		public byte[] EncodeToPNG () {
			bool alpha = textureFormat != TextureFormat.RGB24 && textureFormat != TextureFormat.RGB565;
			int n = alpha ? 4 : 3;
			byte[] data = new byte[w * h * n];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++) {
					Color32 c = pixels[y * w + x];
					int p = ((h - 1 - y) * w + x) * n;
					data[p] = c.r;
					data[p + 1] = c.g;
					data[p + 2] = c.b;
					if (alpha) data[p + 3] = c.a;
				}
			using (MemoryStream stream = new MemoryStream ()) {
				StbImageWriteSharp.ImageWriter writer = new StbImageWriteSharp.ImageWriter ();
				writer.WritePng (data, w, h, alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, stream);
				return stream.ToArray ();
			}
		}
	}
}

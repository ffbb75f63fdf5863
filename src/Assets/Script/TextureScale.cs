/*
 * Resizes a texture in place with bilinear filtering: each target pixel blends the four nearest
 * source pixels, then the texture is resized and the new pixels are applied.
 */
using UnityEngine;

public class TextureScale {

	public static void Bilinear (Texture2D tex, int newWidth, int newHeight) {
		Color[] texColors = tex.GetPixels ();
		Color[] newColors = new Color[newWidth * newHeight];
		int w = tex.width;
		int h = tex.height;

		for (int y = 0; y < newHeight; y++) {
			// Maps the target pixel center into source space: with h=4, newHeight=2 and y=0,
			// sy=0.5, so rows 0 and 1 are blended equally.
			float sy = Mathf.Clamp ((y + 0.5f) * h / newHeight - 0.5f, 0, h - 1);
			int y0 = (int)sy;
			// Clamping keeps the last row from reading past the bottom edge.
			int y1 = Mathf.Min (y0 + 1, h - 1);
			for (int x = 0; x < newWidth; x++) {
				float sx = Mathf.Clamp ((x + 0.5f) * w / newWidth - 0.5f, 0, w - 1);
				int x0 = (int)sx;
				int x1 = Mathf.Min (x0 + 1, w - 1);
				Color lower = ColorLerpUnclamped (texColors [y0 * w + x0], texColors [y0 * w + x1], sx - x0);
				Color upper = ColorLerpUnclamped (texColors [y1 * w + x0], texColors [y1 * w + x1], sx - x0);
				newColors [y * newWidth + x] = ColorLerpUnclamped (lower, upper, sy - y0);
			}
		}

		tex.Resize (newWidth, newHeight);
		tex.SetPixels (newColors);
		tex.Apply ();
	}

	static Color ColorLerpUnclamped (Color c1, Color c2, float value) {
		return new Color (c1.r + (c2.r - c1.r) * value, c1.g + (c2.g - c1.g) * value, c1.b + (c2.b - c1.b) * value, c1.a + (c2.a - c1.a) * value);
	}
}

// Stand-in for Unity's Sprite and Font (UnityEngine): a texture region with a pivot; a named font.
namespace UnityEngine {
	public sealed class Sprite : Object {
		Texture2D spriteTexture;
		Rect spriteRect;
		Vector2 spritePivot;
		float spritePixelsPerUnit = 100f;

		public Texture2D texture {
			get { return spriteTexture; }
		}

		public Rect rect {
			get { return spriteRect; }
		}

		public Vector2 pivot {
			get { return new Vector2 (spritePivot.x * spriteRect.width, spritePivot.y * spriteRect.height); }
		}

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return Create (texture, rect, pivot, 100f);
		}

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			Sprite s = new Sprite ();
			s.spriteTexture = texture;
			s.spriteRect = rect;
			s.spritePivot = pivot;
			s.spritePixelsPerUnit = pixelsPerUnit;
			s.name = texture != null ? texture.name : "";
			return s;
		}
	}

	public class Font : Object {
		public Font () {
		}

		public Font (string name) {
			this.name = name;
		}
	}
}

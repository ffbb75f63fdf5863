// Stand-in for Unity's RectTransform (UnityEngine): anchors, pivot, size and the rect they give.
using System;

namespace UnityEngine {
	public class RectTransform : Transform {
		Vector2 rectAnchorMin = new Vector2 (0.5f, 0.5f);
		Vector2 rectAnchorMax = new Vector2 (0.5f, 0.5f);
		Vector2 rectSizeDelta = new Vector2 (100f, 100f);
		Vector2 rectPivot = new Vector2 (0.5f, 0.5f);
		Vector2 rectAnchoredPosition = Vector2.zero;

		public override Vector3 localPosition {
			get {
				Vector2 a = AnchorReference ();
				return new Vector3 (a.x + rectAnchoredPosition.x, a.y + rectAnchoredPosition.y, localPos.z);
			}
			set {
				Vector2 a = AnchorReference ();
				rectAnchoredPosition = new Vector2 (value.x - a.x, value.y - a.y);
				localPos = value;
			}
		}

		public Vector2 anchorMin {
			get { return rectAnchorMin; }
			set { rectAnchorMin = value; }
		}

		public Vector2 anchorMax {
			get { return rectAnchorMax; }
			set { rectAnchorMax = value; }
		}

		public Vector2 pivot {
			get { return rectPivot; }
			set { rectPivot = value; }
		}

		public Vector2 sizeDelta {
			get { return rectSizeDelta; }
			set { rectSizeDelta = value; }
		}

		public Vector2 anchoredPosition {
			get { return rectAnchoredPosition; }
			set { rectAnchoredPosition = value; }
		}

		public Rect rect {
			get {
				Vector2 size = Size ();
				return new Rect (-rectPivot.x * size.x, -rectPivot.y * size.y, size.x, size.y);
			}
		}

		Vector2 Size () {
			RectTransform p = parentTransform as RectTransform;
			// A rect with no RectTransform parent takes the whole screen and ignores its own
			// sizeDelta; in Unity that holds only for a screen-space canvas, and any other root is
			// sized by its sizeDelta.
			if (p == null) return new Vector2 (Screen.width, Screen.height);
			Vector2 ps = p.Size ();
			return new Vector2 (ps.x * (rectAnchorMax.x - rectAnchorMin.x) + rectSizeDelta.x, ps.y * (rectAnchorMax.y - rectAnchorMin.y) + rectSizeDelta.y);
		}

		Vector2 AnchorReference () {
			RectTransform p = parentTransform as RectTransform;
			if (p == null) return Vector2.zero;
			Rect r = p.rect;
			float ax = rectAnchorMin.x + (rectAnchorMax.x - rectAnchorMin.x) * rectPivot.x;
			float ay = rectAnchorMin.y + (rectAnchorMax.y - rectAnchorMin.y) * rectPivot.y;
			return new Vector2 (r.x + r.width * ax, r.y + r.height * ay);
		}

		public void GetWorldCorners (Vector3[] corners) {
			Rect r = rect;
			corners[0] = TransformPoint (new Vector3 (r.xMin, r.yMin, 0f));
			corners[1] = TransformPoint (new Vector3 (r.xMin, r.yMax, 0f));
			corners[2] = TransformPoint (new Vector3 (r.xMax, r.yMax, 0f));
			corners[3] = TransformPoint (new Vector3 (r.xMax, r.yMin, 0f));
		}
	}
}

// Not a Unity type: where a RectTransform lies on the screen (pixels, origin bottom-left), for the pointer.
namespace UnityEngine.UI {
	internal static class ScreenRects {
		// The root canvas fills the screen; a rect's world corners are taken into the root's space and scaled to the screen.
		public static Rect Of (RectTransform rt) {
			RectTransform root = rt;
			for (Transform t = rt; t != null; t = t.parent) {
				if (t is RectTransform && t.GetComponent<Canvas> () != null) root = (RectTransform)t;
			}
			Rect r = root.rect;
			Vector3[] corners = new Vector3[4];
			rt.GetWorldCorners (corners);
			float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
			foreach (Vector3 corner in corners) {
				Vector3 p = root.InverseTransformPoint (corner);
				float x = (p.x - r.xMin) * Screen.width / r.width;
				float y = (p.y - r.yMin) * Screen.height / r.height;
				xMin = Mathf.Min (xMin, x);
				yMin = Mathf.Min (yMin, y);
				xMax = Mathf.Max (xMax, x);
				yMax = Mathf.Max (yMax, y);
			}
			return new Rect (xMin, yMin, xMax - xMin, yMax - yMin);
		}
	}
}

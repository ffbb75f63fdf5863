// Stand-in for Unity's ScrollRect (UnityEngine.UI): content moved inside the rect by dragging or by the normalized positions; onValueChanged reports, in LateUpdate, each change of the content's place or size.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ScrollRect : UIBehaviour, IDragHandler {
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> {
		}

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent ();
		[NonSerialized] Rect prevContent;
		[NonSerialized] Rect prevView;

		public RectTransform content {
			get { return m_Content; }
			set { m_Content = value; }
		}

		public bool horizontal {
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical {
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public ScrollRectEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public float horizontalNormalizedPosition {
			get { return GetNormalized (0); }
			set { SetNormalized (0, value); }
		}

		public float verticalNormalizedPosition {
			get { return GetNormalized (1); }
			set { SetNormalized (1, value); }
		}

		public Vector2 normalizedPosition {
			get { return new Vector2 (GetNormalized (0), GetNormalized (1)); }
		}

		RectTransform viewRect {
			get { return transform as RectTransform; }
		}

		// Along axis (0 x, 1 y), in the view's own space: the content's ends, and the view's start and size.
		void Extent (int axis, out float min, out float max, out float viewMin, out float viewSize) {
			Vector3[] corners = new Vector3[4];
			m_Content.GetWorldCorners (corners);
			min = float.MaxValue;
			max = float.MinValue;
			foreach (Vector3 corner in corners) {
				float p = viewRect.InverseTransformPoint (corner)[axis];
				min = Mathf.Min (min, p);
				max = Mathf.Max (max, p);
			}
			Rect view = viewRect.rect;
			viewMin = axis == 0 ? view.xMin : view.yMin;
			viewSize = axis == 0 ? view.width : view.height;
		}

		// As Unity: how far the view has travelled over the hidden part of the content, 0 at its left/bottom end.
		float GetNormalized (int axis) {
			if (m_Content == null) return 0f;
			float min, max, viewMin, viewSize;
			Extent (axis, out min, out max, out viewMin, out viewSize);
			if (max - min <= viewSize) return viewMin > min ? 1f : 0f;
			return (viewMin - min) / (max - min - viewSize);
		}

		// As Unity's layout rebuild on enable: the bounds are taken, nothing is reported.
		void OnEnable () {
			Bounds (out prevContent, out prevView);
		}

		// As Unity: the view's or the content's bounds changed since the last frame (moved, or resized by its layout).
		void LateUpdate () {
			Rect content, view;
			Bounds (out content, out view);
			if (content == prevContent && view == prevView) return;
			prevContent = content;
			prevView = view;
			m_OnValueChanged.Invoke (normalizedPosition);
		}

		void Bounds (out Rect content, out Rect view) {
			content = view = new Rect ();
			if (m_Content == null) return;
			float xMin, xMax, yMin, yMax, viewX, viewY, width, height;
			Extent (0, out xMin, out xMax, out viewX, out width);
			Extent (1, out yMin, out yMax, out viewY, out height);
			content = new Rect (xMin, yMin, xMax - xMin, yMax - yMin);
			view = new Rect (viewX, viewY, width, height);
		}

		// Moves the content to the position (0..1); LateUpdate reports it.
		void SetNormalized (int axis, float value) {
			if (m_Content == null) return;
			float min, max, viewMin, viewSize;
			Extent (axis, out min, out max, out viewMin, out viewSize);
			float offset = viewMin - Mathf.Clamp01 (value) * (max - min - viewSize) - min;
			if (Mathf.Abs (offset) < 0.01f) return;
			Vector3 local = Vector3.zero;
			local[axis] = offset;
			Vector3 world = viewRect.TransformVector (local);
			Transform parent = m_Content.parent;
			m_Content.localPosition += parent == null ? world : parent.InverseTransformVector (world);
		}

		// Dragging moves the content with the pointer along the enabled axes, as far as the content reaches.
		public virtual void OnDrag (PointerEventData eventData) {
			if (m_Content == null || eventData.button != PointerEventData.InputButton.Left || !IsActive ()) return;
			Rect screen = ScreenRects.Of (viewRect);
			Rect view = viewRect.rect;
			if (m_Horizontal && screen.width > 0f) Scroll (0, eventData.delta.x * view.width / screen.width);
			if (m_Vertical && screen.height > 0f) Scroll (1, eventData.delta.y * view.height / screen.height);
		}

		void Scroll (int axis, float by) {
			float min, max, viewMin, viewSize;
			Extent (axis, out min, out max, out viewMin, out viewSize);
			float hidden = max - min - viewSize;
			if (hidden > 0f) SetNormalized (axis, (viewMin - min - by) / hidden);
		}
	}
}

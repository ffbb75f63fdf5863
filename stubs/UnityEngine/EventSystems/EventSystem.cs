// Stand-in for Unity's EventSystem with its StandaloneInputModule and GraphicRaycaster (UnityEngine.EventSystems):
// mouse button 0 of UnityEngine.Input reaches the pointer and drag handlers of the UI under the pointer.
using System;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
	public class EventSystem : UIBehaviour {
		static EventSystem s_Current;

		[SerializeField] int m_DragThreshold = 5;
		[NonSerialized] PointerEventData pointer;

		public static EventSystem current {
			get { return s_Current; }
			set { s_Current = value; }
		}

		public int pixelDragThreshold {
			get { return m_DragThreshold; }
			set { m_DragThreshold = value; }
		}

		void OnEnable () {
			if (s_Current == null || !s_Current.isActiveAndEnabled) s_Current = this;
		}

		void OnDisable () {
			pointer = null;
			if (s_Current == this) s_Current = null;
		}

		void Update () {
			if (current != this) return;
			Vector3 mouse = UnityEngine.Input.mousePosition;
			Vector2 position = new Vector2 (mouse.x, mouse.y);
			if (UnityEngine.Input.GetMouseButtonDown (0)) Press (position);
			if (UnityEngine.Input.GetMouseButtonUp (0)) Release (position);
			else if (pointer != null) Drag (position);
		}

		// Pointer down goes to the nearest handler at or above what is under the pointer; the nearest drag handler is remembered.
		void Press (Vector2 position) {
			pointer = new PointerEventData (this);
			pointer.button = PointerEventData.InputButton.Left;
			pointer.position = position;
			pointer.pressPosition = position;
			pointer.delta = Vector2.zero;
			GameObject over = RaycastAll (position);
			pointer.pointerPress = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler> (over, pointer, (h, e) => h.OnPointerDown ((PointerEventData)e));
			pointer.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler> (over);
		}

		// Past the drag threshold the drag begins; a press held elsewhere than the drag target is let go (pointer up, still dragging).
		void Drag (Vector2 position) {
			pointer.delta = position - pointer.position;
			pointer.position = position;
			if (pointer.pointerDrag == null || pointer.delta.sqrMagnitude == 0f) return;
			if (!pointer.dragging && (position - pointer.pressPosition).sqrMagnitude >= m_DragThreshold * m_DragThreshold) {
				ExecuteEvents.Execute<IBeginDragHandler> (pointer.pointerDrag, pointer, (h, e) => h.OnBeginDrag ((PointerEventData)e));
				pointer.dragging = true;
			}
			if (!pointer.dragging) return;
			if (pointer.pointerPress != pointer.pointerDrag) {
				ExecuteEvents.Execute<IPointerUpHandler> (pointer.pointerPress, pointer, (h, e) => h.OnPointerUp ((PointerEventData)e));
				pointer.pointerPress = null;
			}
			ExecuteEvents.Execute<IDragHandler> (pointer.pointerDrag, pointer, (h, e) => h.OnDrag ((PointerEventData)e));
		}

		void Release (Vector2 position) {
			if (pointer == null) return;
			pointer.delta = position - pointer.position;
			pointer.position = position;
			ExecuteEvents.Execute<IPointerUpHandler> (pointer.pointerPress, pointer, (h, e) => h.OnPointerUp ((PointerEventData)e));
			if (pointer.dragging) ExecuteEvents.Execute<IEndDragHandler> (pointer.pointerDrag, pointer, (h, e) => h.OnEndDrag ((PointerEventData)e));
			pointer = null;
		}

		// The top-most graphic under the point: active, enabled and a raycast target, under enabled canvases and
		// no CanvasGroup that lets the pointer through. Later canvases and later siblings are drawn on top.
		GameObject RaycastAll (Vector2 position) {
			GameObject hit = null;
			foreach (Canvas canvas in FindObjectsOfType<Canvas> ()) {
				if (canvas.isRootCanvas) Raycast (canvas.transform, position, ref hit);
			}
			return hit;
		}

		void Raycast (Transform t, Vector2 position, ref GameObject hit) {
			if (!t.gameObject.activeSelf) return;
			Canvas canvas = t.GetComponent<Canvas> ();
			if (canvas != null && !canvas.enabled) return;
			CanvasGroup group = t.GetComponent<CanvasGroup> ();
			if (group != null && group.enabled && !group.blocksRaycasts) return;
			foreach (Graphic g in t.GetComponents<Graphic> ()) {
				if (g.enabled && g.raycastTarget && g.rectTransform != null && ScreenRects.Of (g.rectTransform).Contains (position)) hit = g.gameObject;
			}
			for (int i = 0; i < t.childCount; i++) Raycast (t.GetChild (i), position, ref hit);
		}
	}
}

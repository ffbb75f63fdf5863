// Stand-in for Unity's Slider (UnityEngine.UI): a value between minValue and maxValue, set by code or by the pointer along it (left to right).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Slider : Selectable, IDragHandler {
		[Serializable]
		public class SliderEvent : UnityEvent<float> {
		}

		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent ();

		public float minValue {
			get { return m_MinValue; }
			set { m_MinValue = value; Set (m_Value); }
		}

		public float maxValue {
			get { return m_MaxValue; }
			set { m_MaxValue = value; Set (m_Value); }
		}

		public virtual float value {
			get { return m_Value; }
			set { Set (value); }
		}

		public SliderEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		// A change of value (clamped to the range) tells onValueChanged.
		void Set (float input) {
			float v = Mathf.Clamp (input, m_MinValue, m_MaxValue);
			if (v == m_Value) return;
			m_Value = v;
			m_OnValueChanged.Invoke (v);
		}

		void Follow (PointerEventData eventData) {
			RectTransform rt = transform as RectTransform;
			if (rt == null || eventData.button != PointerEventData.InputButton.Left || !IsActive () || !IsInteractable ()) return;
			Rect r = ScreenRects.Of (rt);
			if (r.width > 0f) Set (Mathf.Lerp (m_MinValue, m_MaxValue, (eventData.position.x - r.xMin) / r.width));
		}

		public override void OnPointerDown (PointerEventData eventData) {
			base.OnPointerDown (eventData);
			Follow (eventData);
		}

		public virtual void OnDrag (PointerEventData eventData) {
			Follow (eventData);
		}
	}
}

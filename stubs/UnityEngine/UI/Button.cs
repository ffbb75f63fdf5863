// Stand-in for Unity's Button (UnityEngine.UI): onClick, a UnityEvent run when the button is pressed.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Button : Selectable {
		[Serializable]
		public class ButtonClickedEvent : UnityEvent {
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent ();

		public ButtonClickedEvent onClick {
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}
}

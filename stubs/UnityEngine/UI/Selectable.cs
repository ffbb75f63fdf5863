// Stand-in for Unity's Selectable (UnityEngine.UI): the base of the controls; interactable, and it takes the pointer press.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler {
		[SerializeField] bool m_Interactable = true;
		[System.NonSerialized] protected bool isPointerDown;

		public bool interactable {
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// Interactable itself and in every enclosing CanvasGroup.
		public virtual bool IsInteractable () {
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup> ();
				if (group != null && group.enabled && !group.interactable) return false;
			}
			return true;
		}

		public virtual void OnPointerDown (PointerEventData eventData) {
			if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = true;
		}

		public virtual void OnPointerUp (PointerEventData eventData) {
			if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false;
		}
	}
}

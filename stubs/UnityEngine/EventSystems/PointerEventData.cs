// Stand-in for Unity's BaseEventData and PointerEventData (UnityEngine.EventSystems): what a pointer event tells its handlers.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public BaseEventData (EventSystem eventSystem) {
		}
	}

	public class PointerEventData : BaseEventData {
		public enum InputButton {
			Left,
			Right,
			Middle
		}

		public PointerEventData (EventSystem eventSystem) : base (eventSystem) {
		}

		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
		public bool dragging { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
	}
}

// Stand-in for Unity's Input (UnityEngine): the mouse button and pointer that the host sets through Engine.
namespace UnityEngine {
	public static class Input {
		static bool held;
		static bool pendingDown, pendingUp;
		static bool downThisFrame, upThisFrame;
		static Vector3 pointer;

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition {
			get { return pointer; }
		}

		/// <summary>
		/// Only button 0 is ever reported and buttons 1 and 2 always read false, unlike Unity,
		/// which also tracks the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && downThisFrame;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && upThisFrame;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && (held || downThisFrame);
		}

		internal static void Press (float x, float y) {
			pointer = new Vector3 (x, y, 0f);
			held = true;
			pendingDown = true;
		}

		internal static void Move (float x, float y) {
			pointer = new Vector3 (x, y, 0f);
		}

		internal static void Release (float x, float y) {
			pointer = new Vector3 (x, y, 0f);
			held = false;
			pendingUp = true;
		}

		internal static void BeginFrame () {
			downThisFrame = pendingDown;
			upThisFrame = pendingUp;
			pendingDown = pendingUp = false;
		}

		internal static void EndFrame () {
			downThisFrame = upThisFrame = false;
		}

		internal static void Reset () {
			held = pendingDown = pendingUp = downThisFrame = upThisFrame = false;
			pointer = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}

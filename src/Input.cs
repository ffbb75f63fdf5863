/*
 * Shadows UnityEngine.Input for code in the global namespace, passing mouse queries through but
 * reporting no button presses while user interaction is turned off.
 */
using UnityEngine;

public class Input : MonoBehaviour {

	static bool userInteractionOff;

	public static bool multiTouchEnabled {
		get { return UnityEngine.Input.multiTouchEnabled; }
		set { UnityEngine.Input.multiTouchEnabled = value; }
	}

	public static Vector3 mousePosition {
		// The position is still reported while interaction is off.
		get { return UnityEngine.Input.mousePosition; }
	}

	public static bool GetMouseButtonDown (int button) {
		return !userInteractionOff && UnityEngine.Input.GetMouseButtonDown (button);
	}

	public static bool GetMouseButtonUp (int button) {
		return !userInteractionOff && UnityEngine.Input.GetMouseButtonUp (button);
	}

	public static bool GetMouseButton (int button) {
		return !userInteractionOff && UnityEngine.Input.GetMouseButton (button);
	}

	public static void TurnOffUserInteraction () {
		userInteractionOff = true;
	}

	public static void TurnOnUserInteraction () {
		userInteractionOff = false;
	}
}

/*
 * Mirrors the Animator's IsOpen flag and lets a menu take UI clicks only while it is open.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public bool IsOpen {
		get { return GetComponent<Animator> ().GetBool ("IsOpen"); }
		set { GetComponent<Animator> ().SetBool ("IsOpen", value); }
	}

	void Update () {
		GetComponent<CanvasGroup> ().blocksRaycasts = IsOpen;
	}
}

/*
 * Scrolls a strip of substance cards by drag: a press on layer 9 is tracked, a drag past a small
 * threshold becomes animation frames played on every card, and a release without drag buys or
 * applies the pressed card's material. The startStop and endStop flags halt scrolling at either
 * end.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubstanceCardsManager : MonoBehaviour {

	public bool startStop;
	public bool endStop;

	/// <summary>
	/// Frames scrolled per full screen-width drag, also passed to PlayFrame as the clip frame
	/// count.
	/// </summary>
	private float frameCount = 60;
	private List<SubstanceCard> cards;
	private Animation scrollAnimation;
	private Camera sceneCamera;

	private bool pressed;
	private bool dragging;
	private float downX;
	private float lastX;
	private SubstanceCard pressedCard;

	void Awake () {
		scrollAnimation = GetComponent<Animation> ();
		cards = new List<SubstanceCard> ();
		foreach (Transform child in transform) {
			if (child.name != "COLLIDER") {
				cards.Add (child.GetComponent<SubstanceCard> ());
			}
		}
	}

	void Start () {
		sceneCamera = GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera").GetComponent<Camera> ();
	}

	public void StartOpenCategory () {
		startStop = false;
		endStop = false;
		foreach (SubstanceCard card in cards) {
			card.SetStartNum (0);
			// Puts each card's clip at the midpoint of its slot: with 4 cards, card number 1
			// starts at (1+0.5)/4 = 0.375.
			scrollAnimation [card.name].normalizedTime = (card.MyCurrentCardNum + 0.5f) / cards.Count;
		}
	}

	public void RefreshSelection () {
		foreach (SubstanceCard card in cards) {
			card.RefreshSelection ();
		}
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			if (Physics.Raycast (sceneCamera.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity, 1 << 9)) {
				pressed = true;
				dragging = false;
				downX = Input.mousePosition.x;
				lastX = downX;
				pressedCard = hit.transform.parent.GetComponent<SubstanceCard> ();
			}
		} else if (pressed && Input.GetMouseButton (0)) {
			float x = Input.mousePosition.x;
			// A move of more than 1/200 of the screen width turns the press into a drag, so a
			// slightly jittery tap still counts as a click.
			if (!dragging && Mathf.Abs (x - downX) > Screen.width / 200f) {
				dragging = true;
			}
			if (dragging) {
				Scroll ((x - lastX) / Screen.width * frameCount);
				lastX = x;
			}
		} else if (pressed && Input.GetMouseButtonUp (0)) {
			pressed = false;
			if (!dragging && pressedCard != null) {
				ScrollItem item = pressedCard.loadItem.GetComponent<ScrollItem> ();
				GameObject price = pressedCard.transform.GetChild (0).FindChild ("Price").gameObject;
				// A card with a visible price is applied only if the purchase succeeds; a hidden
				// price applies it directly.
				if (!price.activeSelf || SaveMenager.BuyItem (item.currentMaterial.id, item.currentMaterial.price, "mat")) {
					price.SetActive (false);
					item.SetMaterial ();
				}
			}
		}
	}

	void Scroll (float frames) {
		// Plays at most one frame per pass so the stop flags are rechecked between steps; 2.5
		// frames run as 1, 1, 0.5.
		while (frames != 0) {
			float step = Mathf.Clamp (frames, -1, 1);
			if ((step > 0 && startStop) || (step < 0 && endStop && !startStop)) {
				break;
			}
			foreach (SubstanceCard card in cards) {
				StartCoroutine (scrollAnimation.PlayFrame (card.name, step, frameCount, card));
			}
			frames -= step;
			UpdateStops ();
		}
		RefreshSelection ();
	}

	void UpdateStops () {
		startStop = false;
		endStop = false;
		foreach (SubstanceCard card in cards) {
			if (!card.transform.GetChild (0).GetComponent<Collider> ().enabled) {
				if (card.MyCurrentCardNum < 0) {
					startStop = true;
				} else {
					endStop = true;
				}
			}
		}
	}
}

/*
 * On start, hides the Facebook button once logged in, and shows daily rewards when server time has
 * reached one reward interval after the last claim, or at once if none is stored.
 */
using UnityEngine;
using System;

public class GiftLogic : MonoBehaviour {

	public GameObject facebookButton;

	void Start () {
		if (PlayerPrefs.HasKey ("FacebookLoged")) {
			DisableFacebookButton ();
		}

		DateTime serverDate = DateTime.Parse (GlobalVariables.serverDateTime);
		DateTime dueDate = serverDate;
		if (PlayerPrefs.HasKey ("lastDailyRewards")) {
			dueDate = DateTime.Parse (PlayerPrefs.GetString ("lastDailyRewards")).AddSeconds (GlobalVariables.durationMultiPlicator);
		}
		if (serverDate >= dueDate) {
			GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("DailyReward").GetComponent<DailyRewards> ().ShowDailyRewards (dueDate);
		}
	}

	public void DisableFacebookButton () {
		facebookButton.SetActive (false);
	}
}

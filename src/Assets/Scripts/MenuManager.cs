/*
 * Switches between UI menus, keeping one open at a time and remembering the previous one for Back,
 * and shows alerts whose OK action depends on which message was shown. It also writes popup
 * messages and button colors, and reaches the accessories manager through a fixed scene path.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour {

	public Menu CurrentMenu;
	public bool READ_FROM_PROJECT_XML = true;
	public bool sameButton;

	public GameObject nativePrefabMainMenu;
	public GameObject nativeHolderMainMenu;
	public GameObject nativePrefabChooseHeels;
	public GameObject nativeHolderChooseHeels;
	public GameObject nativePrefabInApp;
	public GameObject nativeHolderInApp;
	public GameObject nativePrefabOptions;
	public GameObject nativeHolderOptions;
	public GameObject nativePrefabShare;
	public GameObject nativeHolderShare;

	private Menu lastMenu;
	private int alertIndex;

	public string typeOfShoe {
		get { return GlobalVariables.currentShoe.currentMaterialName; }
	}

	void Start () {
		ShowMenu (CurrentMenu);
	}

	public void ShowMenu (Menu menu) {
		// Turns off the accessory tint only when the switch enters or leaves BuildMode4, not when
		// moving between other menus.
		if ((CurrentMenu.name == "BuildMode4") != (menu.name == "BuildMode4")) {
			GetAccessoriesMenager ().animatedTint = false;
		}
		CurrentMenu.IsOpen = false;
		// Only one menu back is remembered, so calling BackToLastMenu twice toggles between the
		// same two menus.
		lastMenu = CurrentMenu;
		CurrentMenu = menu;
		CurrentMenu.IsOpen = true;
	}

	public void BackToLastMenu () {
		ShowMenu (lastMenu);
	}

	public void ShowAlert (int i) {
		alertIndex = i;
		LanguageManager languageManager = GetComponent<LanguageManager> ();
		Transform alert = transform.FindChild ("Alert");
		// Index -1 shows the login text instead of an entry from the message list.
		if (i == -1) {
			alert.FindChild ("Message").GetComponent<Text> ().text = languageManager.logIn;
		} else {
			alert.FindChild ("Message").GetComponent<Text> ().text = languageManager.listOfMessages [i];
		}
		ShowMenu (alert.GetComponent<Menu> ());
	}

	public void AlertOK () {
		// Returns to the menu before the alert first, so for index 6 the in-app menu then opens on
		// top of that one.
		BackToLastMenu ();
		if (alertIndex == 3) {
			GetAccessoriesMenager ().RemoveAllAccessFromModel ();
		}
		if (alertIndex == 6) {
			ShowMenu (transform.FindChild ("InAppAndroid").GetComponent<Menu> ());
		}
	}

	public void ShowMessageOnPopup (int i) {
		LanguageManager languageManager = GetComponent<LanguageManager> ();
		languageManager.messagePopupObj.text = languageManager.listOfMessages [i];
		languageManager.messagePopupObj.transform.parent.GetComponent<Animator> ().SetBool ("IsOpen", true);
	}

	public void SetColorsToButtons (string materialName, List<Color> colors) {
		Transform button = transform.FindChild ("BuildMode3").FindChild (materialName + "Button");
		if (button != null) {
			button.FindChild ("Color_1").GetComponent<Image> ().color = colors [0];
			button.FindChild ("Color_2").GetComponent<Image> ().color = colors [1];
		}
	}

	public void PlayStopAnimationShare (Animator animator) {
		animator.SetBool ("IsOpen", !animator.GetBool ("IsOpen"));
	}

	AccessoriesMenager GetAccessoriesMenager () {
		return GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera").GetComponent<AccessoriesMenager> ();
	}
}

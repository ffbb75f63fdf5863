/*
 * Handles Facebook login, logout, photo sharing and page opening, and stays alive across scene
 * loads. Flags set before a login (isLogin, isOpenPage, isAlreadyCallGetPermisson) decide what
 * LoginCallback does once the login succeeds: a plain login stops there, while a login started by
 * sharing or page opening resumes that action. PlayerPrefs keep the session ("user",
 * "FacebookLoged") and a one-time login reward flag. UI objects are found by path under
 * UiCanvasMainMenu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook;
using System;



public class FacebookManager : MonoBehaviour {

	public static bool Ulogovan = false;
	public static string stranica = string.Empty;

	private static bool otisaoDaLajkuje = false;
	public static string IDstranice = string.Empty;
	private static bool lajkovao = false;
	private static int nagrada = 0;

	public static string lokacijaProvere = "Shop";
	string instagramMessage = "Look at the stylish shoes I've designed! Try out this app and let's see your creations! @shoestudioapp";
	public string shareTo;
	public GameObject priceFacebook;
	LanguageManager languageManagerSrpit;

	private static bool isLogin = false;


	public void ShareTo(string type){
	
		// The lookup ends at Placeholder, so its parent is the InputField whose text is set below.
		GameObject holder = GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("TextShare").FindChild ("Panel").FindChild ("InputField").FindChild ("Placeholder").gameObject;
		if (type == "ShareToInstagram") {
			holder.transform.parent.GetComponent<InputField> ().text = instagramMessage;
		}
		else{
			holder.transform.parent.GetComponent<InputField> ().text = string.Empty;
		}
		// shareTo is later compared in SharePost(bool) and also passed as the name of the Java
		// method called on the Android activity.
		shareTo = type;
	}


	public void SharePost(){
	
		// Clearing the flag allows one publish permission request for each share the user starts.
		isAlreadyCallGetPermisson = false;
		SharePost (true);
	}


	public void SetLoginButtonText(){
	
		GameObject canvasUi = GameObject.Find ("UiCanvasMainMenu");
		if (canvasUi != null) {
			// The user counts as logged in if the SDK session is active or the saved user is
			// anything other than "guest".
			if (FB.IsLoggedIn || PlayerPrefs.GetString ("user") != "guest") {
				languageManagerSrpit.logInObj.text = languageManagerSrpit.logOut;
				languageManagerSrpit.logInObj_1.text = languageManagerSrpit.logOut;
			} else {
				languageManagerSrpit.logInObj.text = languageManagerSrpit.logIn;
				languageManagerSrpit.logInObj_1.text = languageManagerSrpit.logIn;
			}
		}
	}

	// Awake function from Unity's MonoBehavior
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		FB.Init(OnInitComplete, OnHideUnity);
		if (FB.IsLoggedIn == true) {
			Ulogovan = true;
			Debug.Log ("Ulogovan: " + Ulogovan);
		} else {
			Ulogovan = false;
		}
	
	}

	void Start(){
		
		// The key is created with 1 only once; LoginCallback sets it to 0 after paying the login
		// reward.
		if (!PlayerPrefs.HasKey ("FacebookLogin")) {
			PlayerPrefs.SetInt ("FacebookLogin", 1);
		}
		// SetLoginButtonText and UserLogin read this component, which must sit on the same
		// GameObject.
		languageManagerSrpit = gameObject.GetComponent<LanguageManager>();

		SetLoginButtonText ();
	}

	/// <summary>
	/// A null likeButton keeps the previously stored button; once "LikeStranica" exists the button
	/// stays hidden whatever flag is.
	/// </summary>
	public void SetActiveLikeFacebook(GameObject likeButton,bool flag){

		if (likeButton != null) {
			this.likeFacebook = likeButton;
		}
		
		if (likeFacebook != null) {
			
			if (PlayerPrefs.HasKey ("LikeStranica")) {
				likeFacebook.SetActive (false);
			}else{
				likeFacebook.SetActive (flag);
			}
		}

	}

	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
		// A login requested through AutoLogin before initialisation finished is carried out here.
		if (callLogin)
			UserLogin ();
	}

	/// <summary>
	/// Waits frame by frame until the current menu is none of the listed overlay menus, then shows
	/// alert -1.
	/// </summary>
	IEnumerator ShowLogIn()
	{
		bool stopDailyAwards = true;

		while (stopDailyAwards) {
			
			Menu currentMenu = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ().CurrentMenu;
			if ((currentMenu).name == "InAppAndroid" || (currentMenu).name == "InAppIOS" || (currentMenu).name == "Options" || (currentMenu).name == "DailyReward" || (currentMenu).name == "TextShare" || (currentMenu).name == "Alert") {
				stopDailyAwards = true;
			} else {
				stopDailyAwards = false;
			}

			yield return new WaitForEndOfFrame ();
		}
			
		MenuManager menuMenagerScript = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ();
		menuMenagerScript.ShowAlert (-1); // show message about log in with close button
	}

	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}

	public void FacebookLogin()
	{
		FB.Login("email, user_likes, user_photos", LoginCallback);
	}

	private bool isInit;
	private bool callLogin;
	public void AutoLogin()
	{
		// Before FB.Init has completed, the login is deferred to OnInitComplete through callLogin.
		if (isInit) 
			UserLogin ();
		else
			callLogin = true;
	}
	public void SetLogedIn()
	{
		UpdateDataToParse ();
		MenuManager menuManager = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ();
		menuManager.ShowMessageOnPopup (0);// FACEBOOK LOGIN POPUP INDEX IS 0
	}

	public void UserLogin()
	{
		// Setting isLogin makes LoginCallback stop after the login instead of resuming a share or
		// page opening.
		isLogin = true;
		
	
		// The button caption decides the action: showing the localised logIn text means log in,
		// anything else means log out.
		if (languageManagerSrpit.logInObj.text == languageManagerSrpit.logIn) {
			FacebookLogin ();
		}
		else{

			UserLogOut ();
		}
		SetLoginButtonText ();
	}

	public void UserLogOut()
	{
		FB.Logout ();
		// Logging out resets the saved user to "guest", which SetLoginButtonText then reads as
		// logged out.
		PlayerPrefs.SetString ("user","guest");
		SaveMenager.SetPlayer ();
	}


	public void LoginCallback(FBResult result)
	{
		Debug.Log("LoginCallback");

		// Three outcomes: an SDK error, a cancelled login (no error but no session), or success.
		if (result.Error != null){
			Debug.Log("Login error: " + result.Error.ToString());
		}else if (!FB.IsLoggedIn){
			Debug.Log ("Login canceled by user");
		}else{
			

			PlayerPrefs.SetString ("FacebookLoged", "true");
			// The key is written just above, so this branch runs on every successful login.
			if (PlayerPrefs.HasKey ("FacebookLoged")) {
				
				priceFacebook.SetActive (false);
				GiftLogic gift = (GameObject.Find ("ShoeStandScene").transform.FindChild ("HolderCamera").FindChild ("SceneCamera")).GetComponent<GiftLogic> ();
				gift.DisableFacebookButton ();
			}
			// Pays 200 coins on the first successful login only, then clears the flag.
			if (PlayerPrefs.GetInt ("FacebookLogin") == 1) {
				SaveMenager.AddMoney (200);
				PlayerPrefs.SetInt ("FacebookLogin", 0);
			}


			PlayerPrefs.Save ();

			SetLogedIn ();

			// A login started by OpenPage or SharePost resumes that action; isOpenPage chooses
			// which.
			if (!isLogin) {
				if(isOpenPage){
					OpenPage ();
				}else{
					SharePost (false);
				}

			}	
			Debug.Log("Login results: " + result.Text);


		}
	}



	void UpdateDataToParse(){
		SetLoginButtonText ();
	}

	/// <summary>
	/// Takes the texture of the share preview sprite, encodes it as PNG and posts it to me/photos
	/// with the typed message; PhotoCallback shows popup 1 on success.
	/// </summary>
	void UploadPhotoOnFacebook(){
		var canvasUi = GameObject.Find ("UiCanvasMainMenu").gameObject;
		var photo = (canvasUi.transform.FindChild ("BuildMode4").FindChild ("SharePicture").FindChild ("Photo").FindChild ("Image1")).GetComponent<Image>();
		Texture2D tex = photo.sprite.texture;
		if (tex == null) {
			Debug.Log("Textura je prazna");
			return;
		}
		byte[] screenshot = tex.EncodeToPNG();
		Debug.Log("Textura je :" + screenshot.Length);

		var wwwForm = new WWWForm();

		wwwForm.AddBinaryData("photo", screenshot, "screenshoot.png");

		string messageText = (GameObject.Find ("UiCanvasMainMenu").transform.FindChild ("TextShare").FindChild ("Panel").FindChild ("InputField").FindChild ("Text")).GetComponent<Text> ().text;
		wwwForm.AddField ("message", messageText);

		FB.API("me/photos", HttpMethod.POST, PhotoCallback, wwwForm);
	}

	private void PhotoCallback(FBResult result)
	{
		if(result.Error == null)
		{
			MenuManager menuManager = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>();
			menuManager.ShowMessageOnPopup(1); // FACEBOOK SHARE POPUP INDEX IS 1
		}
		else
		{
			Debug.Log("result.Error: "+result.Error.ToString());
		}

		Debug.Log("PhotoCallback : " + result.Text);
	}

	/// <summary>
	/// Facebook sharing goes through the Graph API; every other target calls an Android activity
	/// method named by shareTo.
	/// </summary>
	public void SharePost(bool backToMenu){
	
		if (backToMenu) {
			MenuManager menuManager = GameObject.Find ("UiCanvasMainMenu").GetComponent<MenuManager> ();
			menuManager.BackToLastMenu ();
		}

		if (shareTo == "ShareToFacebook") {

			isOpenPage = false;
			isLogin = false;
			if (FB.IsLoggedIn) {
			
				// Checks publish_actions. If granted, the photo is uploaded. If missing or not
				// granted, it is requested once through FB.Login; LoginCallback then calls
				// SharePost(false), which checks again, and a second refusal resets the flag and
				// ends the share.
				FB.API ("/me/permissions", HttpMethod.GET, (FBResult response) => {
					Debug.Log (response.Text.ToString());
					var data = Facebook.MiniJSON.Json.Deserialize(response.Text) as Dictionary<string, object>;
					if (data == null || !data.ContainsKey ("data")) {
						return;
					}
					var dataObject = (List<object>) data["data"];
					
					bool rekao = true;
					foreach (Dictionary<string, object> data1 in dataObject) {
						if (data1 ["permission"].ToString () == "publish_actions") {
							if (data1 ["status"].ToString () == "granted") {
								UploadPhotoOnFacebook ();
							} else {
								if (!isAlreadyCallGetPermisson) {
									isAlreadyCallGetPermisson = true;
									FB.Login ("publish_actions", LoginCallback);
								} else {
									isAlreadyCallGetPermisson = false;
								}
							}
							rekao = false;
							break;
						}
					}

					if (rekao && !isAlreadyCallGetPermisson) {
						isAlreadyCallGetPermisson = true;
						FB.Login ("publish_actions", LoginCallback);
					} else if (rekao) {
						isAlreadyCallGetPermisson = false;
					}


				}, (Dictionary<string, string>)null);
			}else{
				FacebookLogin();
			}
		}else{
			Debug.Log("ShareTo: " + shareTo);
			string messageText = (GameObject.Find("UiCanvasMainMenu").transform.FindChild("TextShare").FindChild("Panel").FindChild("InputField").FindChild("Text")).GetComponent<Text>().text;
			// Uses the Android activity through JNI; Instagram shares a different saved image than
			// the other targets.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if (shareTo == "ShareToInstagram") {
						jo.Call(shareTo, Parser.GetDataPath () + "/SaveForShareInstagram.png", messageText);
					} else {
						jo.Call(shareTo, Parser.GetDataPath () + "/SaveForShareFacebookTwiter.png", messageText);
					}
				}
			}
		}

	}

	public void OpenPage(){
	
		// These flags make a login started from here reopen the page in LoginCallback.
		isOpenPage = true;
		isLogin = false;

		if (FB.IsLoggedIn) {
		
			otisaoDaLajkuje = true;
			stranica = "Stranica";
			IDstranice = "000000000000000";
			nagrada = 120;
			// The 120 reward is stored under "otisaoDaLajkuje" together with the page name and ID.
			PlayerPrefs.SetInt ("otisaoDaLajkuje", nagrada);
			PlayerPrefs.SetString ("IDstranice", IDstranice);
			PlayerPrefs.SetString ("stranica", stranica);
			PlayerPrefs.Save ();

			StartCoroutine (otvaranjeStranice ("https://www.facebook.com/pages/Sample-Page/000000000000000"));

		} else {
		
			FacebookLogin ();
		}

	}


	/// <summary>
	/// Tries the app link first and waits about one second; if OnApplicationPause reports that the
	/// app went to the background, the native app is taken to have opened, otherwise the web URL is
	/// opened.
	/// </summary>
	IEnumerator otvaranjeStranice(string url){
		leftApp = false;

		Application.OpenURL("fb://page/" + IDstranice);
		Debug.Log("poceo da otvara");
		timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
		while (System.DateTime.Now < timeToShowNextElement)
		{
			yield return null;
		}

		if (leftApp) {
			leftApp = false;
			Debug.Log("ima facebook aplikaciju trebalo bi");
		}else{
			Application.OpenURL(url);
			Debug.Log("nema facebook aplikaciju izgleda, otvara url");
		}
	}
	private bool leftApp;
	System.DateTime timeToShowNextElement;
	GameObject likeFacebook;
	private bool isAlreadyCallGetPermisson = false;

	static private bool isOpenPage = false;

	/// <summary>
	/// Sets leftApp when the app pauses, which otvaranjeStranice reads after its one-second wait.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			leftApp = true;
			if (otisaoDaLajkuje) {
				Debug.Log ("Trenutno lajkuje...");
			}
		}
	}
}

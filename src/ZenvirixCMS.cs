/*
 * Bridges the game and an Android activity. Public methods ask the current Unity activity to run
 * named Java methods, such as showing or hiding a banner, starting an action, or querying values
 * and the server time. String-argument handlers take the replies, split them on '#', update the
 * static cmsReady and bannerReady flags or the purchase flags, and log a status line. One instance
 * is found lazily through Instance and, by default, survives scene loads. The shared statusText
 * field holds the last message any method built, so a handler that matches no case logs whatever
 * it held before.
 */
using UnityEngine;

using UnityEngine.UI;
using System;
using System.Globalization;


[RequireComponent(typeof(Input))]
public class ZenvirixCMS : MonoBehaviour {

#region Variables
	string statusText;

	/// <summary>
	/// Set only by the obsolete SetOptionID and SetFieldID and read by the parameterless
	/// GetValueFromServer; ValueFromServer declares locals with the same names, and those hide
	/// these fields.
	/// </summary>
	string optionID;
	string fieldID;

	/// <summary>
	/// Static, so any code can read it as ZenvirixCMS.cmsReady; onCMSReady sets it to true or
	/// false.
	/// </summary>
	public static bool cmsReady;
	/// <summary>
	/// BannerAlert sets this from the 'Ready' and 'Unavailable' messages; it stays false until a
	/// Ready message arrives.
	/// </summary>
	public  static  bool bannerReady;
	/// <summary>
	/// Read only in Awake, so changing it afterwards does not affect an object that already exists.
	/// </summary>
	public bool transferObjectsBetweenScenes = true;

#endregion

	private static ZenvirixCMS instance = null;
	/// <summary>
	/// Caches the first ZenvirixCMS found in the loaded scenes. While none exists it returns null
	/// and searches again on every access.
	/// </summary>
	public static ZenvirixCMS Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			return instance;
		}
	}
	void Awake() {
		// Renames the object to the class name, so it is called ZenvirixCMS whatever name it had
		// in the scene.
		gameObject.name = GetType().Name;
		if(transferObjectsBetweenScenes) {
			DontDestroyOnLoad(gameObject);
		}
	}
	void Start () {

	}
	
	void Logger(string text){
		Debug.Log(text);
	}
	
	/// <summary>
	/// 'true' marks the CMS ready and at once requests the native ID through GetNativeID; 'false'
	/// clears the flag.
	/// </summary>
	void onCMSReady(string msg)
	{
		switch(msg)
		{
		case "true":
				cmsReady = true;
				GetNativeID();
				statusText="CMS je inicijalizovan :)";
				break;
		case "false":
				statusText="Doslo je do greske, CMS jos uvek nije inicijalizovan!";
				cmsReady = false;
				break;
		}
		Logger(statusText);
	}
	
	/// <summary>
	/// Only 'unlockAll' has an effect: it sets both unlock flags in GlobalVariables and stores
	/// 'true' under a key prefixed with SaveMenager.myUser and under the plain 'UnlockAll' key.
	/// 'RemoveAds' and any other message do nothing.
	/// </summary>
	public void InAppPurchased(string message)
	{
		if (message == "RemoveAds"){

		}
		else if (message == "unlockAll") {
			Debug.Log ("UNLOCK ALL");
            GlobalVariables.unlockAll = true;

            PlayerPrefs.SetString(SaveMenager.myUser + "_UnlockAll", "true");

            PlayerPrefs.SetString ("UnlockAll", "true");
            GlobalVariables.unlockAll4Ever = true;

        }
	}


	/// <summary>
	/// Logs, then forwards to the static Input.TurnOffUserInteraction; TurnOnUserInteraction does
	/// the same for the opposite call.
	/// </summary>
	public void TurnOffUserInteraction()
	{
		Logger ("TurnOffUserInteraction");
		Input.TurnOffUserInteraction();
	}

	public void TurnOnUserInteraction()
	{
		Logger ("TurnOnUserInteraction");
		Input.TurnOnUserInteraction();
	}
	
	void ValueFromServer(string msg)
	{
		// Expects 'option#field#value'; for example, 'opt#dailyReward#5' gives fieldID
		// 'dailyReward' and value '5'. Extra parts are ignored, and fewer than three parts throw
		// IndexOutOfRangeException.
		string[] words = msg.Split('#');
		string optionID = words [0];
		string  fieldID = words [1];
		string value  = words [2];

		statusText = "Procitana vrednost za option:"+optionID+" i field:"+fieldID +" sa servera je: " + value;
		// Both recognised field IDs take no action, so only the log line results.
		switch (fieldID) {
		case "dailyReward":
				break;
		case "facebookPostReward":
				break;
		}	
		Logger(statusText);
	}
	
	void BannerAlert(string message)
	{
		switch(message)
		{
		case "Ready":
                statusText = "Banner ready!";
                bannerReady = true;
			break;
		case "Unavailable":
                statusText = "Banner unavailable!";
                bannerReady = false;
                break;
		}
		Logger(statusText);
	}
	
	void RewardFinished(string amount)
	{
		// An empty amount leaves the suffix off, so the log ends after the fixed text.
		string reward =string.Empty;
		if(amount != string.Empty) {
			reward="Nagrade : "+amount;
		}
		statusText="Reward finnished "+reward;	
		Logger(statusText);
	}
    void NativeAdsResults(string id)
    {
        // Passes the ID unchanged to FacebookNativeManager's instance as its placement ID.
        FacebookNativeManager.Instance.SetPlacementID(id);
    }
	void isActionLoadedResult(string fullMessage)
	{
		// Expects 'status#actionName', for example 'Ready#bonus'. A status other than Ready or
		// NotReady logs the previous statusText, and a message without '#' throws at words[1].
		string[] words = fullMessage.Split('#');
		string message  = words[0];
		string actionName = words[1];
		
		switch(message)
		{
		case "Ready":
			statusText ="Action sa imenom: "+actionName+" je dostupan";
			break;
		case "NotReady":
			statusText="Action sa imenom: "+actionName+" nije dostupan";
			break;
		}
		Logger(statusText);
	}

   	void CurrentTime(string date)
   	{
   		// The string must match day.month.year and 24-hour time with seconds exactly. Any other
   		// shape throws a FormatException, which is not caught here.
   		DateTime dateTime = DateTime.ParseExact (date, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
		statusText ="Trenutno vreme na serveru je: "+dateTime.ToString();
		Logger(statusText);
   	}
#region ON CLICK
   /*On Click Methods*/
   	public void ShowBanner(string actionName)
	{
		statusText = "Kliknut je ShowBanner";
		Logger(statusText);
		
		// Every native call below follows this pattern: fetch the static currentActivity from
		// UnityPlayer and invoke the named Java method. The using blocks dispose both JNI
		// references, and any exception is caught and only logged.
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("showBanner",actionName);
					}
			}	
			
		}
		catch 
		{
			Logger("Error Contacting Android!");
		}
	}

   	public void HideBanner()
   	{
		statusText = "Kliknut je HideBanner";
		Logger(statusText);
		
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("hideBanner");
					}
			}	
			
		}
		catch 
		{
			Logger("Error Contacting Android!");
		}
   	}

	public void GetCurrentTimeFromServer()
   	{
		statusText = "Kliknuto je GetCurrentTimeFromServer";
		Logger(statusText);
		
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("getCurrentTimeFromServer");
					}
			}	
			
		}
		catch 
		{
			Logger("Error Contacting Android!");
		}
   	}

   	public void StartCMSAction(string actionName)
	{
		statusText = "Kliknut je StartCMSAction za "+actionName;
		Logger(statusText);
		
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("startAction",actionName);
					}
			}	
			
		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// onCMSReady calls this automatically when it receives 'true'; it can also be called directly.
	/// </summary>
	public void GetNativeID()
	{
		Logger("GetNativeID");
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("getNativeId");
					}
			}	
			
		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}


	public void IsActionLoaded(string actionName)
	{
		// A null actionName throws at this status line, before the try block, so the exception
		// reaches the caller.
		statusText = "Kliknut je isActionLoaded za ID " + actionName.ToString();
		Logger(statusText);
		
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("isActionLoaded",actionName.ToString());
					}
			}	
			
		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Calls the Java method getValue; the obsolete overloads below call getValueFromServer
	/// instead.
	/// </summary>
	public void GetValueFromServer(string optionName,string valueName)
	{
		statusText = "Kliknut je GetValueFromServer sa optionName-om: : " + optionName.ToString()+" valueName-om: "+ valueName.ToString();
		Logger(statusText);
		
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("getValue", optionName,valueName);
					}
			}	
			
		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Empty body; InAppPurchased likewise ignores the RemoveAds purchase message.
	/// </summary>
	public void RemoveADs()
	{

    }

	#endregion

#region Obsolete Methods

	[System.Obsolete]
	void VideoADAlert(string message)
	{
		switch(message)
		{
		case "Ready":
			statusText="VIDEO IS READY";
			break;
		case "NotReady":
			statusText="VIDEO IS NOT READY";
			// NotReady assigns twice, and the second assignment is the one logged.
			statusText = "Video nije dostupan";
			break;
		case "Started":
			statusText="VIDEO AD STARTED";
			break;
		case "Ended":
			statusText="VIDEO AD ENDED";
			break;
		case "Reward":
			statusText="Dobio si nagradu od XXX coin-a";
			break;
		}
		Logger(statusText);
	}

	[System.Obsolete]
	void InterstitialStatus(string fullMessage)
	{
		// Uses the same 'status#ID' format as isActionLoadedResult.
		string[] words = fullMessage.Split('#');
		string message  = words[0];
		string ID = words[1];
		
		switch(message)
		{
		case "Ready":
				statusText ="Interstitial sa ID-jem: "+ID+" je dostupan";
				break;
		case "NotReady":
				statusText="Interstitial sa ID-jem: "+ID+" nije dostupan";
				break;
		}
		Logger(statusText);
	}

	[System.Obsolete]
	void ReturnedValueFromServer(string msg)
	{
		// The field order differs from ValueFromServer: 'value#option#field'. Only option 10 with
		// field 83 or 102, and option 12 with field 100, set statusText, and nothing is logged.
		string[] words = msg.Split('#');
		string value  = words[0];
		string optionID = words[1];
		string fieldID = words[2];
		
		switch(optionID)
		{
		case "10":
			switch(fieldID)
			{
			case "83":
				statusText = "Procitana vrednost 1 sa servera je: " + value +" , za optionID: "+optionID+" , za fieldID: "+fieldID;
				break;
			case "102":
				statusText = "Procitana vrednost 2 sa servera je: " + value +" , za optionID: "+optionID+" , za fieldID: "+fieldID;
				break;
			}
			break;
		case "12":
			switch(fieldID)
			{
			case "100":
				statusText = value +" , optionID: "+optionID+" , fieldID: "+fieldID;
				break;
			}		
			break;
		}
	}

	/// <summary>
	/// Ignores ID and calls showBanner with no argument, unlike the string overload. Like the other
	/// obsolete callers, it sets statusText but does not log it.
	/// </summary>
	[System.Obsolete]
	public void ShowBanner(int ID)
	{
		statusText = "Kliknut je ShowBanner";

		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("showBanner");
					}
			}	

		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Stores the ID as a string for the parameterless GetValueFromServer; both IDs must be set
	/// before that call.
	/// </summary>
	[System.Obsolete]
	public void SetOptionID(int option_ID)
	{
		optionID = option_ID.ToString();
	}
	[System.Obsolete]
	public void SetFieldID(int field_ID)
	{
		fieldID = field_ID.ToString();
	}

	/// <summary>
	/// Empty body, so calling it does nothing.
	/// </summary>
	[System.Obsolete]
	public void ShowVideoAd(int ID)
	{
	}

	/// <summary>
	/// Sends ID as a decimal string to isVideoReady; nothing is logged unless the call fails.
	/// </summary>
	[System.Obsolete]
	public void IsVideoReady(int ID)
	{	
		statusText = "Kliknut je isVideoReady za ID " + ID.ToString();

		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("isVideoReady",ID.ToString());
					}
			}	

		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	[System.Obsolete]
	public void IsInterstitialReady(int ID)
	{	
		statusText = "Kliknut je IsInterstitialReady za ID " + ID.ToString();

		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("IsInterstitialReady",ID.ToString());
					}
			}	

		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	/// <summary>
	/// Sends both IDs as decimal strings to getValueFromServer.
	/// </summary>
	[System.Obsolete]
	public void GetValueFromServerWithValues(int option_ID,int field_ID)
	{
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + option_ID.ToString() + " , i fieldID-jem: "+ field_ID.ToString();

		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("getValueFromServer",option_ID.ToString(),field_ID.ToString());
					}
			}	

		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	[System.Obsolete]
	public void GetValueFromServer()
	{
		// optionID and fieldID stay null until SetOptionID and SetFieldID run; before that, this
		// line throws NullReferenceException outside the try block.
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + optionID.ToString() + " , i fieldID-jem: "+ fieldID.ToString();

		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("getValueFromServer",optionID.ToString(),fieldID.ToString());
					}
			}	

		}
		catch 
		{
				Logger("Error Contacting Android!");
		}
	}

	[System.Obsolete]
	public void ShowZenvirixCMSInterstial(int ID)
	{
		statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: "+ID.ToString();
		
		try 
		{
			using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
					{
						jo.Call("ShowZenvirixCMSInterstitial",ID.ToString());
					}
			}	
			
		}
		catch 
		{
			Logger("Error Contacting Android!");
		}
	}

	#endregion



	/// <summary>
	/// Shown until PriceInApp receives a price, which then replaces it.
	/// </summary>
	public string priceUnlockAll = "4.99$";
	public void PriceInApp(string message)
	{
		// "#"[0] is the character '#', so this splits on '#'. Split always returns at least one
		// element, so the length check always passes. For example, 'unlockAll#2.99' sets
		// priceUnlockAll to '2.99', while 'unlockAll' alone throws IndexOutOfRangeException at
		// s[1].
		string[] s = message.Split ("#"[0]);
		if(s.Length > 0)
		{
			if (s [0] == "unlockAll")
			{
				priceUnlockAll = s [1];
				// Only in the MainMenu scene, it walks a fixed child path under UiCanvasMainMenu
				// to the Price1 Text and shows the new price there. A missing object anywhere on
				// the path throws NullReferenceException.
				if(Application.loadedLevelName == "MainMenu")
				GameObject.Find("UiCanvasMainMenu").transform.FindChild("Panel").FindChild("Panel1").FindChild("HolderMoneyIOS").FindChild("Image").FindChild("Price1").GetComponent<Text> ().text = priceUnlockAll;
			}
		}
	}

}

/*
 * Localizes the app's menu text and keeps the options menu in step with saved settings.
 * dicDugmeJezik maps button-style keys such as "Germany" to suffixes such as "_ger". The suffix
 * picks an XML resource whose ordered "xml" elements overwrite the English default strings, and it
 * also picks a font. The strings are then written into the Text components assigned in the
 * Inspector. Awake must build the dictionary before Start applies the saved language. PlayerPrefs
 * keeps the chosen key under "choosenLanguage" and the sound state under "sound" as "true" or
 * "false". RefreshOptionsMenu reads both back to update the sound button and the current-language
 * image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class LanguageManager : MonoBehaviour {

	/// <summary>
	/// Read only by GetFont through a substring test, so any suffix found inside this string gets
	/// fallBackFont. A new suffix must not accidentally be a substring of it: "_zh" and "_szh" both
	/// match.
	/// </summary>
	private string badLanguages = "_sau_rus_zh_szh_jp_gre_pol_tur_srb";
	/// <summary>
	/// Checked only when badLanguages did not match, so a suffix listed in both would get
	/// fallBackFont.
	/// </summary>
	private string badLanguages2 = "_kor";

	/// <summary>
	/// English defaults shown until an XML file overrides them. If parsing stops partway, the
	/// fields assigned before the failure take the new values and the rest keep whatever they held
	/// before.
	/// </summary>
	string newDesign = "NEW DESIGN"; 
	string load = "LOAD";
	string soundOn = "SOUND ON";
	string soundOff = "SOUND OFF";
	string languages = "LANGUAGES";
	string rate = "RATE";
	public string logIn = "LOG IN";
	public string logOut = "LOG OUT";
	string back = "BACK";
	string exit = "EXIT";
	string watchVideo = "WATCH VIDEO";
	string downloadInstall = "DOWNLOAD/INSTALL";
	string share = "SHARE";
	string visitPage = "VISIT PAGE";
	string dailyReward = "DAILY REWARD";
	string day1 = "DAY 1";
	string day2 = "DAY 2";
	string day3 = "DAY 3";
	string day4 = "DAY 4";
	string day5 = "DAY 5";
	string chooseType = "CHOOSE TYPE";
	string choseHeels = "CHOOSE HEELS";
	string editPartsOfTheShoe = "EDIT PARTS OF THE SHOE";
	string chooseColor = "CHOOSE COLOR";
	string removeLat = "REMOVE LAST";
	string placeAccessories = "PLACE ACSESSORIES";
	string save = "SAVE";
	string mainMenu = "MAIN MENU";
	string rotate = "ROTATE";
	string zoom= "ZOOM";
	string shareYourDesignWithFrie = "SHARE YOUR DESIGN WITH FRIENDS";
	string restore = "RESTORE";
	string removeAdds = "REMOVE ADDS";
	string zoomIn = "ZOOM IN";
	string zoomOut = "ZOOM OUT";
	string removeAll = "REMOVE ALL";
	string noMoreMoney = "NO MORE MONEY";
	string noSpace = "NO SPACE AROUND CURRENT ACCESSORY";
	string unlockAll = "DO YOU WANT TO ANLOCK ALL?";
	string cancel = "CANCEL";
	string ok = "OK";
	string no = "NO";
	string deleteSelected = "DELETE SELECTED";
	string copy = "COPY";
	string buy = "BUY";

	string sole = "SOLE";
	string upper = "UPPER";
	string insole = "INSOLE";
	string metalParts = "METAL PARTS";
	string lining = "LINING";
	string accessory = "ACCESSORY";
	string heel = "HEEL";

	public Sprite enabledSound;
	public Sprite disabledSound;


	public Font regularFont;
	public Font fallBackFont;
	public Font koreanFont;


	/// <summary>
	/// Popup message texts whose meaning is their position. Start fills it with English defaults,
	/// and ClickOnLanguage refills it from XML elements 36 to 42 in the same order.
	/// </summary>
	public List<string> listOfMessages;

	/// <summary>
	/// Start overwrites this with a dictionary key such as "UnitedKingdom", not a suffix, so the
	/// initial "_eng" is never used as a key here.
	/// </summary>
	public string chosenLanguage = "_eng";


	/// <summary>
	/// Inspector-assigned labels. SetStringToText uses each one without a null check, so any label
	/// left unassigned throws and stops ClickOnLanguage before the remaining labels and the refresh
	/// steps run.
	/// </summary>
	public Text newDesignObj;
	public Text loadObj;
	public Text loadObj1;
	public Text soundOnObj;
	public Text languagesObj;
	public Text rateObj;
	public Text logInObj;
	public Text backObj;
	public Text exitObj;
	public Text watchVideoObj;
	public Text downloadInstallObj;
	public Text logInObj_1;
	public Text shareObj;
	public Text visitPageObj;
	public Text dailyRewardObj;
	public Text day1Obj;
	public Text day2Obj;
	public Text day3Obj;
	public Text day4Obj;
	public Text day5Obj;
	public Text chooseTypeObj;
	public Text choseHeelsObj;
	public Text editPartsOfTheShoeObj;
	public Text chooseColorObj;
	public Text removeLatObj;
	public Text placeAccessoriesObj;
	public Text saveObj;
	public Text mainMenuObj;
	public Text rotateObj;
	public Text zoomObj;
	public Text shareYourDesignWithFrieObj;
	public Text share1Obj;
	public Text share2Obj;
	public Text share3Obj;
	public Text share4Obj;
	public Text share5Obj;
	public Text restoreObj;
	public Text removeAddsObj;
	public Text removeAllObj;
	public Text messagePopupObj;
	public Text cancelObj;
	public Text okObj;
	public Text noObj;
	public Text deleteSelectedObj;
	public Text copyObj;

	public Text buyObj1;
	public Text buyObj2;
	public Text buyObj3;
	public Text buyObj4;

	public Text soleObj;
	public Text upperObj;
	public Text insoleObj;
	public Text metalPartsObj;
	public Text liningObj;
	public Text accessoryObj;
	public Text heelObj;

    /// <summary>
    /// Key is the name used by buttons and by the children of the language scroll, and the value is
    /// the suffix appended to the resource path. dicJezikDugme is the same map reversed.
    /// </summary>
    public Dictionary<string,string> dicDugmeJezik;
    public Dictionary<string,string> dicJezikDugme;

	/// <summary>
	/// Built in Awake so the map exists before Start calls ClickOnLanguage. Dictionary.Add throws
	/// on a duplicate key.
	/// </summary>
	void Awake(){
		dicDugmeJezik = new Dictionary<string, string>();

		dicDugmeJezik.Add("Russian", "_rus");
		dicDugmeJezik.Add("Turkey", "_tur");
		dicDugmeJezik.Add("Serbia", "_srb");
		
		dicDugmeJezik.Add("Germany", "_ger");
		dicDugmeJezik.Add("China", "_zh");
		dicDugmeJezik.Add("SimplifiedChinese", "_szh");

		dicDugmeJezik.Add("Spain", "_spa");
		dicDugmeJezik.Add("Greece", "_gre");
		dicDugmeJezik.Add("SaudiArabia", "_sau");
		
		dicDugmeJezik.Add("UnitedKingdom", "_uk");
		dicDugmeJezik.Add("Sweden", "_swe");
		dicDugmeJezik.Add("Japan", "_jp");

		dicDugmeJezik.Add("Poland", "_pol");
		dicDugmeJezik.Add("Indonesia", "_id");
		dicDugmeJezik.Add("France", "_fr");

		dicDugmeJezik.Add("SouthKorea", "_kor");
		dicDugmeJezik.Add("Portugal", "_por");
		dicDugmeJezik.Add("America", "_usa");

		dicDugmeJezik.Add("Italy", "_ita");
		dicDugmeJezik.Add("Malesia", "_ms");

		
		dicJezikDugme = new Dictionary<string, string>();
	    // Reversing with Add also throws if two keys share a suffix, so suffixes must stay unique.
	    foreach(string s in dicDugmeJezik.Keys){
	        dicJezikDugme.Add(dicDugmeJezik[s],s);
	    }
	}

	// Use this for initialization
	void Start () {

		// Created in Start, so a call to ClickOnLanguage that reaches Clear before Start has run
		// would find the list null.
		listOfMessages = new List<string>();
		listOfMessages.Add("SUCCESSFULLY LOGING");
		listOfMessages.Add("IMAGE POSTED");
		listOfMessages.Add("NO VIDEO");
		listOfMessages.Add("REMOVE ALL?");
		listOfMessages.Add("NO MORE MONEY");
		listOfMessages.Add("NO SPACE AROUND CURRENT ACCESSORY");
		listOfMessages.Add("DO YOU WANT TO ANLOCK ALL?");

		// The stored value is a dictionary key. A saved key that is missing from dicDugmeJezik
		// makes ClickOnLanguage throw KeyNotFoundException.
		if(PlayerPrefs.HasKey("choosenLanguage")){
			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
		}
		else{
			chosenLanguage = "UnitedKingdom";
		}
		ClickOnLanguage(chosenLanguage);

		// Still needed after ClickOnLanguage, because that method returns before its own refresh
		// when the language asset is missing.
		RefreshOptionsMenu();

	}

	/// <summary>
	/// Sound counts as off when no preference exists. bool.Parse accepts only "true" or "false" in
	/// any letter case and throws on anything else. Each FindChild chain depends on this exact
	/// hierarchy under an active UiCanvasMainMenu, and a missing step ends in a
	/// NullReferenceException.
	/// </summary>
	public void RefreshOptionsMenu(){
		bool sound = false;
		if(PlayerPrefs.HasKey("sound")){
			sound = bool.Parse(PlayerPrefs.GetString("sound"));
		}

		GameObject soundButton = GameObject.Find("UiCanvasMainMenu").transform
		.FindChild("Options")
		.FindChild("Background")
		.FindChild("MenuHolder")
		.FindChild("MenuGrid")
		.FindChild("BackgroundButton")
		.FindChild("Sound").gameObject;

		GameObject currentLanguage = GameObject.Find("UiCanvasMainMenu").transform
		.FindChild("Options")
		.FindChild("Background")
		.FindChild("MenuHolder")
		.FindChild("MenuGrid")
		.FindChild("Languages")
		.FindChild("CurrentLanguage")
		.FindChild("Image").gameObject;

		GameObject ScrollOfLanguages = GameObject.Find("UiCanvasMainMenu").transform
		.FindChild("Options")
		.FindChild("Background")
		.FindChild("MenuHolder")
		.FindChild("MenuGrid")
		.FindChild("Languages")
		.FindChild("SCROLLholder")
		.FindChild("ScrollLanguages")
		.FindChild("Scroll").gameObject;

		
		// Uses the soundOn and soundOff strings of the current language, which is why
		// ClickOnLanguage calls this after loading.
		if(sound){
			soundButton.transform.FindChild("Text").GetComponent<Text>().text = soundOn;
			soundButton.transform.FindChild("Image").GetComponent<Image>().sprite = this.enabledSound;
		}
		else{
			soundButton.transform.FindChild("Text").GetComponent<Text>().text = soundOff;
			soundButton.transform.FindChild("Image").GetComponent<Image>().sprite = this.disabledSound;
		}
		
		
		
		// GetString returns an empty string when the key is absent, and in that case the flag
		// image is left alone. Children of Scroll must be named exactly like dictionary keys. The
		// loop does not break, so if several children match, the last one's sprite wins.
		string s = PlayerPrefs.GetString("choosenLanguage");
		if(s != string.Empty){
			
			foreach(Transform t in ScrollOfLanguages.transform){
				if(s == t.name){
					currentLanguage.GetComponent<Image>().sprite = t.gameObject.GetComponent<Image>().sprite;
				}
			}
			
		}

	}

	/// <summary>
	/// Toggles the stored flag, treating a missing key as off. Absent becomes "true", "true"
	/// becomes "false" and "false" becomes "true". It then redraws the button.
	/// </summary>
	public void EnableSound(){

		if(PlayerPrefs.HasKey("sound") && bool.Parse(PlayerPrefs.GetString("sound"))){
			PlayerPrefs.SetString("sound","false");
		}
		else{
			PlayerPrefs.SetString("sound","true");
		}
		
		RefreshOptionsMenu();
		
	}

	/// <summary>
	/// lan must be a key of dicDugmeJezik. The key is saved before the lookup on the next line
	/// runs. Example: "Germany" loads the resource "XML/Language/Language_ger".
	/// </summary>
	public void ClickOnLanguage(string lan){

		PlayerPrefs.SetString("choosenLanguage",lan);
		
		TextAsset asset = (TextAsset)Resources.Load("XML/Language/Language" + dicDugmeJezik[lan]);

		// With no resource, nothing else changes: texts, fonts, the options menu and the refresh
		// flags stay as they were.
		if(asset == null){
			return;
		}
		
		XElement root = XElement.Parse (asset.ToString());
		
		// Only direct children named "xml" count, taken in document order. Index 0 to 35 fill the
		// fields, 36 to 42 the messages, 43 to 48 the dialog words and 49 to 55 the shoe parts, so
		// a full file needs 56 elements.
		IEnumerable<XElement> xml = root.Elements("xml");
				
		// A short file makes ElementAt throw, and the catch logs and continues. Example: with 40
		// elements, fields 0 to 35 update, the list is cleared and gets entries 36 to 39, and the
		// rest keep their old values. With exactly 36 elements the list stays empty and
		// listOfMessages[0] throws later.
		try{
			this.newDesign = xml.ElementAt(0).Value;
			this.load =  xml.ElementAt(1).Value;
			this.soundOn = xml.ElementAt(2).Value;
			this.soundOff = xml.ElementAt(3).Value;
			this.languages = xml.ElementAt(4).Value;
			this.rate = xml.ElementAt(5).Value;
			this.logIn = xml.ElementAt(6).Value;
			this.logOut = xml.ElementAt(7).Value;
			this.back = xml.ElementAt(8).Value;
			this.exit = xml.ElementAt(9).Value;
			this.watchVideo = xml.ElementAt(10).Value;
			this.downloadInstall = xml.ElementAt(11).Value;
			this.share = xml.ElementAt(12).Value;
			this.visitPage = xml.ElementAt(13).Value;
			this.dailyReward = xml.ElementAt(14).Value;
			this.day1 = xml.ElementAt(15).Value;
			this.day2 = xml.ElementAt(16).Value;
			this.day3 = xml.ElementAt(17).Value;
			this.day4 = xml.ElementAt(18).Value;
			this.day5 = xml.ElementAt(19).Value;
			this.chooseType = xml.ElementAt(20).Value;
			this.choseHeels = xml.ElementAt(21).Value;
			this.editPartsOfTheShoe = xml.ElementAt(22).Value;
			this.chooseColor = xml.ElementAt(23).Value;
			this.removeLat = xml.ElementAt(24).Value;
			this.placeAccessories = xml.ElementAt(25).Value;
			this.save = xml.ElementAt(26).Value;
			this.mainMenu = xml.ElementAt(27).Value;
			this.rotate = xml.ElementAt(28).Value;
			this.zoom = xml.ElementAt(29).Value;
			this.shareYourDesignWithFrie = xml.ElementAt(30).Value;
			this.restore = xml.ElementAt(31).Value;
			this.removeAdds = xml.ElementAt(32).Value;
			this.zoomIn = xml.ElementAt(33).Value;
			this.zoomOut = xml.ElementAt(34).Value;
			this.removeAll = xml.ElementAt(35).Value;
			

			// Cleared before refilling so indexes 0 to 6 keep the same meaning as the defaults set
			// in Start.
			listOfMessages.Clear();

			listOfMessages.Add(xml.ElementAt(36).Value);
			listOfMessages.Add(xml.ElementAt(37).Value);
			listOfMessages.Add(xml.ElementAt(38).Value);
			listOfMessages.Add(xml.ElementAt(39).Value);
			listOfMessages.Add(xml.ElementAt(40).Value);
			listOfMessages.Add(xml.ElementAt(41).Value);
			listOfMessages.Add(xml.ElementAt(42).Value);

			this.cancel = xml.ElementAt(43).Value;
			this.ok = xml.ElementAt(44).Value;
			this.no = xml.ElementAt(45).Value;
			this.deleteSelected = xml.ElementAt(46).Value;
			this.copy = xml.ElementAt(47).Value;
			this.buy = xml.ElementAt(48).Value;

			this.sole = xml.ElementAt(49).Value;
			this.upper = xml.ElementAt(50).Value;
			this.insole = xml.ElementAt(51).Value;
			this.metalParts = xml.ElementAt(52).Value;
			this.lining = xml.ElementAt(53).Value;
			this.accessory = xml.ElementAt(54).Value;
			this.heel = xml.ElementAt(55).Value;
		}
		catch{
			Debug.Log("Error XML parssing....");
		}
		
		// Each string is passed through ArabicSupport.ArabicFixer only for the "_sau" suffix,
		// after loading and before any label is written.
		if (dicDugmeJezik[lan] == "_sau"){

			this.newDesign = ArabicSupport.ArabicFixer.Fix(newDesign,false,false);
			this.load = ArabicSupport.ArabicFixer.Fix(load,false,false);
			this.soundOn = ArabicSupport.ArabicFixer.Fix(soundOn,false,false);
			this.soundOff = ArabicSupport.ArabicFixer.Fix(soundOff,false,false);
			this.languages = ArabicSupport.ArabicFixer.Fix(languages,false,false);
			this.rate = ArabicSupport.ArabicFixer.Fix(rate,false,false);
			this.logIn = ArabicSupport.ArabicFixer.Fix(logIn,false,false);
			this.logOut = ArabicSupport.ArabicFixer.Fix(logOut,false,false);
			this.back = ArabicSupport.ArabicFixer.Fix(back,false,false);

			this.exit = ArabicSupport.ArabicFixer.Fix(exit,false,false);
			this.watchVideo = ArabicSupport.ArabicFixer.Fix(watchVideo,false,false);
			this.downloadInstall = ArabicSupport.ArabicFixer.Fix(downloadInstall,false,false);
			
			this.share = ArabicSupport.ArabicFixer.Fix(share,false,false);
			this.visitPage = ArabicSupport.ArabicFixer.Fix(visitPage,false,false);
			this.dailyReward = ArabicSupport.ArabicFixer.Fix(dailyReward,false,false);
			
			this.day1 = ArabicSupport.ArabicFixer.Fix(day1,false,false);
			this.day2 = ArabicSupport.ArabicFixer.Fix(day2,false,false);
			this.day3 = ArabicSupport.ArabicFixer.Fix(day3,false,false);
			
			this.day4 = ArabicSupport.ArabicFixer.Fix(day4,false,false);
			this.day5 = ArabicSupport.ArabicFixer.Fix(day5,false,false);
			this.chooseType = ArabicSupport.ArabicFixer.Fix(chooseType,false,false);
			
			this.choseHeels = ArabicSupport.ArabicFixer.Fix(choseHeels,false,false);
			this.editPartsOfTheShoe = ArabicSupport.ArabicFixer.Fix(editPartsOfTheShoe,false,false);
			this.chooseColor = ArabicSupport.ArabicFixer.Fix(chooseColor,false,false);
			
			this.removeLat = ArabicSupport.ArabicFixer.Fix(removeLat,false,false);
			this.placeAccessories = ArabicSupport.ArabicFixer.Fix(placeAccessories,false,false);
			this.save = ArabicSupport.ArabicFixer.Fix(save,false,false);
			
			this.mainMenu = ArabicSupport.ArabicFixer.Fix(mainMenu,false,false);
			this.rotate = ArabicSupport.ArabicFixer.Fix(rotate,false,false);
			this.zoom = ArabicSupport.ArabicFixer.Fix(zoom,false,false);
			
			this.shareYourDesignWithFrie = ArabicSupport.ArabicFixer.Fix(shareYourDesignWithFrie,false,false);
			this.restore = ArabicSupport.ArabicFixer.Fix(restore,false,false);
			this.removeAdds = ArabicSupport.ArabicFixer.Fix(removeAdds,false,false);
			
			this.zoomIn = ArabicSupport.ArabicFixer.Fix(zoomIn,false,false);
			this.zoomOut = ArabicSupport.ArabicFixer.Fix(zoomOut,false,false);
			this.removeAll = ArabicSupport.ArabicFixer.Fix(removeAll,false,false);
			
			this.noMoreMoney = ArabicSupport.ArabicFixer.Fix(noMoreMoney,false,false);
			this.noSpace = ArabicSupport.ArabicFixer.Fix(noSpace,false,false);
			this.unlockAll = ArabicSupport.ArabicFixer.Fix(unlockAll,false,false);
			this.cancel = ArabicSupport.ArabicFixer.Fix(cancel,false,false);
			this.ok = ArabicSupport.ArabicFixer.Fix(ok,false,false);
			this.no = ArabicSupport.ArabicFixer.Fix(no,false,false);
			this.deleteSelected = ArabicSupport.ArabicFixer.Fix(deleteSelected,false,false);
			this.copy = ArabicSupport.ArabicFixer.Fix(copy,false,false);
			this.buy = ArabicSupport.ArabicFixer.Fix(buy,false,false);
			
			this.sole = ArabicSupport.ArabicFixer.Fix(sole,false,false);
			this.upper = ArabicSupport.ArabicFixer.Fix(upper,false,false);
			this.insole = ArabicSupport.ArabicFixer.Fix(insole,false,false);
			this.metalParts = ArabicSupport.ArabicFixer.Fix(metalParts,false,false);
			this.lining = ArabicSupport.ArabicFixer.Fix(lining,false,false);
			this.accessory = ArabicSupport.ArabicFixer.Fix(accessory,false,false);
			this.heel = ArabicSupport.ArabicFixer.Fix(heel,false,false);

			// Iterates over a ToList copy because writing listOfMessages[i] while enumerating the
			// list itself would invalidate the enumerator. i tracks the position being replaced.
			int i = 0;
			foreach(string s in listOfMessages.ToList()){
				
				string tmp = ArabicSupport.ArabicFixer.Fix(s,false,false);
				this.listOfMessages[i] = tmp;
				
				i++;
			}
			
		}
	
		// Example: "_szh" gives fallBackFont, "_kor" gives koreanFont and "_ger" gives
		// regularFont. The same font is applied to every label below.
		Font correctFont = GetFont(dicDugmeJezik[lan]);

		// Some strings feed several labels: logIn goes to two, share to six, buy to four and load
		// to two. Label order does not matter here.
		SetStringToText(newDesign,this.newDesignObj,correctFont);
		SetStringToText(load,this.loadObj,correctFont);
		SetStringToText(soundOn,this.soundOnObj,correctFont);
		SetStringToText(languages,this.languagesObj,correctFont);
		SetStringToText(rate,this.rateObj,correctFont);
		SetStringToText(logIn,this.logInObj,correctFont);
		SetStringToText(back,this.backObj,correctFont);
		SetStringToText(exit,this.exitObj,correctFont);
		SetStringToText(watchVideo,this.watchVideoObj,correctFont);
		SetStringToText(downloadInstall,this.downloadInstallObj,correctFont);
		SetStringToText(logIn,this.logInObj_1,correctFont);
		SetStringToText(share,this.shareObj,correctFont);
		SetStringToText(visitPage,this.visitPageObj,correctFont);
		SetStringToText(dailyReward,this.dailyRewardObj,correctFont);
		SetStringToText(day1,this.day1Obj,correctFont);
		SetStringToText(day2,this.day2Obj,correctFont);
		SetStringToText(day3,this.day3Obj,correctFont);
		SetStringToText(day4,this.day4Obj,correctFont);
		SetStringToText(day5,this.day5Obj,correctFont);
		SetStringToText(chooseType,this.chooseTypeObj,correctFont);
		SetStringToText(choseHeels,this.choseHeelsObj,correctFont);
		SetStringToText(editPartsOfTheShoe,this.editPartsOfTheShoeObj,correctFont);
		SetStringToText(chooseColor,this.chooseColorObj,correctFont);
		SetStringToText(removeLat,this.removeLatObj,correctFont);
		SetStringToText(placeAccessories,this.placeAccessoriesObj,correctFont);
		SetStringToText(save,this.saveObj,correctFont);
		SetStringToText(mainMenu,this.mainMenuObj,correctFont);
		SetStringToText(rotate,this.rotateObj,correctFont);
		SetStringToText(zoom,this.zoomObj,correctFont);
		SetStringToText(shareYourDesignWithFrie,this.shareYourDesignWithFrieObj,correctFont);
		SetStringToText(share,this.share1Obj,correctFont);
		SetStringToText(share,this.share2Obj,correctFont);
		SetStringToText(share,this.share3Obj,correctFont);
		SetStringToText(share,this.share4Obj,correctFont);
		SetStringToText(share,this.share5Obj,correctFont);
		SetStringToText(restore,this.restoreObj,correctFont);
		SetStringToText(removeAdds,this.removeAddsObj,correctFont);
		SetStringToText(removeAll,this.removeAllObj,correctFont);
		// The popup label starts with message 0. Other code can read listOfMessages to change it
		// later.
		SetStringToText(listOfMessages[0],this.messagePopupObj,correctFont);
		SetStringToText(cancel,this.cancelObj,correctFont);
		SetStringToText(ok,this.okObj,correctFont);
		SetStringToText(no,this.noObj,correctFont);
		SetStringToText(deleteSelected,this.deleteSelectedObj,correctFont);
		SetStringToText(copy,this.copyObj,correctFont);

		SetStringToText(buy,this.buyObj1,correctFont);
		SetStringToText(buy,this.buyObj2,correctFont);
		SetStringToText(buy,this.buyObj3,correctFont);
		SetStringToText(buy,this.buyObj4,correctFont);

		SetStringToText(sole,this.soleObj,correctFont);
		SetStringToText(upper,this.upperObj,correctFont);
		SetStringToText(insole,this.insoleObj,correctFont);
		SetStringToText(metalParts,this.metalPartsObj,correctFont);
		SetStringToText(lining,this.liningObj,correctFont);
		SetStringToText(accessory,this.accessoryObj,correctFont);
		SetStringToText(heel,this.heelObj,correctFont);
		SetStringToText(load,this.loadObj1,correctFont);
		
		// Rewrites the Sound button's "Text" child with the newly loaded soundOn or soundOff,
		// after soundOnObj was set above.
		RefreshOptionsMenu();

		// Sets the public refresh field on three components of SceneCamera. Each path requires an
		// active ShoeStandScene with HolderCamera and SceneCamera under it.
		GameObject
		.Find("ShoeStandScene").transform
		.FindChild("HolderCamera").FindChild("SceneCamera")
		.GetComponent<MaterialMenager>().refresh=true;

		GameObject
		.Find("ShoeStandScene").transform
		.FindChild("HolderCamera").FindChild("SceneCamera")
		.GetComponent<ModelMenager>().refresh=true;

		GameObject
		.Find("ShoeStandScene").transform
		.FindChild("HolderCamera").FindChild("SceneCamera")
		.GetComponent<AccessoriesMenager>().refresh=true;

	}
	
	/// <summary>
	/// Sets the text and the font together so a label never shows one language's text in a font
	/// chosen for another. txt must not be null.
	/// </summary>
	public void SetStringToText(string s,Text txt,Font f){
		txt.text = s;
		txt.font = f;
	}
	
	/// <summary>
	/// Starts from regularFont and swaps it only when a substring test on one of the two suffix
	/// lists matches, with badLanguages checked first.
	/// </summary>
	public Font GetFont(string lan)	{
		Font f = regularFont;

		if(badLanguages.Contains(lan)){
			f = fallBackFont;
		}else if(  badLanguages2.Contains(lan)){
			f = koreanFont;
		}
		return f;
	}
}

// The scenes, built as Unity loads them: scene 0 "Loading" and scene 1 "MainMenu" with what shared/SCENE.md lists.
// Canvas space is screen pixels (the canvas pivot is its bottom-left corner). The controls sit at the screen's edges
// (top bar, side columns), leaving the middle (the shoe) and the bottom strip (the material cards) to the pointer.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Collects every top-level object that Root creates, in creation order, including the UI
	/// canvases and the tool roots; nothing below is reached except through one of these roots.
	/// </summary>
	public static readonly List<GameObject> Roots = new List<GameObject> ();

	/// <summary>
	/// Set by BuildStand on the scene camera and read by BuildCanvas's button wiring, so BuildStand
	/// must run first; without it, these On Click entries would target null.
	/// </summary>
	static ModelMenager modelMenager;
	static MaterialMenager materialMenager;
	static AccessoriesMenager accessoriesMenager;
	static GiftLogic giftLogic;
	/// <summary>
	/// Set by BuildCanvas; BuildNativeAds and LoadButtonEmpty use it afterwards.
	/// </summary>
	static MenuManager menuManager;
	static LanguageManager languageManager;
	static FacebookManager facebookManager;
	/// <summary>
	/// Created first in BuildMainMenu, so the Share, Rate and shop buttons have a target when
	/// BuildCanvas wires them.
	/// </summary>
	static ZenvirixCMS cms;

	/// <summary>
	/// Loading scene: a background and a progress bar handed to LoadLevelMenager.
	/// </summary>
	public static void BuildLoading () {
		GameObject canvas = UiRoot ("LoadingCanvas");
		Img (canvas, "Background");
		Image bar = Img (canvas, "ProgressBar");
		// Same x span as the menu titles (340 to 940), low on the screen.
		Place (bar.gameObject, 340, 100, 600, 30);
		// The bar starts empty; LoadLevelMenager gets it through progressBar.
		bar.fillAmount = 0;
		canvas.AddComponent<LoadLevelMenager> ().progressBar = bar;
	}

	/// <summary>
	/// The order matters: BuildStand sets the scene-camera managers that BuildCanvas wires, and
	/// BuildNativeAds writes into the MenuManager that BuildCanvas creates.
	/// </summary>
	public static void BuildMainMenu () {
		cms = Root ("ZenvirixCMS").AddComponent<ZenvirixCMS> ();
		BuildStand ();
		BuildCanvas ();
		BuildOthers (BuildNativeAds ());
	}

	static void BuildCanvas () {
		GameObject canvas = UiRoot ("UiCanvasMainMenu");
		menuManager = canvas.AddComponent<MenuManager> ();
		languageManager = canvas.AddComponent<LanguageManager> ();
		facebookManager = canvas.AddComponent<FacebookManager> ();
		// MenuManager, LanguageManager and FacebookManager share one canvas object, so a FindChild
		// on menuManager.transform reaches each menu built below.
		menuManager.READ_FROM_PROJECT_XML = true;
		LanguageManager lm = languageManager;
		lm.regularFont = new Font ("Regular");
		lm.fallBackFont = new Font ("FallBack");
		lm.koreanFont = new Font ("Korean");
		lm.enabledSound = Icon ("SoundOn");
		lm.disabledSound = Icon ("SoundOff");

		Img (canvas, "Background");
		GameObject waterMark = Ui (canvas, "WaterMark");
		Img (waterMark, "Paspartu");
		waterMark.SetActive (false);

		GameObject panel1 = Ui (Ui (canvas, "Panel"), "Panel1");
		// The Android and iOS money holders take the same rectangle; the iOS one starts hidden, so
		// only one shows.
		GameObject money = Place (Ui (panel1, "HolderMoneyAndroid"), 1080, 665, 190, 50);
		Txt (Img (money, "Image").gameObject, "Text", "0");
		GameObject moneyIOS = Place (Ui (panel1, "HolderMoneyIOS"), 1080, 665, 190, 50);
		Txt (Img (moneyIOS, "Image").gameObject, "Price1", "");
		moneyIOS.SetActive (false);

		GameObject mainMenu = MenuObject (canvas, "MainMenu");
		GameObject type = MenuObject (canvas, "BuildMode1");
		GameObject heels = MenuObject (canvas, "BuildMode1.5");
		GameObject parts = MenuObject (canvas, "BuildMode2");
		GameObject colors = MenuObject (canvas, "BuildMode3");
		GameObject decorations = MenuObject (canvas, "BuildMode3.5");
		GameObject show = MenuObject (canvas, "BuildMode4");
		GameObject load = MenuObject (canvas, "Load");
		GameObject options = MenuObject (canvas, "Options");
		GameObject daily = MenuObject (canvas, "DailyReward");
		GameObject inApp = MenuObject (canvas, "InAppAndroid");
		GameObject inAppIOS = MenuObject (canvas, "InAppIOS");
		GameObject alert = MenuObject (canvas, "Alert");
		GameObject textShare = MenuObject (canvas, "TextShare");
		// The main menu is the menu the manager starts on.
		menuManager.CurrentMenu = mainMenu.GetComponent<Menu> ();
		// The plus sits at the left end (0 to 40) of the 190-wide money holder and opens the
		// Android shop.
		Button plus = Btn (money, "Plus", new Rect (0, 0, 40, 50));
		Call (plus, menuManager, "ShowMenu", inApp.GetComponent<Menu> ());

		// MainMenu
		Button b = Btn (mainMenu, "NewDesign", Left (0));
		// Buttons that need several On Click entries use the Btn overload that returns the Button,
		// then get their label separately; entries are added in the order written, e.g.
		// RefreshLoad before the Load menu is shown.
		Call (b, menuManager, "ShowMenu", type.GetComponent<Menu> ());
		lm.newDesignObj = Txt (b.gameObject, "Text", "NEW DESIGN");
		b = Btn (mainMenu, "Load", Left (1));
		Call (b, modelMenager, "RefreshLoad");
		Call (b, menuManager, "ShowMenu", load.GetComponent<Menu> ());
		lm.loadObj = Txt (b.gameObject, "Text", "LOAD");
		Btn (mainMenu, "Options", Left (2), "OPTIONS", menuManager, "ShowMenu", options.GetComponent<Menu> ());
		lm.logInObj = Btn (mainMenu, "LogIn", Left (3), "LOG IN", facebookManager, "UserLogin");
		b = Btn (mainMenu, "FacebookGift", Left (4));
		Call (b, facebookManager, "UserLogin");
		// giftLogic comes from BuildStand.
		giftLogic.facebookButton = b.gameObject;
		// At y 35 with height 25 the price tag reaches 60, above the 50-high button's top edge, at
		// its right end (110 + 50 = 160).
		facebookManager.priceFacebook = Place (Ui (b.gameObject, "PriceFacebook"), 110, 35, 50, 25);
		Txt (facebookManager.priceFacebook, "Text", "+200");
		lm.shareObj = Btn (mainMenu, "Share", Right (0), "SHARE", cms, "StartCMSAction", "Share");
		lm.rateObj = Btn (mainMenu, "Rate", Right (1), "RATE", cms, "StartCMSAction", "Rate");
		lm.watchVideoObj = Btn (mainMenu, "WatchVideo", Right (2), "WATCH VIDEO", cms, "StartCMSAction", "WatchVideo");
		lm.downloadInstallObj = Btn (mainMenu, "DownloadInstall", Right (3), "DOWNLOAD/INSTALL", cms, "StartCMSAction", "DownloadInstall");
		lm.exitObj = Btn (mainMenu, "Exit", Right (4), "EXIT", cms, "StartCMSAction", "Exit");
		lm.visitPageObj = Btn (mainMenu, "VisitPage", Right (5), "VISIT PAGE", facebookManager, "OpenPage");
		// The native holder spans x 400 to 880, between the left column (ends at 170) and the
		// right column (starts at 1110).
		menuManager.nativeHolderMainMenu = NativeHolder (mainMenu);

		// BuildMode1: the type of shoe
		lm.chooseTypeObj = Title (type, "CHOOSE TYPE");
		// Paired by index: the lower-case name goes to SetTypeOfShoes and, upper-cased, becomes
		// the label ("boots" gives "BOOTS"); the capitalised one names the button.
		string[] types = { "boots", "regular", "sandals" };
		string[] typeButtons = { "Boots", "Regular", "Sandals" };
		for (int i = 0; i < types.Length; i++) {
			b = Btn (type, typeButtons[i], Left (i));
			Call (b, modelMenager, "SetTypeOfShoes", types[i]);
			Call (b, menuManager, "ShowMenu", heels.GetComponent<Menu> ());
			Txt (b.gameObject, "Text", types[i].ToUpper ());
		}
		BackButton (type, mainMenu);

		// BuildMode1.5: the height of the heels, then a new shoe
		lm.choseHeelsObj = Title (heels, "CHOOSE HEELS");
		// Each name serves as the button name and as the SetHeightOfHeels argument; choosing a
		// height also resets materials and selection and asks for a refresh before the parts menu
		// opens.
		string[] heights = { "HighHeels", "MediumHeels", "KittenHeels" };
		for (int i = 0; i < heights.Length; i++) {
			b = Btn (heels, heights[i], Left (i));
			Call (b, modelMenager, "SetHeightOfHeels", heights[i]);
			Call (b, materialMenager, "ResetMaterials");
			Call (b, modelMenager, "ResetSelection");
			Call (b, modelMenager, "SetRefresh", true);
			Call (b, menuManager, "ShowMenu", parts.GetComponent<Menu> ());
			Txt (b.gameObject, "Text", heights[i].ToUpper ());
		}
		BackButton (heels, type);
		menuManager.nativeHolderChooseHeels = NativeHolder (heels);

		// BuildMode2: the parts of the shoe
		lm.editPartsOfTheShoeObj = Title (parts, "EDIT PARTS OF THE SHOE");
		// Paired by index: FrontShoe refreshes the list "frontShoes", BackSole the list
		// "backSoles".
		string[] partButtons = { "FrontShoe", "BackShoe", "FrontSole", "BackSole" };
		string[] partLists = { "frontShoes", "backShoes", "frontSoles", "backSoles" };
		for (int i = 0; i < partButtons.Length; i++) {
			b = Btn (parts, partButtons[i], Left (i));
			Call (b, modelMenager, "RefreshScrollHolderForParts", partLists[i]);
			Img (Img (Img (b.gameObject, "Circle").gameObject, "Mask").gameObject, "Image");
		}
		// ScrollList returns the list's content object, which receives the inactive template item.
		GameObject scroll = ScrollList (parts, "ScrollMesh");
		ButtonEmpty (scroll);
		// Right(6) puts Next at y 585 - 6 * 55 = 255, below the right column's other rows.
		b = Btn (parts, "Next", Right (6));
		// Leaving for the colour menu selects the Outside material, the same one the UPPER button
		// selects.
		Call (b, materialMenager, "SetProcedularMaterial", "Outside");
		Call (b, menuManager, "ShowMenu", colors.GetComponent<Menu> ());
		Txt (b.gameObject, "Text", "NEXT");
		BackButton (parts, heels);

		// BuildMode3: a material and colours per part
		lm.chooseColorObj = Title (colors, "CHOOSE COLOR");
		// Rows 0 to 6 of the left column; each material name is one of the shoe-part material keys
		// built in BuildStand (every key except Outline).
		lm.upperObj = PartColorButton (colors, "Outside", 0, "UPPER");
		lm.liningObj = PartColorButton (colors, "Inside", 1, "LINING");
		lm.soleObj = PartColorButton (colors, "Sole", 2, "SOLE");
		lm.insoleObj = PartColorButton (colors, "InSole", 3, "INSOLE");
		lm.heelObj = PartColorButton (colors, "Heel", 4, "HEEL");
		lm.metalPartsObj = PartColorButton (colors, "Metal", 5, "METAL PARTS");
		lm.accessoryObj = PartColorButton (colors, "Accessory", 6, "ACCESSORY");
		scroll = ScrollList (colors, "ScrollMesh2");
		// scroll's parent is the ScrollMesh2 view and its grandparent is SCROLLholder, so the
		// CanvasGroup goes on the holder that ScrollList placed.
		materialMenager.scrollHolder = scroll.transform.parent.parent.gameObject.AddComponent<CanvasGroup> ();
		materialMenager.scrollHolder.alpha = 1;
		ColorButton (scroll);
		// The unlock item stays active and is not a template; both it and its Buy child call
		// UnlockAll on the same ScrollItem.
		b = Btn (scroll, "Image", new Rect (0, 0, 170, 60));
		ScrollItem unlock = b.gameObject.AddComponent<ScrollItem> ();
		Call (b, unlock, "UnlockAll");
		lm.buyObj4 = Btn (b.gameObject, "Buy", new Rect (100, 0, 70, 30), "BUY", unlock, "UnlockAll");
		b = Btn (colors, "Next", Right (6));
		// Both Next and Back hide the material card strip, so it is off whichever way the colour
		// menu is left.
		Call (b, materialMenager, "ActivateSCROLLSUBSTANCE", false);
		Call (b, accessoriesMenager, "RefreshScrollHolder", "rhinestones");
		Call (b, accessoriesMenager, "DisableAccessoriesSelection", false);
		Call (b, menuManager, "ShowMenu", decorations.GetComponent<Menu> ());
		Txt (b.gameObject, "Text", "NEXT");
		b = BackButton (colors, parts);
		Call (b, materialMenager, "ActivateSCROLLSUBSTANCE", false);

		// BuildMode3.5: decorations
		lm.placeAccessoriesObj = Title (decorations, "PLACE ACSESSORIES");
		GameObject controls = Ui (decorations, "Controls");
		controls.AddComponent<Animator> ();
		// Rotate runs 0 to 1 starting at 0.5; the controls row at y 600 spans x 220 to 1070, clear
		// of both side columns.
		accessoriesMenager.rotateSlider = NewSlider (controls, "RotateSlider", new Rect (220, 600, 280, 40), 0, 1, 0.5f, "RotateCurrentAccess");
		lm.rotateObj = Txt (accessoriesMenager.rotateSlider.gameObject, "Text", "ROTATE");
		// Zoom runs 0.5 to 2, starting at 1.
		accessoriesMenager.scaleSlider = NewSlider (controls, "ScaleSlider", new Rect (520, 600, 280, 40), 0.5f, 2, 1, "ScaleCurrentAccess");
		lm.zoomObj = Txt (accessoriesMenager.scaleSlider.gameObject, "Text", "ZOOM");
		b = Btn (controls, "Left", new Rect (820, 600, 120, 40));
		// One method serves both arrows; its bool argument tells left (true) from right (false).
		Call (b, accessoriesMenager, "MoveLeft", true);
		b = Btn (controls, "Right", new Rect (950, 600, 120, 40));
		Call (b, accessoriesMenager, "MoveLeft", false);
		// Controls fills decorations, so its Left rows share decorations' column: rows 0 to 3 are
		// the kind and remove buttons, 4 and 5 these two, 6 and 7 the zoom buttons.
		lm.deleteSelectedObj = Btn (controls, "DeleteSelected", Left (4), "DELETE SELECTED", accessoriesMenager, "RemoveLastAccessory");
		lm.copyObj = Btn (controls, "Copy", Left (5), "COPY", accessoriesMenager, "CopyCurrentAccessory");
		string[] kinds = { "rhinestones", "ribbons" };
		for (int i = 0; i < kinds.Length; i++) {
			// Buttons are named "ModulsButton1" and "ModulsButton2".
			b = Btn (decorations, "ModulsButton" + (i + 1), Left (i));
			Call (b, accessoriesMenager, "RefreshScrollHolder", kinds[i]);
			Img (b.gameObject, "Selected").enabled = false;
			Img (b.gameObject, "StartImage");
		}
		lm.removeLatObj = Btn (decorations, "RemoveLast", Left (2), "REMOVE LAST", accessoriesMenager, "RemoveLastAccessory");
		lm.removeAllObj = Btn (decorations, "RemoveAll", Left (3), "REMOVE ALL", accessoriesMenager, "RemoveAllAccess");
		Btn (decorations, "ZoomIn", Left (6), "ZOOM IN", accessoriesMenager, "Zoom", true);
		Btn (decorations, "ZoomOut", Left (7), "ZOOM OUT", accessoriesMenager, "Zoom", false);
		scroll = ScrollList (decorations, "ScrollMesh");
		AccessoriesButton (scroll);
		b = Btn (decorations, "Next", Right (6));
		// Selection of decorations is off on leaving forward or back; the entries into this menu
		// (colour Next, showcase Back) pass false.
		Call (b, accessoriesMenager, "DisableAccessoriesSelection", true);
		Call (b, menuManager, "ShowMenu", show.GetComponent<Menu> ());
		Txt (b.gameObject, "Text", "NEXT");
		b = BackButton (decorations, colors);
		Call (b, accessoriesMenager, "DisableAccessoriesSelection", true);

		// BuildMode4: the finished pair, saved and shared
		lm.shareYourDesignWithFrieObj = Title (show, "SHARE YOUR DESIGN WITH FRIENDS");
		GameObject sharePicture = Ui (show, "SharePicture");
		sharePicture.AddComponent<Animator> ();
		// Photo square at the right edge, below the four share rows.
		Place (Img (Ui (sharePicture, "Photo"), "Image1").gameObject, 1110, 180, 160, 160);
		string[] shareTo = { "ShareToFacebook", "ShareToTwitter", "ShareToInstagram", "ShareToWhatsApp" };
		Text[] shareTexts = new Text[shareTo.Length];
		for (int i = 0; i < shareTo.Length; i++) {
			// Right rows 0 to 3; each passes its own name to ShareTo, then opens the text-share
			// menu.
			b = Btn (sharePicture, shareTo[i], Right (i));
			Call (b, facebookManager, "ShareTo", shareTo[i]);
			Call (b, menuManager, "ShowMenu", textShare.GetComponent<Menu> ());
			shareTexts[i] = Txt (b.gameObject, "Text", "SHARE");
		}
		// share2Obj to share5Obj take the four share-target labels in order; share1Obj is the
		// Share button built two lines below.
		lm.share2Obj = shareTexts[0];
		lm.share3Obj = shareTexts[1];
		lm.share4Obj = shareTexts[2];
		lm.share5Obj = shareTexts[3];
		lm.saveObj = Btn (show, "Save", Left (0), "SAVE", modelMenager, "SaveCurrentDesign");
		lm.share1Obj = Btn (show, "Share", Left (1), "SHARE", modelMenager, "GetCurrentScreen");
		lm.mainMenuObj = Btn (show, "MainMenu", Left (2), "MAIN MENU", menuManager, "ShowMenu", mainMenu.GetComponent<Menu> ());
		b = BackButton (show, decorations);
		Call (b, accessoriesMenager, "DisableAccessoriesSelection", false);
		menuManager.nativeHolderShare = NativeHolder (show);

		// Load: the saved designs
		lm.loadObj1 = Title (load, "LOAD");
		// Five nested full-size objects; the innermost "Panel" is the scrolling view, placed in
		// the right column (y 180 to 640).
		GameObject view = Ui (Ui (Ui (Ui (Ui (load, "GRID"), "VerticalGrid"), "LoadHolder"), "Image"), "Panel");
		Place (view, 1100, 180, 170, 460);
		view.AddComponent<Image> ();
		GameObject grid = Ui (view, "Panel");
		// anchorMin and pivot at the top-left, with Ui's anchorMax (1,1): the content keeps the
		// view's width and hangs from its top, and the fitter below gives it its height.
		RectTransform top = (RectTransform)grid.transform;
		top.anchorMin = top.pivot = Vector2.up;
		top.anchoredPosition = Vector2.zero;
		grid.AddComponent<VerticalLayoutGroup> ();
		grid.AddComponent<ContentSizeFitter> ().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
		ScrollRect rect = view.AddComponent<ScrollRect> ();
		rect.content = (RectTransform)grid.transform;
		rect.horizontal = false;
		view.AddComponent<LazyLoadMenuLoad> ();
		// The template goes under the grid, so clones join the vertical layout.
		LoadButtonEmpty (grid);
		BackButton (load, mainMenu);

		// Options: sound, language, log in
		GameObject menuGrid = Ui (Ui (Img (options, "Background").gameObject, "MenuHolder"), "MenuGrid");
		// The sound button sits inside a full-size BackgroundButton wrapper, still at row 0.
		b = Btn (Ui (menuGrid, "BackgroundButton"), "Sound", Left (0));
		Call (b, languageManager, "EnableSound");
		lm.soundOnObj = Txt (b.gameObject, "Text", "SOUND ON");
		Img (b.gameObject, "Image");
		lm.logInObj_1 = Btn (menuGrid, "LogIn", Left (1), "LOG IN", facebookManager, "UserLogin");
		// Back at Left(7), y 200, the column's lowest row.
		lm.backObj = Btn (menuGrid, "Back", Left (7), "BACK", menuManager, "ShowMenu", mainMenu.GetComponent<Menu> ());
		GameObject languages = Ui (menuGrid, "Languages");
		lm.languagesObj = Place (Txt (languages, "Text", "LANGUAGES").gameObject, 1100, 600, 170, 40).GetComponent<Text> ();
		Place (Img (Ui (languages, "CurrentLanguage"), "Image").gameObject, 1100, 545, 170, 50);
		GameObject languageList = ScrollList (languages, "ScrollLanguages");
		Place (languageList.transform.parent.gameObject, 1100, 180, 170, 350);
		// Each name serves as the button name, the ClickOnLanguage argument and the name of its
		// placeholder sprite.
		foreach (string language in new string[] { "Russian", "Turkey", "Serbia", "Germany", "China", "SimplifiedChinese", "Spain", "Greece", "SaudiArabia", "UnitedKingdom", "Sweden", "Japan", "Poland", "Indonesia", "France", "SouthKorea", "Portugal", "America", "Italy", "Malesia" }) {
			b = Btn (languageList, language, new Rect (0, 0, 170, 40));
			Call (b, languageManager, "ClickOnLanguage", language);
			b.GetComponent<Image> ().sprite = Icon (language);
		}
		menuManager.nativeHolderOptions = NativeHolder (options);

		// DailyReward: five days, one Claim each
		GameObject menuHolder = Ui (Img (daily, "Background").gameObject, "MenuHolder");
		lm.dailyRewardObj = Title (menuHolder, "DAILY REWARD");
		DailyRewards dailyRewards = daily.AddComponent<DailyRewards> ();
		GameObject dayGrid = Ui (menuHolder, "MenuGrid");
		Text[] days = new Text[5];
		for (int i = 0; i < 5; i++) {
			// Days at x 250, 410, 570, 730 and 890, each 150 wide, leaving 10-pixel gaps; the last
			// ends at 1040.
			GameObject day = Place (Ui (dayGrid, "Day_" + (i + 1)), 250 + i * 160, 580, 150, 70);
			days[i] = Txt (day, "Text", "DAY " + (i + 1));
			Call (Btn (day, "Claim", new Rect (0, 0, 150, 30)), dailyRewards, "GetDailyRewards");
			Img (day, "Arrow");
			Img (day, "Selected");
			Img (day, "Deselected");
		}
		lm.day1Obj = days[0];
		lm.day2Obj = days[1];
		lm.day3Obj = days[2];
		lm.day4Obj = days[3];
		lm.day5Obj = days[4];

		// InAppAndroid, InAppIOS: the shop (the store itself is on the device)
		lm.restoreObj = Btn (inApp, "Restore", Left (0), "RESTORE", cms, "StartCMSAction", "Restore");
		lm.removeAddsObj = Btn (inApp, "RemoveAds", Left (1), "REMOVE ADDS", cms, "StartCMSAction", "RemoveAds");
		Btn (inApp, "UnlockAll", Left (2), "UNLOCK ALL", cms, "StartCMSAction", "unlockAll");
		// With null, BackButton adds no ShowMenu; the shop returns through BackToLastMenu, since
		// the plus button can open it from any menu.
		Call (BackButton (inApp, null), menuManager, "BackToLastMenu");
		menuManager.nativeHolderInApp = NativeHolder (inApp);
		Call (BackButton (inAppIOS, null), menuManager, "BackToLastMenu");

		// Alert: a message with OK and Cancel
		Place (Txt (alert, "Message", "").gameObject, 300, 600, 680, 50);
		lm.okObj = Btn (alert, "OK", new Rect (300, 540, 200, 50), "OK", menuManager, "AlertOK");
		lm.cancelObj = Btn (alert, "Cancel", new Rect (780, 540, 200, 50), "CANCEL", menuManager, "BackToLastMenu");

		// TextShare: the message posted with the picture
		GameObject sharePanel = Ui (textShare, "Panel");
		GameObject field = Place (Img (sharePanel, "InputField").gameObject, 300, 600, 680, 50);
		// The field's two Text children serve as the placeholder and the typed text.
		InputField input = field.AddComponent<InputField> ();
		input.placeholder = Txt (field, "Placeholder", "...");
		input.textComponent = Txt (field, "Text", "");
		Btn (sharePanel, "Send", new Rect (300, 540, 200, 50), "SHARE", facebookManager, "SharePost");
		lm.noObj = Btn (sharePanel, "No", new Rect (780, 540, 200, 50), "NO", menuManager, "BackToLastMenu");

		// The message popup (LanguageManager.messagePopupObj's parent opens it)
		GameObject popup = Place (Ui (canvas, "MessagePopup"), 300, 480, 680, 50);
		Animator popupAnimator = popup.AddComponent<Animator> ();
		lm.messagePopupObj = Txt (popup, "Text", "");
		b = Btn (popup, "Close", new Rect (630, 0, 50, 50));
		Call (b, menuManager, "PlayStopAnimationShare", popupAnimator);
	}

	// The four kinds of scroll-list buttons: inactive templates the scripts clone. Their graphics take no pointer:
	// without Unity's layout and masks the clones do not stay inside the list.
	static void ButtonEmpty (GameObject scroll) {
		// Each template has a ScrollItem whose method the button calls, price tags, a hidden
		// Selected mark and a hidden Buy button.
		Button b = Btn (scroll, "ButtonEmpty", new Rect (0, 0, 170, 100));
		ScrollItem item = b.gameObject.AddComponent<ScrollItem> ();
		Call (b, item, "onClick");
		PriceTags (b.gameObject);
		Img (b.gameObject, "Selected").enabled = false;
		// The LanguageManager keeps each template's Buy label (buyObj1 to buyObj3).
		languageManager.buyObj1 = BuyButton (b.gameObject, item, "mod");
		Template (b.gameObject);
	}

	static void ColorButton (GameObject scroll) {
		Button b = Btn (scroll, "ColorButton", new Rect (0, 0, 170, 60));
		ScrollItem item = b.gameObject.AddComponent<ScrollItem> ();
		Call (b, item, "onColorClick");
		Txt (Ui (b.gameObject, "Id"), "Text", "");
		GameObject group = Ui (Ui (b.gameObject, "colors"), "Group");
		GameObject rotation = Ui (group, "Rotation");
		// Both animations get the same two empty clips, named as the scripts play them.
		Animation turn = rotation.AddComponent<Animation> ();
		Img (rotation, "Color_1");
		Img (rotation, "Color_2");
		Button swap = Btn (group, "Switch", new Rect (130, 30, 40, 30));
		Call (swap, item, "onSwitchColorClick");
		Animation swapTurn = Img (swap.gameObject, "Image").gameObject.AddComponent<Animation> ();
		foreach (string clip in new string[] { "RotateColors0-180", "RotateColors180-360" }) {
			turn.AddClip (new AnimationClip (), clip);
			swapTurn.AddClip (new AnimationClip (), clip);
		}
		PriceTags (b.gameObject);
		Img (b.gameObject, "Selected").enabled = false;
		languageManager.buyObj2 = BuyButton (b.gameObject, item, "col");
		Template (b.gameObject);
	}

	static void AccessoriesButton (GameObject scroll) {
		Button b = Btn (scroll, "AccessoriesButton", new Rect (0, 0, 170, 100));
		ScrollItem item = b.gameObject.AddComponent<ScrollItem> ();
		Call (b, item, "onAccessoriesClick");
		Img (b.gameObject, "Access");
		Img (b.gameObject, "Selected").enabled = false;
		PriceTags (b.gameObject);
		languageManager.buyObj3 = BuyButton (b.gameObject, item, "acc");
		Template (b.gameObject);
	}

	static void LoadButtonEmpty (GameObject grid) {
		Button b = Btn (grid, "LoadButtonEmpty", new Rect (0, 0, 170, 120));
		ScrollItem item = b.gameObject.AddComponent<ScrollItem> ();
		// The load item carries LazyLoadMenuLoad, as does its scrolling view.
		b.gameObject.AddComponent<LazyLoadMenuLoad> ();
		Call (b, item, "onClickLoad");
		// Found by name among the canvas's direct children: the parts menu built by MenuObject, so
		// loading a design opens the parts menu.
		Call (b, menuManager, "ShowMenu", menuManager.transform.FindChild ("BuildMode2").GetComponent<Menu> ());
		GameObject panel = Ui (b.gameObject, "Panel");
		Txt (Ui (Ui (panel, "Panel"), "Date"), "Date", "");
		GameObject shot = Ui (Ui (panel, "Panel1"), "ScreenShot");
		Image loading = Img (shot, "Loading");
		loading.enabled = false;
		// The spinner starts hidden, with an empty clip named "Loading0-360".
		loading.gameObject.AddComponent<Animation> ().AddClip (new AnimationClip (), "Loading0-360");
		Img (shot, "Image").enabled = false;
		// The Delete button sits in the item's top-right corner (130 + 40 = 170, 90 + 30 = 120).
		Call (Btn (b.gameObject, "Delete", new Rect (130, 90, 40, 30)), item, "DeleteSavedItem");
		Template (b.gameObject);
	}

	static void PriceTags (GameObject button) {
		// Price and PriceIOS take the same 70 by 30 corner at the bottom left; the Buy button uses
		// the bottom right (100 to 170).
		Txt (Place (Img (button, "Price").gameObject, 0, 0, 70, 30), "Text", "");
		Txt (Place (Img (button, "PriceIOS").gameObject, 0, 0, 70, 30), "Text", "");
	}

	/// <summary>
	/// Returns the Buy label, not the button, so LanguageManager can retitle it; the button itself
	/// starts inactive.
	/// </summary>
	static Text BuyButton (GameObject button, ScrollItem item, string what) {
		Button buy = Btn (button, "Buy", new Rect (100, 0, 70, 30));
		Call (buy, item, "onBuyClick", what);
		buy.gameObject.SetActive (false);
		return Txt (buy.gameObject, "Text", "BUY");
	}

	static void Template (GameObject go) {
		// The true flag includes inactive children; the Buy button, already deactivated by
		// BuyButton, would be missed without it.
		foreach (Graphic g in go.GetComponentsInChildren<Graphic> (true)) g.raycastTarget = false;
		go.SetActive (false);
	}

	// BuildMode3's button for one part's material: it shows the part's two colours (MenuManager.SetColorsToButtons).
	static Text PartColorButton (GameObject menu, string material, int row, string label) {
		// Named after the material, e.g. "OutsideButton".
		Button b = Btn (menu, material + "Button", Left (row));
		Call (b, materialMenager, "SetProcedularMaterial", material);
		// The two 25-pixel swatches sit one above the other at the button's right end (y 30 and y
		// 0 in its 50 height).
		Place (Img (b.gameObject, "Color_1").gameObject, 120, 30, 25, 25);
		Place (Img (b.gameObject, "Color_2").gameObject, 120, 0, 25, 25);
		return Txt (b.gameObject, "Text", label);
	}

	static GameObject ScrollList (GameObject menu, string viewName) {
		GameObject view = Ui (Ui (menu, "SCROLLholder"), viewName);
		// The holder spans y 180 to 570 in the right column; the view and its content fill it.
		Place (view.transform.parent.gameObject, 1100, 180, 170, 390);
		view.AddComponent<Image> ();
		GameObject scroll = Ui (view, "Scroll");
		// Items stack top to bottom, 5 pixels apart.
		scroll.AddComponent<VerticalLayoutGroup> ().spacing = 5;
		ScrollRect rect = view.AddComponent<ScrollRect> ();
		rect.content = (RectTransform)scroll.transform;
		rect.horizontal = false;
		return scroll;
	}

	/// <summary>
	/// r is read as a bottom-left corner and a size, as Place takes them; every slider reports to
	/// accessoriesMenager.
	/// </summary>
	static Slider NewSlider (GameObject parent, string name, Rect r, float min, float max, float value, string method) {
		GameObject go = Place (Img (parent, name).gameObject, r.x, r.y, r.width, r.height);
		Slider slider = go.AddComponent<Slider> ();
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = value;
		slider.onValueChanged.AddPersistentListener (accessoriesMenager, method);
		return slider;
	}

	static Button BackButton (GameObject menu, GameObject to) {
		// Top-left at y 665, the same row as the titles (340 to 940) and the money holder (from
		// 1080).
		Button b = Btn (menu, "Back", new Rect (10, 665, 150, 50));
		// A null target skips the ShowMenu entry, and the caller adds its own.
		if (to != null) Call (b, menuManager, "ShowMenu", to.GetComponent<Menu> ());
		Txt (b.gameObject, "Text", "BACK");
		return b;
	}

	static Text Title (GameObject parent, string text) {
		Text t = Txt (parent, "Title", text);
		Place (t.gameObject, 340, 665, 600, 50);
		return t;
	}

	static GameObject MenuObject (GameObject canvas, string name) {
		GameObject go = Ui (canvas, name);
		// Each menu carries an Animator, a CanvasGroup and the Menu that ShowMenu receives.
		go.AddComponent<Animator> ();
		go.AddComponent<CanvasGroup> ();
		go.AddComponent<Menu> ();
		return go;
	}

	static GameObject NativeHolder (GameObject menu) {
		GameObject holder = Place (Ui (menu, "NativeHolder"), 400, 180, 480, 60);
		holder.AddComponent<LayoutElement> ();
		return holder;
	}

	// The native-ad prefabs (assets in Unity): kept under an inactive root so that they are not in the scene's play.
	static GameObject BuildNativeAds () {
		GameObject prefabs = UiRoot ("Prefabs");
		// Everything under this inactive root stays out of the scene's play, whatever its own
		// active flag.
		prefabs.SetActive (false);

		GameObject button = Ui (prefabs, "NativeAdButton");
		button.AddComponent<CanvasRenderer> ();
		button.AddComponent<LayoutElement> ();
		button.AddComponent<ScrollBarDisableRotOfModel> ();
		NativeAdTest ad = button.AddComponent<NativeAdTest> ();
		ad.title = Txt (button, "Title", "");
		ad.iconImage = Img (button, "Icon");
		ad.callToActionButton = Btn (button, "CallToAction", new Rect (0, 0, 170, 30));
		ad.callToAction = Txt (ad.callToActionButton.gameObject, "Text", "");
		Template (button);
		// Template deactivated it; its own flag is set back on, so only the Prefabs root keeps it
		// inactive, and a copy made of it starts active.
		button.SetActive (true);

		GameObject banner = Ui (prefabs, "NativeAdCanvas");
		banner.AddComponent<CanvasRenderer> ();
		NativeAdTestCanvas adCanvas = banner.AddComponent<NativeAdTestCanvas> ();
		adCanvas.animator = banner.AddComponent<Animator> ();
		adCanvas.title = Txt (banner, "Title", "");
		adCanvas.image = Img (banner, "Image");
		adCanvas.callToActionButton = Btn (banner, "CallToAction", new Rect (0, 0, 170, 30));
		adCanvas.callToAction = Txt (adCanvas.callToActionButton.gameObject, "Text", "");
		Template (banner);
		banner.SetActive (true);

		// One banner serves all five native-ad holders.
		menuManager.nativePrefabMainMenu = banner;
		menuManager.nativePrefabChooseHeels = banner;
		menuManager.nativePrefabInApp = banner;
		menuManager.nativePrefabOptions = banner;
		menuManager.nativePrefabShare = banner;
		// The button template goes to BuildOthers, which hands it to FacebookNativeManager.
		return button;
	}

	// Small builders

	static GameObject Root (string name) {
		GameObject go = new GameObject (name);
		Roots.Add (go);
		return go;
	}

	static GameObject UiRoot (string name) {
		GameObject go = Root (name);
		// A zero pivot puts the canvas's origin at its bottom-left corner, so child positions are
		// in pixels from there.
		RectTransform rt = go.AddComponent<RectTransform> ();
		rt.pivot = Vector2.zero;
		go.AddComponent<Canvas> ();
		return go;
	}

	static GameObject Child (GameObject parent, string name) {
		GameObject go = new GameObject (name);
		// With false, the child keeps its local position, rotation and scale rather than its world
		// ones.
		go.transform.SetParent (parent.transform, false);
		// Children inherit the parent's layer; Stand.cs overrides it where a layer matters.
		go.layer = parent.layer;
		return go;
	}

	// A UI object filling its parent.
	static GameObject Ui (GameObject parent, string name) {
		GameObject go = Child (parent, name);
		RectTransform rt = go.AddComponent<RectTransform> ();
		rt.anchorMin = Vector2.zero;
		rt.anchorMax = Vector2.one;
		// Pivot at the bottom-left, so a later Place positions the object's bottom-left corner.
		rt.pivot = Vector2.zero;
		// With anchors at 0 and 1 and no size delta or offset, the object covers its parent
		// exactly.
		rt.sizeDelta = Vector2.zero;
		rt.anchoredPosition = Vector2.zero;
		return go;
	}

	// x, y from the parent's bottom-left corner.
	static GameObject Place (GameObject go, float x, float y, float w, float h) {
		// The cast needs a RectTransform, which only Ui, UiRoot and ToolRoot objects have; a plain
		// Child would throw InvalidCastException.
		RectTransform rt = (RectTransform)go.transform;
		rt.anchorMin = Vector2.zero;
		// Both anchors at the parent's bottom-left, so sizeDelta is the real size and
		// anchoredPosition the offset from that corner.
		rt.anchorMax = Vector2.zero;
		rt.sizeDelta = new Vector2 (w, h);
		rt.anchoredPosition = new Vector2 (x, y);
		return go;
	}

	static Rect Left (int row) {
		// 55-pixel rows of 50-pixel buttons: row 0 at y 585, row 3 at 420, row 7 at 200.
		return new Rect (10, 585 - row * 55, 160, 50);
	}

	static Rect Right (int row) {
		// The right column spans x 1110 to 1270.
		return new Rect (1110, 585 - row * 55, 160, 50);
	}

	static Text Txt (GameObject parent, string name, string text) {
		// The text object fills its parent.
		Text t = Ui (parent, name).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Image Img (GameObject parent, string name) {
		return Ui (parent, name).AddComponent<Image> ();
	}

	// A sprite of that name (a flag, an icon); the art itself is absent.
	static Sprite Icon (string name) {
		// A 1-pixel texture carrying the name, with its sprite pivoted at its bottom-left corner.
		Texture2D texture = new Texture2D (1, 1);
		texture.name = name;
		return Sprite.Create (texture, new Rect (0, 0, 1, 1), Vector2.zero);
	}

	static Button Btn (GameObject parent, string name, Rect r) {
		// The Image is placed and then gets the Button, so every button has a graphic at its
		// rectangle.
		Image image = Img (parent, name);
		Place (image.gameObject, r.x, r.y, r.width, r.height);
		return image.gameObject.AddComponent<Button> ();
	}

	// A button with one On Click entry, and its label.
	static Text Btn (GameObject parent, string name, Rect r, string label, Object target, string method, object argument = null) {
		Button b = Btn (parent, name, r);
		Call (b, target, method, argument);
		return Txt (b.gameObject, "Text", label);
	}

	// An On Click entry, as the editor writes it.
	static void Call (Button b, Object target, string method, object argument = null) {
		// With no argument, null is passed through to AddPersistentListener.
		b.onClick.AddPersistentListener (target, method, argument);
	}
}

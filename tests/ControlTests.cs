/*
 * Drives the game through Game with command strings: mouse events at screen coordinates, a number
 * of frames to run, or a component method on an object path with its argument. After each step the
 * tests read transforms, the camera, UI text, GlobalVariables, PlayerPrefs and the output log.
 * They cover turning and tilting the shoe stand by dragging, easing the camera zoom, the CMS
 * callbacks with no Android side, native ads that never fill, and the unlock-all purchase. Each
 * test opens a Game in a using block, most start with NewDesign, and every one ends by asserting
 * that game.Errors is empty.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ControlTests {
	const string Cam = Game.Camera;
	const string Holder = "ShoeStandScene/HolderCamera";
	const string Rotation = "ShoeStandScene/RotationHolder";
	const string Parts = Game.Canvas + "/BuildMode2";
	const string PartList = Parts + "/SCROLLholder/ScrollMesh/Scroll";
	const string Colors = Game.Canvas + "/BuildMode3";
	const string ColorList = Colors + "/SCROLLholder/ScrollMesh2/Scroll";
	const string Decorations = Game.Canvas + "/BuildMode3.5";
	const string DecorationList = Decorations + "/SCROLLholder/ScrollMesh/Scroll";
	const string Alert = Game.Canvas + "/Alert";
	const string Shop = Game.Canvas + "/InAppAndroid";
	const string Money = Game.Canvas + "/Panel/Panel1/HolderMoneyAndroid/Image/Text";

	/// <summary>
	/// Unsigned angle in degrees, 0 to 180, between the model holder's forward and Vector3.back. It
	/// reads 0 before any turn, as the CMS test shows. A turn either way raises it, so the
	/// direction of a turn is not seen and a turn past 180 would read smaller.
	/// </summary>
	static float Turn (Game game) {
		return Vector3.Angle (Vector3.back, game.Find (Rotation).transform.forward);
	}

	/// <summary>
	/// Unity reports eulerAngles in the range 0 to 360, so the tilt is the camera holder's x angle
	/// in that range. It starts at 10, and the tests expect it to stay between about 6 and 70.
	/// </summary>
	static float Tilt (Game game) {
		return game.Find (Holder).transform.eulerAngles.x;
	}

	/// <summary>
	/// activeSelf is the object's own flag, so this ignores whether its parents are active.
	/// </summary>
	static bool Shows (Game game, string path) {
		return game.Find (path).activeSelf;
	}

	static bool IsOpen (Game game, string menu) {
		return game.Get<Menu> (menu).IsOpen;
	}

	/// <summary>
	/// Counts non-overlapping literal occurrences, because Regex.Escape keeps characters such as
	/// dots or a dollar sign from acting as pattern syntax. For example, two log lines that each
	/// contain ERROR SCROLL give 2.
	/// </summary>
	static int Count (string text, string part) {
		return Regex.Matches (text, Regex.Escape (part)).Count;
	}

	/// <summary>
	/// Presses at (x, from), sends one drag each time y moves by step while y is not past to, then
	/// releases at (x, to). For from 590, to 20 and step -30 the drags land at 560, 530 and so on
	/// down to 20, nineteen in all. A step whose sign is opposite to to minus from sends no drags,
	/// and a step of zero never ends when from is at least to. If step does not divide the
	/// distance, the release jumps over the remainder.
	/// </summary>
	static void Drag (Game game, int x, int from, int to, int step) {
		game.Run ("mouse down " + x + " " + from);
		for (int y = from + step; step > 0 ? y <= to : y >= to; y += step) game.Run ("mouse drag " + x + " " + y);
		game.Run ("mouse up " + x + " " + to);
	}

	[Fact]
	public void DragOnTheStandTurnsAndTiltsTheModelAndTheResetsPutItBack () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			Quaternion model = game.Find (Rotation).transform.rotation;
			Quaternion holder = game.Find (Holder).transform.rotation;
			Vector3 camera = game.Find (Cam).transform.position;

			// In these tests, every drag that is expected to turn the model comes after
			// ModelMenager.DisableRotationOfModel is called with true. Here the press at (640,
			// 400) then moves 120 pixels to the right in two steps.
			game.Run (Cam + " ModelMenager.DisableRotationOfModel true", "mouse down 640 400", "mouse drag 700 400", "mouse drag 760 400");
			float turned = Turn (game);
			// A horizontal drag turns the model but leaves the tilt at 10 degrees, its starting
			// value, compared to two decimals.
			Assert.InRange (turned, 20f, 60f);
			Assert.Equal (10f, Tilt (game), 2);

			// Moving 100 pixels toward smaller y raises the tilt by about 10 degrees while the
			// turn stays where it was, so each axis answers to one direction of drag.
			game.Run ("mouse drag 760 350", "mouse drag 760 300", "mouse up 760 300");
			Assert.InRange (Tilt (game), 18f, 22f);
			Assert.Equal (turned, Turn (game), 2);

			// After the three reset calls, the model rotation, holder rotation and camera position
			// all match the values saved before the first drag, within 0.01 degrees or 0.001
			// units.
			game.Run (Rotation + " RotationOfModel.ResetRotateOfModel", Rotation + " RotationOfModel.ResetRotaionOfCamera", Rotation + " RotationOfModel.ResetPostionOfCamera");
			Assert.True (Quaternion.Angle (model, game.Find (Rotation).transform.rotation) < 0.01f);
			Assert.True (Quaternion.Angle (holder, game.Find (Holder).transform.rotation) < 0.01f);
			Assert.True (Vector3.Distance (camera, game.Find (Cam).transform.position) < 0.001f);

			// A small upward drag tilts once; holding still then tilts no more.
			game.Run ("mouse down 640 400", "mouse drag 640 405", "frames 30");
			// Five pixels take off 0.5 degree, the same 0.1 degree per pixel as the 100-pixel drag
			// above.
			Assert.Equal (9.5f, Tilt (game), 1);
			game.Run ("mouse up 640 405");
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void PressOffTheStandOrOnAScrollListTurnsNothing () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			// The parts menu is shown so that its scroll list is on screen when the third press
			// starts.
			game.Run (Game.Canvas + " MenuManager.ShowMenu " + Parts, Cam + " ModelMenager.DisableRotationOfModel true");
			game.Run ("mouse down 640 400", "mouse drag 700 400", "mouse up 700 400");
			float turned = Turn (game);
			// The first turn must exceed 10 degrees, so the unchanged values asserted below show
			// that the later drags were ignored and were not just too small to see.
			Assert.True (turned > 10f);

			// A press at x 200 starts off the stand, so dragging from there across the middle
			// turns nothing.
			game.Run ("mouse down 200 400", "mouse drag 400 400", "mouse drag 600 400", "mouse up 600 400");
			Assert.Equal (turned, Turn (game), 2);

			// The press at x 1150 is this test's press on the list. While it drags,
			// GlobalVariables.disableGUI is set, and the release clears it. The model does not
			// turn at any point.
			game.Run ("mouse down 1150 400", "mouse drag 900 400", "mouse drag 600 400");
			Assert.True (GlobalVariables.disableGUI);
			Assert.Equal (turned, Turn (game), 2);
			game.Run ("mouse up 600 400");
			Assert.False (GlobalVariables.disableGUI);
			Assert.Equal (turned, Turn (game), 2);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void TiltStaysWithinItsBounds () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			game.Run (Cam + " ModelMenager.DisableRotationOfModel true");
			// At about 0.1 degree per pixel, three sweeps of 570 pixels would come to some 170
			// degrees, far beyond the range. The band therefore shows where the tilt stops at the
			// top: between 64 and 70.
			for (int i = 0; i < 3; i++) Drag (game, 640, 590, 20, -30);
			Assert.InRange (Tilt (game), 64f, 70f);
			// The same three sweeps the other way bring the tilt down to its lower bound, 6 to 9
			// degrees, which is below the starting 10.
			for (int i = 0; i < 3; i++) Drag (game, 640, 130, 700, 30);
			Assert.InRange (Tilt (game), 6f, 9f);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void ZoomEasesTheCameraToTheFocusedPart () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			Camera camera = game.Get<Camera> (Cam);
			Transform backShoe = game.Find (Rotation + "/Centers/CentarOfBackShoe").transform;
			// Before zooming, the field of view is 28 and the back shoe's centre is left of x 600
			// on screen, so centring it later is a visible move.
			Assert.Equal (28f, camera.fieldOfView, 1);
			Assert.True (camera.WorldToScreenPoint (backShoe.position).x < 600f);

			game.Run (Parts + "/BackShoe Button.onClick", Cam + " AccessoriesMenager.SetModelFocus true", Cam + " AccessoriesMenager.Zoom true");
			// Just after the calls, the field of view is already below 27.5 but not yet near 17,
			// so the change eases over frames instead of jumping.
			Assert.InRange (camera.fieldOfView, 18f, 27.5f);
			game.Run ("frames 240");
			// After 240 frames the field of view has settled at 17 within 0.15, with the back
			// shoe's centre within 5 pixels of (640, 360).
			Assert.InRange (camera.fieldOfView, 16.85f, 17.15f);
			Vector3 onScreen = camera.WorldToScreenPoint (backShoe.position);
			Assert.InRange (onScreen.x, 635f, 645f);
			Assert.InRange (onScreen.y, 355f, 365f);

			// Zoom false eases back to 28 within the same 240 frames.
			game.Run (Cam + " AccessoriesMenager.Zoom false", "frames 240");
			Assert.InRange (camera.fieldOfView, 27.85f, 28.15f);
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// bool.ToString gives True or False, which is lowered here to match the true and false the
	/// other commands use. The 300 frames let the ease settle, and callers compare with precision
	/// 0, which rounds to whole degrees.
	/// </summary>
	static float ZoomTo (Game game, bool zoom) {
		game.Run (Cam + " AccessoriesMenager.Zoom " + zoom.ToString ().ToLower (), "frames 300");
		return game.Get<Camera> (Cam).fieldOfView;
	}

	[Fact]
	public void ZoomTakesTheDecorationsAndTheBootsFieldOfView () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			// The two pairs come from different settings: a regular design with model focus off
			// zooms to 7 and rests at 28, and a boots design with focus on uses 32 and 40.
			game.Run (Cam + " AccessoriesMenager.SetModelFocus false");
			Assert.Equal (7f, ZoomTo (game, true), 0);
			Assert.Equal (28f, ZoomTo (game, false), 0);

			game.NewDesign ("boots", "HighHeels");
			game.Run (Cam + " AccessoriesMenager.SetModelFocus true");
			Assert.Equal (32f, ZoomTo (game, true), 0);
			Assert.Equal (40f, ZoomTo (game, false), 0);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void CmsCallbacksDoWhatTheySayAndAndroidIsAbsent () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			// The value string splits at # into option a, field dailyReward and value 5, as the
			// log line checked below shows. The time string is read day first, as the expected
			// DateTime shows.
			game.Run ("ZenvirixCMS ZenvirixCMS.onCMSReady true", "ZenvirixCMS ZenvirixCMS.ValueFromServer a#dailyReward#5",
				"ZenvirixCMS ZenvirixCMS.CurrentTime 10.12.2026 10:00:00", "ZenvirixCMS ZenvirixCMS.BannerAlert Ready",
				"ZenvirixCMS ZenvirixCMS.PriceInApp unlockAll#2.99$", "ZenvirixCMS ZenvirixCMS.InAppPurchased RemoveAds",
				"ZenvirixCMS ZenvirixCMS.ShowBanner top", "ZenvirixCMS ZenvirixCMS.StartCMSAction Share");
			Assert.True (ZenvirixCMS.cmsReady);
			Assert.True (ZenvirixCMS.bannerReady);
			// The price after # in unlockAll#2.99$ lands in the iOS holder's Price1 text, while
			// the RemoveAds purchase leaves unlockAll off.
			Assert.Equal ("2.99$", game.Text (Game.Canvas + "/Panel/Panel1/HolderMoneyIOS/Image/Price1"));
			Assert.False (GlobalVariables.unlockAll);
			// Each checked call that reaches for the Android side logs Error Contacting Android!
			// right after its own line, which is how this test shows the platform is absent.
			string output = game.Output;
			string nl = Environment.NewLine;
			Assert.Contains ("GetNativeID" + nl + "Error Contacting Android!" + nl + "CMS je inicijalizovan :)", output);
			Assert.Contains ("Procitana vrednost za option:a i field:dailyReward sa servera je: 5", output);
			Assert.Contains ("Trenutno vreme na serveru je: " + new DateTime (2026, 12, 10, 10, 0, 0), output);
			Assert.Contains ("Banner ready!", output);
			Assert.Contains ("Kliknut je ShowBanner" + nl + "Error Contacting Android!", output);
			Assert.Contains ("Kliknut je StartCMSAction za Share" + nl + "Error Contacting Android!", output);

			// With user interaction turned off, the same drag that turns the model later leaves
			// Turn at 0. Turning interaction back on lets that drag turn it by more than 10
			// degrees.
			game.Run ("ZenvirixCMS ZenvirixCMS.TurnOffUserInteraction", Cam + " ModelMenager.DisableRotationOfModel true");
			game.Run ("mouse down 640 400", "mouse drag 700 400", "mouse up 700 400");
			Assert.Equal (0f, Turn (game), 2);
			game.Run ("ZenvirixCMS ZenvirixCMS.TurnOnUserInteraction");
			game.Run ("mouse down 640 400", "mouse drag 700 400", "mouse up 700 400");
			Assert.True (Turn (game) > 10f);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void NoAdIsFilledSoAdsAreRemovedAndListsGoOnWithoutThem () {
		using (Game game = new Game ()) {
			MenuManager menus = game.Get<MenuManager> (Game.Canvas);
			// The five menu ad holders, read before any ad result arrives.
			GameObject[] holders = { menus.nativeHolderMainMenu, menus.nativeHolderChooseHeels, menus.nativeHolderInApp, menus.nativeHolderOptions, menus.nativeHolderShare };
			// No ad is filled: the list logs one ERROR SCROLL and the menus log five ERROR qwqw
			// lines. Nothing is parented under the ad manager or any holder.
			game.Run ("ZenvirixCMS ZenvirixCMS.NativeAdsResults 123_456");
			Assert.Equal (1, Count (game.Output, "ERROR SCROLL"));
			Assert.Equal (5, Count (game.Output, "ERROR qwqw"));
			Assert.Equal (0, game.Find ("FacebookNativeManager").transform.childCount);
			Assert.All (holders, h => Assert.Equal (0, h.transform.childCount));

			// A list ad is asked for every 5 s and the menu ads every 60 s of game time.
			game.Run ("frames 290");
			// The checks bracket the next list request between frame 290 and frame 305, which fits
			// 5 s at 60 frames a second. Likewise, 290 + 15 + 3280 = 3585 frames bring no new menu
			// requests, and 3600 frames bring the next five.
			Assert.Equal (1, Count (game.Output, "ERROR SCROLL"));
			game.Run ("frames 15");
			Assert.Equal (2, Count (game.Output, "ERROR SCROLL"));
			game.Run ("frames 3280");
			Assert.Equal (5, Count (game.Output, "ERROR qwqw"));
			game.Run ("frames 15");
			Assert.Equal (10, Count (game.Output, "ERROR qwqw"));
			Assert.Equal (0, game.Find ("FacebookNativeManager").transform.childCount);
			Assert.All (holders, h => Assert.Equal (0, h.transform.childCount));

			// After the failures, the colour list is built from an empty pool of ad buttons and
			// has no item named NATIVE. DiffuseColor_5 still shows, so the list goes on without an
			// ad slot.
			game.NewDesign ("regular", "HighHeels");
			game.Run (Parts + "/Next Button.onClick");
			Assert.Contains ("poolOfBtns.Count 0", game.Output);
			Assert.True (Shows (game, ColorList + "/DiffuseColor_5"));
			foreach (Transform item in game.Find (ColorList).transform) Assert.DoesNotContain ("NATIVE", item.name);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void UnlockAllOpensTheShopAndOnlyAPurchaseUnlocks () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			game.Run (Parts + "/Next Button.onClick", "frames 60");
			Assert.Equal ("10", game.Text (ColorList + "/DiffuseColor_3/Price/Text"));

			// The list's Image button asks first, and only OK on that alert opens the shop.
			game.Run (ColorList + "/Image Button.onClick");
			Assert.True (IsOpen (game, Alert));
			Assert.Equal ("DO YOU WANT TO UNLOCK ALL?", game.Text (Alert + "/Message"));
			game.Run (Alert + "/OK Button.onClick");
			Assert.False (IsOpen (game, Alert));
			Assert.True (IsOpen (game, Shop));
			// Pressing UnlockAll in the shop only starts the purchase action. That action fails
			// with no Android side, so unlockAll stays false and the price remains.
			game.Run (Shop + "/UnlockAll Button.onClick");
			Assert.Contains ("Kliknut je StartCMSAction za unlockAll" + Environment.NewLine + "Error Contacting Android!", game.Output);
			Assert.False (GlobalVariables.unlockAll);
			Assert.True (Shows (game, ColorList + "/DiffuseColor_3/Price"));

			// The purchase callback is what unlocks. Back in the colour menu the price is gone,
			// and clicking the priced colour 3 applies it to the Inside material at once.
			game.Run ("ZenvirixCMS ZenvirixCMS.InAppPurchased unlockAll", Shop + "/Back Button.onClick", Colors + "/InsideButton Button.onClick");
			Assert.True (IsOpen (game, Colors));
			Assert.False (Shows (game, ColorList + "/DiffuseColor_3/Price"));
			game.Run (ColorList + "/DiffuseColor_3 Button.onClick");
			Assert.Equal (3, GlobalVariables.currentShoe.ReturnMaterial ("Inside").idOfCombination);

			// The same purchase also frees ribbon 1, priced at 20 in DecorationTests, and front
			// part 9. Each shows no price and is applied on one click, with no Buy step.
			game.Run (Colors + "/Next Button.onClick", Decorations + "/ModulsButton2 Button.onClick");
			Assert.False (Shows (game, DecorationList + "/Ribbons_1/Price"));
			game.Run (DecorationList + "/Ribbons_1 Button.onClick");
			Assert.Equal (1, game.Get<AccessoriesMenager> (Cam).idOfAccessories);
			Assert.False (Shows (game, DecorationList + "/Ribbons_1/Buy"));

			game.Run (Game.Open ("BuildMode1.5"), Game.Canvas + "/BuildMode1.5/HighHeels Button.onClick", Parts + "/FrontShoe Button.onClick");
			Assert.False (Shows (game, PartList + "/Button_9/Price"));
			game.Run (PartList + "/Button_9 Button.onClick");
			Assert.True (game.Get<Renderer> (Rotation + "/Shoes/HighHeels/RegularHighHeelsGroup/Front/CourtHighHeelsFrontToe").enabled);

			// The balance still reads 1000, the balance from which a 25-coin stone leaves 975 in
			// DecorationTests, so none of the unlocked picks spent coins. The purchase is stored
			// under both UnlockAll and guest_UnlockAll.
			Assert.Equal ("1000", game.Text (Money));
			Assert.Equal ("true", PlayerPrefs.GetString ("UnlockAll"));
			Assert.Equal ("true", PlayerPrefs.GetString ("guest_UnlockAll"));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void UnlockAllIsKeptAfterARestart () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			game.Run (Parts + "/Next Button.onClick", "frames 60");
			// The price shows before the purchase, so its absence at the end comes from the
			// purchase.
			Assert.True (Shows (game, ColorList + "/DiffuseColor_3/Price"));

			// The purchase happens before Restart and the check after it, so only state that
			// outlives Restart can hide the price.
			game.Run ("ZenvirixCMS ZenvirixCMS.InAppPurchased unlockAll");
			game.Restart ();
			game.NewDesign ("regular", "HighHeels");
			game.Run (Parts + "/Next Button.onClick", "frames 60");

			Assert.False (Shows (game, ColorList + "/DiffuseColor_3/Price"));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void CancellingTheUnlockAlertGoesBackAndUnlocksNothing () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			// Cancel on the unlock alert returns to the colour menu with no shop open and nothing
			// unlocked.
			game.Run (Parts + "/Next Button.onClick", ColorList + "/Image Button.onClick", Alert + "/Cancel Button.onClick");
			Assert.True (IsOpen (game, Colors));
			Assert.False (IsOpen (game, Alert));
			Assert.False (IsOpen (game, Shop));
			Assert.False (GlobalVariables.unlockAll);
			Assert.True (Shows (game, ColorList + "/DiffuseColor_3/Price"));
			Assert.Equal ("", game.Errors);
		}
	}
}

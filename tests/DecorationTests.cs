/*
 * Tests the decorations menu on a high-heel design: listing and buying decorations, and placing
 * them by pressing on the shoe. They also cover dragging, turning, scaling, copying, cycling and
 * removing placed decorations, and dropping them when the part under them is swapped. Each test
 * shows the menu through NewDesign and drives it with component method commands and mouse presses
 * at screen coordinates. Results are read back from GlobalVariables.currentShoe.accessories
 * through Placed, from the objects under Created, and from UI images and text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorationTests {
	/// <summary>
	/// The trailing dot lets a method name be appended, so Menager + "RefreshScrollHolder ribbons"
	/// becomes Game.Camera + " AccessoriesMenager.RefreshScrollHolder ribbons".
	/// </summary>
	const string Menager = Game.Camera + " AccessoriesMenager.";
	const string Menu = Game.Canvas + "/BuildMode3.5";
	const string List = Menu + "/SCROLLholder/ScrollMesh/Scroll";
	const string Parts = Game.Canvas + "/BuildMode2/SCROLLholder/ScrollMesh/Scroll";
	const string Created = "ShoeStandScene/RotationHolder/Decorations/Created";
	const string Money = Game.Canvas + "/Panel/Panel1/HolderMoneyAndroid/Image/Text";
	const string Popup = Game.Canvas + "/MessagePopup/Text";

	// A new design of that type on high heels, with the decorations menu shown.
	static void NewDesign (Game game, string type) {
		game.NewDesign (type, "HighHeels");
		game.Run (Game.Canvas + " MenuManager.ShowMenu " + Menu);
	}

	// The free round rhinestone picked, placing switched on.
	static void PickStone (Game game) {
		// The third command is what lets a press place a decoration: the heel test taps without it
		// and nothing is placed.
		game.Run (Menager + "RefreshScrollHolder rhinestones",
			List + "/RhineStones_2 ScrollItem.onAccessoriesClick",
			Menager + "DisableAccessoriesSelection false");
	}

	/// <summary>
	/// Press and release at one point with no drag between them. Placing happens on the press, as
	/// the upper test checks before releasing.
	/// </summary>
	static void Tap (Game game, int x, int y) {
		game.Run ("mouse down " + x + " " + y, "mouse up " + x + " " + y);
	}

	/// <summary>
	/// Refreshes the parts list named by list, clicks Button_id, then buys it with mod. For
	/// example, id 9 acts on Parts/Button_9.
	/// </summary>
	static void BuyPart (Game game, string list, int id) {
		game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts " + list,
			Parts + "/Button_" + id + " ScrollItem.onClick",
			Parts + "/Button_" + id + " ScrollItem.onBuyClick mod");
	}

	// The decorations the shoe keeps: name -> the part each sits on.
	static Dictionary<string, string> Placed () {
		// ToDictionary throws if two placed decorations share a name.
		return GlobalVariables.currentShoe.accessories.ToDictionary (a => a.Key.name, a => a.Value);
	}

	/// <summary>
	/// Child names in sibling order, which the list assertions compare exactly.
	/// </summary>
	static string[] Shown (Game game, string path) {
		List<string> names = new List<string> ();
		foreach (Transform t in game.Find (path).transform) names.Add (t.name);
		return names.ToArray ();
	}

	// How far (degrees, seen from above) a decoration is turned away from the camera about the shoe's turning axis.
	static float FromCamera (Game game, Transform decoration) {
		// Both offsets start at the holder's position and are flattened by zeroing y, so height
		// differences don't count. The angle is unsigned, from 0 to 180.
		Vector3 axis = game.Find ("ShoeStandScene/RotationHolder").transform.position;
		Vector3 a = decoration.position - axis, b = game.Find (Game.Camera).transform.position - axis;
		a.y = b.y = 0;
		return Vector3.Angle (a, b);
	}

	// How much nearer the camera the toe is than the counter (the shoe's front turned toward the player when positive).
	static float ToeForward (Game game) {
		// This local Parts hides the class constant of the same name, so these paths start at the
		// shoe group, not at the scroll list.
		const string Parts = "ShoeStandScene/RotationHolder/Shoes/HighHeels/RegularHighHeelsGroup/";
		Vector3 camera = game.Find (Game.Camera).transform.position;
		// Bounds centres are in world space. A counter 2.3 away and a toe 2.1 away give 0.2.
		return Vector3.Distance (camera, game.Get<Renderer> (Parts + "Back/PumpHighHeelsBackCounter").bounds.center)
			- Vector3.Distance (camera, game.Get<Renderer> (Parts + "Front/PumpHighHeelsFrontToe").bounds.center);
	}

	/// <summary>
	/// Reads Image.enabled, the component's own switch. The tests check Selected markers this way,
	/// but Price, Buy and StartImage objects through activeSelf.
	/// </summary>
	static bool On (Game game, string path) {
		return game.Get<Image> (path).enabled;
	}

	[Fact]
	public void PickingADecorationShowsItAndBuysAPricedOne () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			// Each refresh rebuilds the list for one kind: after the leading AccessoriesButton,
			// only that kind's items follow.
			game.Run (Menager + "RefreshScrollHolder ribbons");
			Assert.Equal (new[] { "AccessoriesButton", "Ribbons_0", "Ribbons_1" }, Shown (game, List));
			Assert.False (game.Find (List + "/Ribbons_0/Price").activeSelf);
			Assert.Equal ("20", game.Text (List + "/Ribbons_1/Price/Text"));

			game.Run (Menager + "RefreshScrollHolder rhinestones");
			Assert.Equal (new[] { "AccessoriesButton", "RhineStones_2", "RhineStones_3" }, Shown (game, List));
			Assert.Equal (new Color (200 / 255f, 16 / 255f, 46 / 255f, 1), game.Get<Image> (List + "/RhineStones_3/Access").color);
			Assert.Equal ("25", game.Text (List + "/RhineStones_3/Price/Text"));

			// Picking the free stone selects it and marks the first tab, ModulsButton1, while
			// hiding that tab's start image.
			game.Run (List + "/RhineStones_2 ScrollItem.onAccessoriesClick");
			Assert.True (On (game, List + "/RhineStones_2/Selected"));
			Assert.True (On (game, Menu + "/ModulsButton1/Selected"));
			Assert.False (game.Find (Menu + "/ModulsButton1/StartImage").activeSelf);
			Assert.False (On (game, Menu + "/ModulsButton2/Selected"));

			// Picking a priced decoration shows its Buy button instead of selecting it.
			game.Run (List + "/RhineStones_3 ScrollItem.onAccessoriesClick");
			Assert.True (game.Find (List + "/RhineStones_3/Buy").activeSelf);
			Assert.False (On (game, List + "/RhineStones_3/Selected"));

			// Buying with acc spends 25 coins (1000 to 975), stores 3 under guest_acc, hides the
			// price, and moves the selection from RhineStones_2 to RhineStones_3.
			game.Run (List + "/RhineStones_3 ScrollItem.onBuyClick acc");
			Assert.Equal ("975", game.Text (Money));
			Assert.Equal ("3", PlayerPrefs.GetString ("guest_acc"));
			Assert.False (game.Find (List + "/RhineStones_3/Price").activeSelf);
			Assert.True (On (game, List + "/RhineStones_3/Selected"));
			Assert.False (On (game, List + "/RhineStones_2/Selected"));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void ATapOnTheUpperPlacesItAndADragMovesIt () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			// The tutorial animator is off at first and turns on only in the 120 frames that
			// follow placing.
			Assert.False (game.Get<Animator> ("RhineStoneTutorial").GetBool ("PlayTutorial"));
			PickStone (game);
			// The stone is placed on the front toe on the press itself, before any release.
			game.Run ("mouse down 735 308");
			Assert.Equal (new Dictionary<string, string> { { "StoneRound_0", "PumpHighHeelsFrontToe" } }, Placed ());
			Transform stone = game.Find (Created + "/StoneRound_0").transform;
			Transform holder = game.Find ("ShoeStandScene/RotationHolder").transform;
			Assert.True (stone.GetChild (0).GetComponent<Renderer> ().enabled);
			// A placed stone faces opposite the holder's forward, within 0.01.
			Assert.True (Vector3.Distance (-holder.forward, stone.forward) < 0.01f);
			// Positions are kept in the holder's local space, so a turn of the model during the
			// drag is not taken for movement of the stone.
			Vector3 before = holder.InverseTransformPoint (stone.position);

			// Dragging moves the same stone onto the vamp, by more than 0.05 local units, instead
			// of placing a new one.
			game.Run ("mouse drag 660 370", "mouse up 660 370");
			Assert.Equal (new Dictionary<string, string> { { "StoneRound_0", "PumpHighHeelsFrontVamp" } }, Placed ());
			Assert.True (Vector3.Distance (before, holder.InverseTransformPoint (stone.position)) > 0.05f);

			// Over 120 frames the camera eases toward the decoration target of 7 (still under 8)
			// and aims within 1 degree of the stone. The model also turns so its toe is nearer the
			// camera.
			game.Run ("frames 120");
			Assert.True (game.Get<Animator> ("RhineStoneTutorial").GetBool ("PlayTutorial"));
			Camera camera = game.Get<Camera> (Game.Camera);
			Assert.Equal (7, game.Get<AccessoriesMenager> (Game.Camera).FOV);
			Assert.True (camera.fieldOfView < 8);
			Assert.True (Vector3.Angle (camera.transform.forward, stone.position - camera.transform.position) < 1);
			Assert.True (ToeForward (game) > 0.1f);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void TapsOffTheAllowedSurfacesPlaceNothingAndTheHeelSurfaceTakesOneTurnedToTheCamera () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			game.Run (Menager + "RefreshScrollHolder rhinestones", List + "/RhineStones_2 ScrollItem.onAccessoriesClick");
			// Without DisableAccessoriesSelection false, the tap that places on the upper in the
			// test above places nothing.
			Tap (game, 735, 308);
			Assert.Empty (Placed ());

			game.Run (Menager + "DisableAccessoriesSelection false");
			// None of these three points adds a dictionary entry, a child under Created, or a
			// zoom, so the target stays 28.
			Tap (game, 744, 243);
			Tap (game, 525, 336);
			Tap (game, 300, 500);
			Assert.Empty (Placed ());
			Assert.Equal (0, game.Find (Created).transform.childCount);
			Assert.Equal (28, game.Get<AccessoriesMenager> (Game.Camera).FOV);

			// A tap on the heel counter places a stone there. 120 frames later the stone is within
			// 5 degrees, seen from above, of the direction to the camera.
			Tap (game, 533, 432);
			Assert.Equal (new Dictionary<string, string> { { "StoneRound_0", "PumpHighHeelsBackCounter" } }, Placed ());
			game.Run ("frames 120");
			Assert.True (FromCamera (game, game.Find (Created + "/StoneRound_0").transform) < 5);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void PlacedOnesAreTurnedScaledCopiedCycledAndRemoved () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			PickStone (game);
			Tap (game, 735, 308);
			// Each slider value reaches the stone through the method called after it is set.
			// RotateSlider at 0.75 gives 90 degrees about local z, and ScaleSlider at 1.5 gives a
			// uniform scale of 1.5.
			game.Run (Menu + "/Controls/RotateSlider Slider.set_value 0.75", Menager + "RotateCurrentAccess",
				Menu + "/Controls/ScaleSlider Slider.set_value 1.5", Menager + "ScaleCurrentAccess");
			Transform stone = game.Find (Created + "/StoneRound_0").transform;
			Assert.Equal (90, stone.localEulerAngles.z, 1);
			// Assert.Equal goes through Vector3.Equals, which compares each component exactly
			// rather than using the approximate ==, so the scale must be exactly 1.5.
			Assert.Equal (new Vector3 (1.5f, 1.5f, 1.5f), stone.localScale);

			// Each copy takes the next number in its name and an offset position, keeping the
			// source's scale and z turn. The keys are sorted before comparing.
			game.Run (Menager + "CopyCurrentAccessory", Menager + "CopyCurrentAccessory");
			Dictionary<string, string> placed = Placed ();
			Assert.Equal (new[] { "StoneRound_0", "StoneRound_1", "StoneRound_2" }, placed.Keys.OrderBy (k => k));
			Transform copy = game.Find (Created + "/StoneRound_1").transform;
			Assert.True (Vector3.Distance (stone.position, copy.position) > 0.05f);
			Assert.Equal (stone.localScale, copy.localScale);
			Assert.Equal (90, copy.localEulerAngles.z, 1);

			// The last copy is selected: right wraps to the first, left back to the last and on to the middle one.
			game.Run (Menager + "MoveLeft false", Menager + "MoveLeft true", Menager + "MoveLeft true", Menager + "RemoveLastAccessory");
			// RemoveLastAccessory removes the selected StoneRound_1. Its dictionary entry goes at
			// once, but its object only after a frame.
			Assert.Equal (new[] { "StoneRound_0", "StoneRound_2" }, Placed ().Keys.OrderBy (k => k));
			game.Run ("frames 1");
			Assert.Null (game.Find (Created + "/StoneRound_1"));
			// The second removal takes StoneRound_2, leaving the first.
			game.Run (Menager + "RemoveLastAccessory");
			Assert.Equal (new[] { "StoneRound_0" }, Placed ().Keys);

			// With decorations placed, RemoveAllAccess opens the Alert menu first. OK then empties
			// both the shoe and Created at once, returns to the decorations menu, resets the zoom
			// target to 28 and shows the start image again.
			game.Run (Menager + "RemoveAllAccess");
			Assert.Equal ("Alert", game.Get<MenuManager> (Game.Canvas).CurrentMenu.name);
			Assert.Equal ("REMOVE ALL?", game.Text (Game.Canvas + "/Alert/Message"));
			game.Run (Game.Canvas + "/Alert/OK Button.onClick");
			Assert.Empty (Placed ());
			Assert.Equal (0, game.Find (Created).transform.childCount);
			Assert.Equal ("BuildMode3.5", game.Get<MenuManager> (Game.Canvas).CurrentMenu.name);
			Assert.Equal (28, game.Get<AccessoriesMenager> (Game.Camera).FOV);
			Assert.True (game.Find (Menu + "/ModulsButton1/StartImage").activeSelf);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void RemoveAllAsksOnlyWhenThereAreSomeAndCancelKeepsThem () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			// With nothing placed, the call opens no alert.
			game.Run (Menager + "RemoveAllAccess");
			Assert.Equal ("BuildMode3.5", game.Get<MenuManager> (Game.Canvas).CurrentMenu.name);

			game.Run (Menager + "RefreshScrollHolder ribbons", List + "/Ribbons_0 ScrollItem.onAccessoriesClick", Menager + "DisableAccessoriesSelection false");
			Tap (game, 735, 308);
			// hasAccessoryMat turns true once a ribbon is placed. Cancel leaves it, the ribbon's
			// entry and its object as they were.
			Assert.True (GlobalVariables.currentShoe.hasAccessoryMat);
			game.Run (Menager + "RemoveAllAccess", Game.Canvas + "/Alert/Cancel Button.onClick");
			Assert.Equal ("BuildMode3.5", game.Get<MenuManager> (Game.Canvas).CurrentMenu.name);
			Assert.Equal (new[] { "RibbonBow_0" }, Placed ().Keys);
			Assert.True (game.Find (Created + "/RibbonBow_0").activeSelf);
			Assert.True (GlobalVariables.currentShoe.hasAccessoryMat);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void CopyWithNoRoomAroundSaysSoAndAddsNothing () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			PickStone (game);
			Tap (game, 735, 308);
			game.Run (Menu + "/Controls/ScaleSlider Slider.set_value 2");
			int count = 0;
			// Copies are made until the popup shows the no-space message, at most 20 times. count
			// is read before each copy, so it ends as the number placed before the copy that
			// failed. If the fourth copy fails, count is 4 and the shoe must still hold 4. If no
			// copy fails within 20 tries, the popup assertion fails.
			for (int i = 0; i < 20 && game.Text (Popup) != "NO SPACE AROUND CURRENT ACCESSORY"; i++) {
				count = Placed ().Count;
				game.Run (Menager + "CopyCurrentAccessory");
			}
			Assert.Equal ("NO SPACE AROUND CURRENT ACCESSORY", game.Text (Popup));
			Assert.True (game.Get<Animator> (Game.Canvas + "/MessagePopup").GetBool ("IsOpen"));
			// count above 1 proves that at least one copy succeeded before space ran out.
			Assert.True (count > 1);
			Assert.Equal (count, Placed ().Count);
			Assert.Equal (count, game.Find (Created).transform.childCount);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void SwappingAPartRemovesOnlyTheDecorationsOnThePartsThatWent () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular");
			PickStone (game);
			Tap (game, 533, 432);
			// Front part 9 leaves the stone on the back counter. Back part 11 removes it, from the
			// dictionary at once and from Created after a frame.
			BuyPart (game, "frontShoes", 9);
			Assert.Equal (new Dictionary<string, string> { { "StoneRound_0", "PumpHighHeelsBackCounter" } }, Placed ());

			BuyPart (game, "backShoes", 11);
			Assert.Empty (Placed ());
			game.Run ("frames 1");
			Assert.Equal (0, game.Find (Created).transform.childCount);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void SwappingToABackShoeWithoutSidesRemovesTheDecorationsOnThem () {
		using (Game game = new Game ()) {
			NewDesign (game, "sandals");
			// After back part 15 is bought, a press at (640, 341) lands on its right side strap.
			BuyPart (game, "backShoes", 15);
			PickStone (game);
			Tap (game, 640, 341);
			Assert.Equal (new Dictionary<string, string> { { "StoneRound_0", "StrappyHighHeelsSideRightThin-Out" } }, Placed ());

			// Only onClick is sent here, unlike in BuyPart, and the list still holds back shoes
			// from BuyPart's refresh. That click alone disables the side's renderer and removes
			// the stone at once, with no frame run.
			game.Run (Parts + "/Button_14 ScrollItem.onClick");
			Assert.False (game.Find ("ShoeStandScene/RotationHolder/Shoes/HighHeels/SandalsHighHeelsGroup/Middle/StrappyHighHeelsSideRightThin-Out").GetComponent<Renderer> ().enabled);
			Assert.Empty (Placed ());
			Assert.Equal (0, game.Find (Created).transform.childCount);
			Assert.Equal ("", game.Errors);
		}
	}
}

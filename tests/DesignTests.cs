/*
 * Drives the part menus of the shoe designer through Game and checks which meshes show, where the
 * stand puts the shoe, which shadow texture is drawn, and what the part list offers, prices and
 * selects. Each test starts a design with NewDesign, taps list buttons by part id with Tap, and
 * reads the scene back through the small helpers below. A test ends by requiring Game's captured
 * error output to be empty, so any error the game logs fails it. Tests run one at a time because
 * the game keeps its state in statics and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesignTests {
	const string Shoes = "ShoeStandScene/RotationHolder/Shoes";
	/// <summary>
	/// Part buttons under this path are named Button_ followed by the part id, which can be
	/// negative, as Button_-1 and Button_-3 show.
	/// </summary>
	const string List = Game.Canvas + "/BuildMode2/SCROLLholder/ScrollMesh/Scroll";
	const string Money = Game.Canvas + "/Panel/Panel1/HolderMoneyAndroid/Image/Text";

	/// <summary>
	/// Sends the four lines in order: type, then heel height, then ResetSelection to put on that
	/// type's first parts, then ResetMaterials. No menu is opened, so tests that read the list
	/// refresh it themselves.
	/// </summary>
	static void NewDesign (Game game, string type, string height) {
		game.Run (Game.Camera + " ModelMenager.SetTypeOfShoes " + type, Game.Camera + " ModelMenager.SetHeightOfHeels " + height,
			Game.Camera + " ModelMenager.ResetSelection", Game.Camera + " MaterialMenager.ResetMaterials");
	}

	/// <summary>
	/// The list is refreshed for the group first so that Button_&lt;id&gt; exists for that group
	/// before its click handler is run.
	/// </summary>
	static void Tap (Game game, string list, int id) {
		game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts " + list, List + "/Button_" + id + " ScrollItem.onClick");
	}

	// The parts whose renderers are on, in scene order.
	static string[] Shown (Game game) {
		// Passing true includes inactive objects, so it is the renderer's enabled flag alone that
		// decides. The order follows the hierarchy, which is why the expected arrays below are
		// compared in order.
		return game.Find (Shoes).GetComponentsInChildren<MeshRenderer> (true).Where (r => r.enabled).Select (r => r.name).ToArray ();
	}

	static string Shadow (Game game) {
		Renderer shadow = game.Get<Renderer> ("ShoeStandScene/RotationHolder/Shadow");
		// Asserting here makes a hidden shadow fail the test instead of still returning a texture
		// name.
		Assert.True (shadow.enabled);
		return shadow.material.GetTexture ("_MainTex").name;
	}

	static bool Active (Game game, string path) {
		return game.Find (path).activeSelf;
	}

	static bool Selected (Game game, int id) {
		return game.Get<Image> (List + "/Button_" + id + "/Selected").enabled;
	}

	static string[] Buttons (Game game) {
		// Without includeInactive only active buttons are listed, in hierarchy order.
		return game.Find (List).GetComponentsInChildren<ScrollItem> ().Select (i => i.name).ToArray ();
	}

	[Fact]
	public void NewDesignShowsTheTypesFirstParts () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular", "HighHeels");

			Assert.Equal (new[] { "ShoeBottomPlatformHighHeelsFront01", "ShoeBottomPlatformHighHeelsBack01",
				"PumpHighHeelsFrontToe", "PumpHighHeelsFrontVamp", "PumpHighHeelsBackCounter",
				"PumpHighHeelsSideLeftOpen-Inside", "PumpHighHeelsSideLeftOpen-Out", "PumpHighHeelsSideRightOpen-Inside", "PumpHighHeelsSideRightOpen-Out" }, Shown (game));
			// On high heels the shoes and the decorations share the same height, 0.829; medium
			// heels give 0.651 and kitten heels 0.401 in the tests below.
			Assert.Equal (new Vector3 (0.019f, 0.829f, -0.593f), game.Find (Shoes).transform.localPosition);
			Assert.Equal (new Vector3 (0, 0.829f, 0), game.Find ("ShoeStandScene/RotationHolder/Decorations").transform.localPosition);
			Assert.Equal ("ShadowHighSole", Shadow (game));
			Assert.True (Active (game, Game.Canvas + "/BuildMode2/BackShoe"));

			MaterialMenager materials = game.Get<MaterialMenager> (Game.Camera);
			// Each reset colour is read from the shader slot that part uses: the heel from
			// _Color2, the rest from _Color1, and the outline takes the sole's reset colour.
			Assert.Equal (materials.resetOutsideColor, materials.outsideWinMat.GetColor ("_Color1"));
			Assert.Equal (materials.resetInsideColor, materials.insideWinMat.GetColor ("_Color1"));
			Assert.Equal (materials.resetHeelClor, materials.heelWinMat.GetColor ("_Color2"));
			Assert.Equal (materials.resetInSoleColor, materials.inSoleWinMat.GetColor ("_Color1"));
			Assert.Equal (materials.resetMetalColor, materials.metalWinMat.GetColor ("_Color1"));
			Assert.Equal (materials.resetAccessoryColor, materials.accessoryWinMat.GetColor ("_Color1"));
			Assert.Equal (materials.resetSoleColor, materials.soleWinMat.GetColor ("_Color1"));
			Assert.Equal (materials.resetSoleColor, materials.outlineWinMat.GetColor ("_Color1"));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void BootsHideTheBackShoeAndSandalsShowOnlyTheSidesTheirBackAsksFor () {
		using (Game game = new Game ()) {
			// Unlocking everything lets the taps below put on priced parts without buying them.
			game.Run ("ZenvirixCMS ZenvirixCMS.InAppPurchased unlockAll");
			NewDesign (game, "boots", "MediumHeels");

			// Boots hide the BackShoe button; switching to sandals on the next design brings it
			// back.
			Assert.False (Active (game, Game.Canvas + "/BuildMode2/BackShoe"));
			Assert.Equal (new[] { "ShoeBottomPlatformMediumHeels01", "BootieMediumHeelsShaft", "BootieMediumHeelsToe" }, Shown (game));
			Assert.Equal (new Vector3 (0.019f, 0.651f, -0.593f), game.Find (Shoes).transform.localPosition);
			Assert.Equal ("ShadowKittenSole", Shadow (game));

			// Front part 5 replaces the bootie's two pieces with three knee-boot pieces and
			// switches to the pointy shadow.
			Tap (game, "frontShoes", 5);
			Assert.Equal (new[] { "ShoeBottomPlatformMediumHeels01", "KneeBootMediumHeelsShaft", "KneeBootMediumHeelsToe", "KneeBootMediumHeelsZip" }, Shown (game));
			Assert.Equal ("ShadowKittenSolePointy", Shadow (game));

			NewDesign (game, "sandals", "KittenHeels");
			Assert.True (Active (game, Game.Canvas + "/BuildMode2/BackShoe"));
			Assert.Equal (new[] { "ShoeBottomPlatformKittenHeels01", "StrappyKittenHeelsFrontStrap01", "StrappyKittenHeelsFrontStrap02", "SlingbackKittenHeelsBackStrap" }, Shown (game));
			Assert.Equal (new Vector3 (0.019f, 0.401f, -0.593f), game.Find (Shoes).transform.localPosition);
			Assert.Equal ("ShadowKittenSole", Shadow (game));

			// Back part 15 swaps the slingback strap for an ankle wrap, adds the front buckle and
			// shows the thin side pieces.
			Tap (game, "backShoes", 15);
			Assert.Equal (new[] { "ShoeBottomPlatformKittenHeels01", "StrappyKittenHeelsFrontStrap01", "StrappyKittenHeelsFrontStrap02", "StrappyKittenHeelsFrontBuckle", "AnkleWrapKittenHeelsBackStrap", "AnkleWrapKittenHeelsBackBuckle",
				"StrappyKittenHeelsSideLeftThin-Inside", "StrappyKittenHeelsSideLeftThin-Out", "StrappyKittenHeelsSideRightThin-Inside", "StrappyKittenHeelsSideRightThin-Out" }, Shown (game));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void SwapAPartFromTheList () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular", "HighHeels");
			game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts frontShoes");

			// Regular high heels list fronts 8 and 9; 8, the worn one, has no price shown, while 9
			// costs 40.
			Assert.Equal (new[] { "Button_8", "Button_9" }, Buttons (game));
			Assert.False (Active (game, List + "/Button_8/Price"));
			Assert.True (Active (game, List + "/Button_9/Price"));
			Assert.Equal ("40", game.Text (List + "/Button_9/Price/Text"));
			Assert.True (Selected (game, 8));
			Assert.False (Selected (game, 9));

			// The front's focus point is read before the swap so the test can show it moves when
			// the pointy front goes on.
			Vector3 focus = game.Get<AccessoriesMenager> (Game.Camera).centarOfFrontShoe.transform.position;
			game.Run ("ZenvirixCMS ZenvirixCMS.InAppPurchased unlockAll", Game.Camera + " ModelMenager.SetRefresh true");
			Tap (game, "frontShoes", 9);

			Assert.Equal (new[] { "ShoeBottomPlatformHighHeelsFrontPointy01", "ShoeBottomPlatformHighHeelsBack01",
				"CourtHighHeelsFrontToe", "CourtHighHeelsFrontBow", "CourtHighHeelsFrontVamp", "PumpHighHeelsBackCounter",
				"CourtHighHeelsSideLeftClosed-Inside", "CourtHighHeelsSideLeftClosed-Out", "CourtHighHeelsSideRightClosed-Inside", "CourtHighHeelsSideRightClosed-Out" }, Shown (game));
			Assert.Equal ("ShadowHighSolePointy", Shadow (game));
			Assert.NotEqual (focus, game.Get<AccessoriesMenager> (Game.Camera).centarOfFrontShoe.transform.position);
			Assert.True (Selected (game, 9));
			Assert.False (Selected (game, 8));

			game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts backShoes");
			Assert.Equal (new[] { "Button_10", "Button_11" }, Buttons (game));
			Assert.True (Selected (game, 10));
			game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts frontSoles");
			// High-heel front soles list 0 and 1 plus the negative id -1.
			Assert.Equal (new[] { "Button_0", "Button_1", "Button_-1" }, Buttons (game));
			Assert.True (Selected (game, 0));
			// Tapping a back sole both opens that group's list and puts the sole on, replacing
			// Back01 with Back02.
			Tap (game, "backSoles", 3);
			Assert.Equal (new[] { "Button_2", "Button_3" }, Buttons (game));
			Assert.True (Selected (game, 3));
			Assert.Contains ("ShoeBottomPlatformHighHeelsBack02", Shown (game));
			Assert.DoesNotContain ("ShoeBottomPlatformHighHeelsBack01", Shown (game));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void LowHeelsChooseBetweenThePlatformAndTheBuiltInSole () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular", "MediumHeels");
			game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts frontSoles");

			// Medium heels offer the platform as -2 and the built-in sole as -3; -2 is worn after
			// a new design.
			Assert.Equal (new[] { "Button_-2", "Button_-3" }, Buttons (game));
			Assert.True (Selected (game, -2));
			Assert.Contains ("ShoeBottomPlatformMediumHeels01", Shown (game));
			Assert.Equal (0.651f, game.Find (Shoes).transform.localPosition.y);

			Tap (game, "frontSoles", -3);
			Assert.Contains ("ShoeBottomMediumHeelsFront01", Shown (game));
			Assert.DoesNotContain ("ShoeBottomPlatformMediumHeels01", Shown (game));
			// The built-in sole lowers the shoes from 0.651 to 0.540, and choosing -2 again
			// restores 0.651.
			Assert.Equal (0.540f, game.Find (Shoes).transform.localPosition.y);
			Assert.True (Selected (game, -3));

			Tap (game, "frontSoles", -2);
			Assert.Contains ("ShoeBottomPlatformMediumHeels01", Shown (game));
			Assert.DoesNotContain ("ShoeBottomMediumHeelsFront01", Shown (game));
			Assert.Equal (0.651f, game.Find (Shoes).transform.localPosition.y);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void PointyFrontsTurnTheLowHeelsSoleAndShadow () {
		using (Game game = new Game ()) {
			game.Run ("ZenvirixCMS ZenvirixCMS.InAppPurchased unlockAll");
			NewDesign (game, "regular", "KittenHeels");

			// On kitten heels a pointy front also swaps the platform and shadow to their pointy
			// versions, and front 8 swaps both back.
			Tap (game, "frontShoes", 9);
			Assert.Contains ("ShoeBottomPlatformKittenHeelsPointy01", Shown (game));
			Assert.DoesNotContain ("ShoeBottomPlatformKittenHeels01", Shown (game));
			Assert.Equal ("ShadowKittenSolePointy", Shadow (game));

			Tap (game, "frontShoes", 8);
			Assert.Contains ("ShoeBottomPlatformKittenHeels01", Shown (game));
			Assert.DoesNotContain ("ShoeBottomPlatformKittenHeelsPointy01", Shown (game));
			Assert.Equal ("ShadowKittenSole", Shadow (game));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void BuyAPricedPartAndKeepItAfterARestart () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular", "HighHeels");
			// Not unlocked, tapping priced part 9 only shows its Buy button and leaves the part
			// off.
			Tap (game, "frontShoes", 9);
			Assert.True (Active (game, List + "/Button_9/Buy"));
			Assert.DoesNotContain ("CourtHighHeelsFrontToe", Shown (game));

			game.Run (List + "/Button_9 ScrollItem.onBuyClick mod");
			// The 40 that Button_9 asks for is taken from the balance, so 960 means 1000 coins
			// before the purchase.
			Assert.Equal ("960", game.Text (Money));
			Assert.Equal (960, PlayerPrefs.GetInt ("myMoney"));
			// The bought part's id is kept in PlayerPrefs, so it stays bought after a restart.
			Assert.Equal ("9", PlayerPrefs.GetString ("guest_mod"));
			Assert.Contains ("CourtHighHeelsFrontToe", Shown (game));
			Assert.False (Active (game, List + "/Button_9/Price"));
			Assert.False (Active (game, List + "/Button_9/Buy"));
			Assert.True (Selected (game, 9));

			game.Restart ();
			NewDesign (game, "regular", "HighHeels");
			Tap (game, "frontShoes", 9);
			Assert.False (Active (game, List + "/Button_9/Price"));
			// Index 1 of the regular fronts is the list's second button, part 9, whose price is
			// now 0.
			Assert.Equal (0, GlobalVariables.dicFrontShoes["regular"][1].price);
			Assert.Contains ("CourtHighHeelsFrontToe", Shown (game));
			Assert.Equal ("960", game.Text (Money));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void WithTooFewCoinsTheShopOpensAndThePartStaysUnbought () {
		using (Game game = new Game ()) {
			NewDesign (game, "regular", "HighHeels");
			// 1000 − 950 leaves 50 coins; buying part 9 for 40 leaves 10.
			game.Run (Game.Camera + " ModelMenager.AddMoney -950");
			Tap (game, "frontShoes", 9);
			game.Run (List + "/Button_9 ScrollItem.onBuyClick mod");
			Assert.Equal ("10", game.Text (Money));

			Tap (game, "backShoes", 11);
			// Back part 11 costs 30, more than the 10 coins left, so the shop menu opens and
			// nothing changes.
			game.Run (List + "/Button_11 ScrollItem.onBuyClick mod");

			Assert.Equal ("InAppAndroid", game.Get<MenuManager> (Game.Canvas).CurrentMenu.name);
			Assert.Equal ("10", game.Text (Money));
			Assert.Equal (10, PlayerPrefs.GetInt ("myMoney"));
			// Only the earlier purchase, 9, is recorded.
			Assert.Equal ("9", PlayerPrefs.GetString ("guest_mod"));
			Assert.DoesNotContain (11, SaveMenager.purchasedModels);
			Assert.DoesNotContain ("AnkleStrapHighHeelsBackCounter", Shown (game));

			game.Run (Game.Camera + " ModelMenager.SetRefresh true", Game.Camera + " ModelMenager.RefreshScrollHolderForParts backShoes");
			Assert.Equal ("30", game.Text (List + "/Button_11/Price/Text"));
			Assert.True (Active (game, List + "/Button_11/Price"));
			// A plain tap on the unbought part still does not put it on.
			game.Run (List + "/Button_11 ScrollItem.onClick");
			Assert.DoesNotContain ("AnkleStrapHighHeelsBackCounter", Shown (game));

			game.Restart ();
			NewDesign (game, "regular", "HighHeels");
			game.Run (Game.Camera + " ModelMenager.RefreshScrollHolderForParts backShoes");
			// After a restart part 11 is still priced, so the failed purchase was not saved.
			Assert.True (Active (game, List + "/Button_11/Price"));
			Assert.Equal ("", game.Errors);
		}
	}
}

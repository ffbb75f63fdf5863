/*
 * Checks the material stage: opening a part's materials turns the stand and fills a card carousel
 * from the catalogue, tapping a card sets that material on the shoe's shared materials,
 * colour-pair buttons apply and swap two colours, and priced cards or pairs are paid for with
 * coins or open the shop. Tests start through NewShoe, then call ScrollItem handlers by path or
 * tap the card row at y 86 with mouse lines, and read results from GlobalVariables.currentShoe,
 * MaterialMenager's materials and UI images. The last tests press the designer's save buttons and
 * read the written XML back through the Parser. The two tests that write SavedColors restore its
 * shipped text in finally blocks.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MaterialTests {
	const string Cam = Game.Camera;
	/// <summary>
	/// Colour-pair buttons are named DiffuseColor_ followed by the pair id.
	/// </summary>
	const string Colors = Game.Canvas + "/BuildMode3/SCROLLholder/ScrollMesh2/Scroll/";
	/// <summary>
	/// Card_&lt;n&gt; is a slot in the carousel, not a material id: after scrolling, slot 0 shows
	/// material 6.
	/// </summary>
	const string Cards = "SCROLLSUBSTANCE/ScrollHolder/Card_";
	const string Money = Game.Canvas + "/Panel/Panel1/HolderMoneyAndroid/Image/Text";

	// A new regular shoe on high heels, with the part's materials open (and the frames its turn takes).
	static void NewShoe (Game game, string part) {
		game.NewDesign ("regular", "HighHeels");
		game.Run (Cam + " ModelMenager.SetRefresh true");
		Open (game, part);
	}

	static void Open (Game game, string part) {
		// A second Open in the same test, as Sole after Metal, runs the same 60 frames, so Yaw
		// reads the finished turn.
		game.Run (Cam + " MaterialMenager.SetProcedularMaterial " + part, "frames 60");
	}

	static int CardMaterial (Game game, int card) {
		// Returns the id of the material the slot currently shows.
		return game.Get<ScrollItem> (Cards + card + "/ThumbTexture").currentMaterial.id;
	}

	static bool CardShown (Game game, int card) {
		return game.Get<Renderer> (Cards + card + "/ThumbTexture").enabled;
	}

	static bool CardSelected (Game game, int card) {
		return game.Get<Renderer> (Cards + card + "/ThumbTexture/Selected0").enabled;
	}

	static float Yaw (Game game) {
		// Unity gives euler angles in 0 to 360, which is why the tests check ranges such as 225 to
		// 235 rather than negative angles.
		return game.Find ("ShoeStandScene/RotationHolder").transform.eulerAngles.y;
	}

	// How much nearer the camera the toe is than the counter (the shoe's front turned toward the player when positive).
	static float ToeForward (Game game) {
		const string Parts = "ShoeStandScene/RotationHolder/Shoes/HighHeels/RegularHighHeelsGroup/";
		Vector3 camera = game.Find (Cam).transform.position;
		// Both bounds centres are in world space, as is the camera position, so the difference is
		// in world units.
		return Vector3.Distance (camera, game.Get<Renderer> (Parts + "Back/PumpHighHeelsBackCounter").bounds.center)
			- Vector3.Distance (camera, game.Get<Renderer> (Parts + "Front/PumpHighHeelsFrontToe").bounds.center);
	}

	static Color Colour (int id) {
		// Looks up a colour by its catalogue id, the ids that pairs refer to.
		return GlobalVariables.dicOfColors[id].color;
	}

	static Color ButtonColour (Game game, string button, int i) {
		// Reads the image Color_<i> under a button, the swatch that follows the applied colours.
		return game.Get<Image> (button + "/Color_" + i).color;
	}

	/// <summary>
	/// Sends a press, one drag per step and a release on row 86; from 1072 to 72 with step −100
	/// gives ten drags at 972, 872 and so on down to 72.
	/// </summary>
	static void Drag (Game game, int from, int to, int step) {
		game.Run ("mouse down " + from + " 86");
		// to − from must be a whole multiple of step, otherwise x never equals to and the loop
		// does not end.
		for (int x = from; x != to; x += step) game.Run ("mouse drag " + (x + step) + " 86");
		game.Run ("mouse up " + to + " 86");
	}

	// The designer's tools write SavedColors into the build's Resources: the shipped file is put back after the test.
	static string ColorsFile {
		get { return Path.Combine (Application.dataPath, "Resources/XML/SavedColors.xml"); }
	}

	[Fact]
	public void ChoosingAMaterialShowsTheGroupsCardsAndAppliesTheTappedOne () {
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			MaterialMenager mm = game.Get<MaterialMenager> (Cam);
			// The first six slots hold the first six materials of the other-parts group, in list
			// order.
			for (int i = 0; i < 6; i++) Assert.Equal (GlobalVariables.listOfMaterialsForOtherParts[i].id, CardMaterial (game, i));
			Assert.True (CardSelected (game, 0));
			// Before a material is chosen the single-colour pairs are listed, starting at 0, and
			// pair 6 is absent.
			Assert.NotNull (game.Find (Colors + "DiffuseColor_0"));
			Assert.Null (game.Find (Colors + "DiffuseColor_6"));

			// Material 3 is set by calling the card's handler directly, without a mouse tap.
			game.Run (Cards + "3/ThumbTexture ScrollItem.SetMaterial");

			Assert.Equal (3, GlobalVariables.currentShoe.outsideValues.id);
			// The game prints the chosen texture id, and the test finds that line in the captured
			// output.
			Assert.Contains ("idOfDiffuseTexture   3", game.Output);
			// Material 3 tiles its diffuse and normal textures three times each way with shininess
			// 0.5, checked to three decimals.
			Assert.Equal (new Vector2 (3, 3), mm.outsideWinMat.GetTextureScale ("_Diffuse"));
			Assert.Equal (new Vector2 (3, 3), mm.outsideWinMat.GetTextureScale ("_Normal"));
			Assert.Equal (0.5f, mm.outsideWinMat.GetFloat ("_Shininess"), 3);
			// The Outside button's first swatch shows the material's _Color1.
			Assert.Equal (mm.outsideWinMat.GetColor ("_Color1"), ButtonColour (game, Game.Canvas + "/BuildMode3/OutsideButton", 1));
			Assert.False (CardSelected (game, 0));
			Assert.True (CardSelected (game, 3));
			// a two-colour material lists the two-colour pairs
			Assert.Null (game.Find (Colors + "DiffuseColor_0"));
			Assert.NotNull (game.Find (Colors + "DiffuseColor_6"));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void MetalAndSoleOpenTheirOwnGroupsAndTheSoleDressesTheOutline () {
		using (Game game = new Game ()) {
			NewShoe (game, "Metal");
			// Metal offers only materials 8 and 9, so slot 2 stays hidden.
			Assert.Equal (new[] { 8, 9 }, new[] { CardMaterial (game, 0), CardMaterial (game, 1) });
			Assert.False (CardShown (game, 2));
			// For Metal the stand turns to about 230 degrees with the toe toward the camera; for
			// Sole it turns to about 50 degrees with the toe away.
			Assert.InRange (Yaw (game), 225f, 235f);
			Assert.True (ToeForward (game) > 0.1f);

			Open (game, "Sole");
			Assert.InRange (Yaw (game), 45f, 55f);
			Assert.True (ToeForward (game) < -0.1f);
			Assert.Equal (new[] { 10, 11 }, new[] { CardMaterial (game, 0), CardMaterial (game, 1) });
			// Sole material 11 is chosen and then pair 7.
			game.Run (Cards + "1/ThumbTexture ScrollItem.SetMaterial", Colors + "DiffuseColor_7 ScrollItem.onColorClick");

			MaterialMenager mm = game.Get<MaterialMenager> (Cam);
			// The sole choice dresses both the sole and the outline, so both get the 2 × 1 tiling,
			// shininess 0.3 and pair 7's colours.
			foreach (Material m in new[] { mm.soleWinMat, mm.outlineWinMat }) {
				Assert.Equal (new Vector2 (2, 1), m.GetTextureScale ("_Diffuse"));
				Assert.Equal (0.3f, m.GetFloat ("_Shininess"), 3);
				Assert.Equal (Colour (2), m.GetColor ("_Color1"));
				Assert.Equal (Colour (1), m.GetColor ("_Color2"));
			}
			// The outline records the same material id, 11.
			Assert.Equal (11, GlobalVariables.currentShoe.outlineValues.id);
			Assert.Equal (Colour (2), ButtonColour (game, Game.Canvas + "/BuildMode3/SoleButton", 1));
			Assert.True (CardSelected (game, 1));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void DraggingTheCardsScrollsToTheLastMaterialsAndStopsAtBothEnds () {
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			// A 1000-pixel drag to the left scrolls to the end of the list.
			Drag (game, 1072, 72, -100);
			// the carousel shows 3..7 and an empty card after the last
			Assert.Equal (new[] { 6, 7 }, new[] { CardMaterial (game, 0), CardMaterial (game, 1) });
			Assert.False (CardShown (game, 2));
			Assert.True (CardShown (game, 3) && CardShown (game, 0) && CardShown (game, 1));
			// Dragging a further 500 pixels changes nothing: the carousel stops at its last
			// material.
			Drag (game, 1072, 572, -100);
			Assert.Equal (6, CardMaterial (game, 0));
			Assert.Equal (3, CardMaterial (game, 3));

			// A tap at x 380 lands on slot 1, which now shows material 7.
			game.Run ("mouse down 380 86", "mouse up 380 86");
			Assert.Equal (7, GlobalVariables.currentShoe.outsideValues.id);
			Assert.True (CardSelected (game, 1));

			// Dragging right twice brings the carousel back to the start and it stops there too.
			Drag (game, 72, 1072, 100);
			Drag (game, 72, 572, 100);
			// Slots 0 to 4 show materials 0 to 4 and slot 5 is hidden.
			for (int i = 0; i < 5; i++) Assert.Equal (i, CardMaterial (game, i));
			Assert.False (CardShown (game, 5));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void TappingAPricedCardBuysItsMaterialOrSendsToTheShop () {
		// Slot 4 carries material 4, which costs 30.
		const string Price = Cards + "4/ThumbTexture/Price";
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			Assert.Equal ("30", game.Get<TextMesh> (Price + "/Text").text);
			// Taking 980 leaves 20 coins, fewer than the 30 asked, so the tap at x 930 on slot 4
			// opens the shop.
			game.Run (Cam + " ModelMenager.AddMoney -980", "mouse down 930 86", "mouse up 930 86");

			Assert.True (game.Get<Menu> (Game.Canvas + "/InAppAndroid").IsOpen);
			Assert.Equal ("20", game.Text (Money));
			Assert.Equal (0, GlobalVariables.currentShoe.outsideValues.id);
			Assert.True (game.Find (Price).activeSelf);

			// Adding 980 back gives 1000; the purchase takes 30, leaving 970, and applies material
			// 4.
			game.Run (Cam + " ModelMenager.AddMoney 980", "mouse down 930 86", "mouse up 930 86");

			Assert.Equal ("970", game.Text (Money));
			Assert.Equal (4, GlobalVariables.currentShoe.outsideValues.id);
			Assert.False (game.Find (Price).activeSelf);

			game.Restart ();
			NewShoe (game, "Outside");
			Assert.False (game.Find (Price).activeSelf);
			// After a restart the material is owned, so tapping it again costs nothing.
			game.Run ("mouse down 930 86", "mouse up 930 86");
			Assert.Equal ("970", game.Text (Money));
			Assert.Equal (4, GlobalVariables.currentShoe.outsideValues.id);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void AColourPairIsAppliedSelectedAndSwapped () {
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			game.Run (Cards + "3/ThumbTexture ScrollItem.SetMaterial", Colors + "DiffuseColor_7 ScrollItem.onColorClick");
			MaterialMenager mm = game.Get<MaterialMenager> (Cam);
			// Pair 7 puts colour 2 into _Color1 and colour 1 into _Color2.
			Assert.Equal (7, GlobalVariables.currentShoe.outsideValues.idOfCombination);
			Assert.Equal (Colour (2), mm.outsideWinMat.GetColor ("_Color1"));
			Assert.Equal (Colour (1), mm.outsideWinMat.GetColor ("_Color2"));
			Assert.True (game.Get<Image> (Colors + "DiffuseColor_7/Selected").enabled);
			Assert.False (game.Get<Image> (Colors + "DiffuseColor_6/Selected").enabled);

			// Swapping reverses the pair on the material and marks the button as rotated; the
			// Outside swatch follows the new _Color1.
			game.Run (Colors + "DiffuseColor_7 ScrollItem.onSwitchColorClick");

			Assert.True (GlobalVariables.currentShoe.outsideValues.reverseColorsComb);
			Assert.True (game.Get<ScrollItem> (Colors + "DiffuseColor_7").isRotatedColors);
			Assert.Equal (Colour (1), mm.outsideWinMat.GetColor ("_Color1"));
			Assert.Equal (Colour (2), mm.outsideWinMat.GetColor ("_Color2"));
			Assert.Equal (Colour (1), ButtonColour (game, Game.Canvas + "/BuildMode3/OutsideButton", 1));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void APricedPairIsBoughtWithCoinsOrSendsToTheShop () {
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			// Tapping priced pair 8 without buying only shows its price, 20, and Buy button, and
			// does not apply it.
			game.Run (Cards + "3/ThumbTexture ScrollItem.SetMaterial", Colors + "DiffuseColor_8 ScrollItem.onColorClick");
			Assert.Equal ("20", game.Text (Colors + "DiffuseColor_8/Price/Text"));
			Assert.True (game.Find (Colors + "DiffuseColor_8/Buy").activeSelf);
			Assert.NotEqual (8, GlobalVariables.currentShoe.outsideValues.idOfCombination);

			game.Run (Colors + "DiffuseColor_8 ScrollItem.onBuyClick col");

			// 1000 − 20 leaves 980, and the bought pair id is kept in PlayerPrefs.
			Assert.Equal ("980", game.Text (Money));
			Assert.Equal ("8", PlayerPrefs.GetString ("guest_col"));
			Assert.Equal (8, GlobalVariables.currentShoe.outsideValues.idOfCombination);
			Assert.False (game.Find (Colors + "DiffuseColor_8/Buy").activeSelf);
			Assert.True (game.Get<Image> (Colors + "DiffuseColor_8/Selected").enabled);
			Assert.Equal ("", game.Errors);
		}
		// A fresh Game with its own data folder, so the first block's purchase is not carried
		// over.
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			// Taking 990 leaves 10 coins, fewer than the 20 asked, so buying opens the shop and
			// stores nothing.
			game.Run (Cam + " ModelMenager.AddMoney -990", Cards + "3/ThumbTexture ScrollItem.SetMaterial",
				Colors + "DiffuseColor_8 ScrollItem.onColorClick", Colors + "DiffuseColor_8 ScrollItem.onBuyClick col");

			Assert.True (game.Get<Menu> (Game.Canvas + "/InAppAndroid").IsOpen);
			Assert.Equal ("10", game.Text (Money));
			Assert.False (PlayerPrefs.HasKey ("guest_col"));
			Assert.NotEqual (8, GlobalVariables.currentShoe.outsideValues.idOfCombination);
		}
	}

	[Fact]
	public void ASavedMaterialIsWrittenAsTheCatalogueReadsIt () {
		using (Game game = new Game ()) {
			NewShoe (game, "Outside");
			// The designer fields give the saved material a price of 40, the Outside shoe type and
			// the OtherParts group before Save is pressed.
			game.Run (Cards + "3/ThumbTexture ScrollItem.SetMaterial", "MatPrice/Text Text.set_text 40",
				"TypeOfShoe Text.set_text Outside", "GroupName Text.set_text OtherParts", "MatPrice/Save Button.onClick");
			Assert.Contains ("SAVED MATERIAL AND COLOR ID = 12", game.Output);
			// The saved material goes to savedXML under the data folder, not into the build's
			// Resources.
			Assert.True (File.Exists (Path.Combine (game.data, "savedXML/SavedMaterials.xml")));

			// With this flag off the Parser reads the saved files in the data folder.
			game.Get<MenuManager> (Game.Canvas).READ_FROM_PROJECT_XML = false;
			Parser.ParseMaterialXML ("SavedMaterials");

			// The saved copy of material 3 gets id 12, joins the other-parts group, and keeps
			// material 3's shininess of 0.5.
			SubstanceMaterial saved = GlobalVariables.dicOfAllMaterials[12];
			Assert.Contains (saved, GlobalVariables.listOfMaterialsForOtherParts);
			Assert.Equal (40, saved.price);
			Assert.Equal (0.5f, saved.shininess, 3);
			// Material 11 is checked to show that catalogue entries come back from the saved file
			// with all their fields.
			SubstanceMaterial wood = GlobalVariables.dicOfAllMaterials[11];
			Assert.Contains (wood, GlobalVariables.listOfMaterialsForSole);
			Assert.Equal (new object[] { 20, 11, 11, false, 2f, 1f }, new object[] { wood.price, wood.idOfDiffuseTexture, wood.idOfNormalTexture, wood.oneColor, wood.diffuseTextureTileX, wood.diffuseTextureTileY });
			Assert.Equal (0.3f, wood.shininess, 3);
			Assert.Equal (13, GlobalVariables.listOfAllMaterials.Count);

			// Saved while reading the saved files, it is read back from them.
			game.Run ("MatPrice/Save Button.onClick");
			Parser.ParseMaterialXML ("SavedMaterials");
			// The second save adds one more material, taking the count from 13 to 14.
			Assert.Equal (14, GlobalVariables.listOfAllMaterials.Count);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void ASavedPairAndAReplacedColourAreListedAndKept () {
		// The file's text is read before the test so the finally block can write it back even if
		// an assertion fails.
		string shipped = File.ReadAllText (ColorsFile);
		try {
			using (Game game = new Game ()) {
				NewShoe (game, "Outside");
				// Material 3, pair 7 swapped, then the designer's Save with price 12 stores the
				// pair as id 10.
				game.Run (Cards + "3/ThumbTexture ScrollItem.SetMaterial", Colors + "DiffuseColor_7 ScrollItem.onColorClick",
					Colors + "DiffuseColor_7 ScrollItem.onSwitchColorClick", "ColPrice/Text Text.set_text 12", "ColPrice/Save Button.onClick");
				Assert.Contains ("SAVED COLOR : ID = 10", game.Output);
				// the reversed pair 7 (red, black) written back over its colours
				game.Run ("ColPrice/Replace Button.onClick");

				// After Replace, colour 2 holds the value 20, 20, 20, and pair 7's swatch shows
				// it.
				Assert.Equal (new Color (20 / 255f, 20 / 255f, 20 / 255f, 1), Colour (2));
				Assert.Equal (Colour (2), ButtonColour (game, Colors + "DiffuseColor_7/colors/Group/Rotation", 1));
				Assert.Equal ("12", game.Text (Colors + "DiffuseColor_10/Price/Text"));
				// Buying pair 10 for its 12 coins applies it.
				game.Run (Colors + "DiffuseColor_10 ScrollItem.onBuyClick col");
				Assert.Equal (10, GlobalVariables.currentShoe.outsideValues.idOfCombination);
				Assert.Equal ("", game.Errors);

				// The restart rereads the catalogue, so the checks that follow show the pair and
				// colours were written to disk.
				game.Restart ();

				MaterialColorCombination pair = GlobalVariables.dicOfColorCombinations[10];
				// Pair 7 lists colours 2 then 1; the swapped pair saved as 10 stores them as 1, 2.
				Assert.Equal (new[] { 1, 2 }, pair.colorCobinationIds);
				Assert.Equal (12, pair.price);
				Assert.Equal (20 / 255f, Colour (2).r, 3);
				Assert.Equal (200 / 255f, Colour (1).r, 3);
				Assert.Equal ("", game.Errors);
			}
		} finally {
			File.WriteAllText (ColorsFile, shipped);
		}
	}

	[Fact]
	public void AnEmptyOrWrongPriceSavesNothing () {
		string shipped = File.ReadAllText (ColorsFile);
		try {
			using (Game game = new Game ()) {
				NewShoe (game, "Outside");
				// The pair count is read first so the test can show that the failed save adds
				// none.
				int pairs = GlobalVariables.listOfColorCombinations.Count;
				// The material price is never filled in and the colour price is "ten", so both
				// saves are refused.
				game.Run ("TypeOfShoe Text.set_text Outside", "GroupName Text.set_text OtherParts", "MatPrice/Save Button.onClick",
					"ColPrice/Text Text.set_text ten", "ColPrice/Save Button.onClick");

				// Splitting on the message gives one more piece than it has matches, so 3 pieces
				// means two errors.
				Assert.Equal (2, game.Output.Split ("SAVEING ERROR").Length - 1);
				Assert.False (Directory.Exists (Path.Combine (game.data, "savedXML")));
				Assert.Equal (pairs, GlobalVariables.listOfColorCombinations.Count);
				Assert.Equal (shipped, File.ReadAllText (ColorsFile));
				Assert.Equal ("", game.Errors);
			}
		} finally {
			File.WriteAllText (ColorsFile, shipped);
		}
	}
}

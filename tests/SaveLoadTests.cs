/*
 * Covers saving, listing, loading and deleting designs, the showcase stage and the photo share.
 * Design builds a known shoe through menu, accessory, mouse and material lines, and Save calls
 * SaveCurrentDesign; the tests then read the XML and PNG files written under SAVED_DESIGNS in
 * Game's data folder, or restart and rebuild a design from the Load grid. A shipped design with id
 * −1 is listed next to the saved ones until it is deleted.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests {
	const string Cam = Game.Camera;
	/// <summary>
	/// Append a menu's name to get the line that shows it.
	/// </summary>
	const string Menu = Game.Canvas + " MenuManager.ShowMenu " + Game.Canvas + "/";
	/// <summary>
	/// The grid's buttons are named Button_ followed by the design id, −1 for the shipped one.
	/// </summary>
	const string Grid = Game.Canvas + "/Load/GRID/VerticalGrid/LoadHolder/Image/Panel";
	const string Stand = "ShoeStandScene/RotationHolder/";
	const string Toe = Stand + "Shoes/HighHeels/RegularHighHeelsGroup/Front/PumpHighHeelsFrontToe";
	const string Ribbon = Stand + "Decorations/Created/RibbonBow_0";

	// A regular pair on high heels, a ribbon on the toe, the upper in material 1 with colour pair 2.
	static void Design (Game game) {
		game.NewDesign ("regular", "HighHeels");
		// Accessory selection is enabled only around the click at 735, 308, which places the
		// ribbon on the toe; frames let the stand turn and the material apply before the next
		// step.
		game.Run (Menu + "BuildMode3.5", Cam + " AccessoriesMenager.RefreshScrollHolder ribbons",
			Game.Canvas + "/BuildMode3.5/SCROLLholder/ScrollMesh/Scroll/Ribbons_0 ScrollItem.onAccessoriesClick",
			Cam + " AccessoriesMenager.DisableAccessoriesSelection false", "mouse down 735 308", "mouse up 735 308",
			Cam + " AccessoriesMenager.DisableAccessoriesSelection true",
			Menu + "BuildMode3", Cam + " MaterialMenager.SetProcedularMaterial Outside", "frames 60",
			Cam + "/SCROLLSUBSTANCE/ScrollHolder/Card_1/ThumbTexture ScrollItem.SetMaterial", "frames 60",
			Game.Canvas + "/BuildMode3/SCROLLholder/ScrollMesh2/Scroll/DiffuseColor_2 ScrollItem.onColorClick", "frames 30");
	}

	static void Save (Game game, int times = 1) {
		// Each call saves the current design once more under the next id.
		for (int i = 0; i < times; i++) game.Run (Cam + " ModelMenager.SaveCurrentDesign");
	}

	static void OpenLoad (Game game) {
		// The five frames let the grid fill before it is read.
		game.Run (Menu + "MainMenu", Game.Canvas + "/MainMenu/Load Button.onClick", "frames 5");
	}

	static string[] Buttons (Game game) {
		// Only active buttons are listed, in grid order.
		return Host.Find (Grid + "/Panel").GetComponentsInChildren<ScrollItem> ().Select (s => s.name).ToArray ();
	}

	static bool Thumbnail (Game game, string button) {
		return game.Get<Image> (Grid + "/Panel/" + button + "/Panel/Panel1/ScreenShot/Image").enabled;
	}

	static bool On (Game game, string path) {
		return game.Get<Renderer> (path).enabled;
	}

	static bool Near (Color a, Color b) {
		// Sums the absolute red, green and blue differences and ignores alpha.
		return Mathf.Abs (a.r - b.r) + Mathf.Abs (a.g - b.g) + Mathf.Abs (a.b - b.b) < 0.001f;
	}

	static XElement Xml (Game game, string file) {
		return XElement.Load (Path.Combine (game.data, "SAVED_DESIGNS", file));
	}

	static int[] Saved (Game game) {
		// Returns the saved ids in the order the index file lists them.
		return Xml (game, "StartSave.xml").Elements ("saveItem").Select (e => (int)e.Attribute ("indexName")).ToArray ();
	}

	static int[] PngSize (string file) {
		byte[] b = File.ReadAllBytes (file);
		// A PNG starts with an 8-byte signature and then the IHDR chunk's 4-byte length and 4-byte
		// type, so width is bytes 16–19 and height 20–23, big-endian.
		return new[] { (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] };
	}

	[Fact]
	public void SaveWritesTheDesignItsEntryAndThumbnailAndBringsTheUiBack () {
		using (Game game = new Game ()) {
			Design (game);
			Vector3 place = game.Find (Ribbon).transform.localPosition;
			Save (game);

			XElement shoe = Xml (game, "guest_1.xml");
			Assert.Equal (new[] { "regular", "HighHeels", "True" }, new[] { "typeOfShoes", "heightOfShoes", "isPlatform" }.Select (a => (string)shoe.Attribute (a)));
			// These are the first parts of regular high heels: front 8, back 10, front sole 0,
			// back sole 2.
			Assert.Equal (new[] { 8, 10, 0, 2 }, new[] { "frontShoe", "backShoe", "frontSole", "backSole" }.Select (p => (int)shoe.Element (p).Attribute ("id")));
			XElement upper = shoe.Element ("materials").Elements ().Single (m => (string)m.Attribute ("materialName") == "Outside");
			Assert.Equal (new[] { 1, 2 }, new[] { (int)upper.Attribute ("id"), (int)upper.Element ("ColorCombinationId") });
			XElement ribbon = shoe.Element ("decorations").Elements ().Single ();
			Assert.Equal ("RibbonBow", (string)ribbon.Attribute ("name"));
			Assert.Equal ("PumpHighHeelsFrontToe", (string)ribbon.Attribute ("meshName"));
			// Only x and z of the ribbon's place are compared, to four decimals.
			Assert.Equal (place.x, (float)ribbon.Element ("position").Attribute ("x"), 4);
			Assert.Equal (place.z, (float)ribbon.Element ("position").Attribute ("z"), 4);

			Assert.Equal (new[] { 1 }, Saved (game));
			Assert.Equal (new[] { 256, 256 }, PngSize (Path.Combine (game.data, "SAVED_DESIGNS/thumbnails/guest_1.png")));
			// The canvas is back on after the save.
			Assert.True (game.Get<Canvas> (Game.Canvas).enabled);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void LoadListsTheDesignsAndRebuildsASavedOneAfterARestart () {
		using (Game game = new Game ()) {
			Design (game);
			Vector3 place = game.Find (Ribbon).transform.localPosition;
			// The swatch colour is read before saving so the loaded design can be compared with
			// it.
			Color upper = game.Get<Image> (Game.Canvas + "/BuildMode3/OutsideButton/Color_1").color;
			Save (game);
			game.Restart ();
			Assert.Null (game.Find (Ribbon));

			OpenLoad (game);
			// The saved design comes first, then the shipped one.
			Assert.Equal (new[] { "Button_1", "Button_-1" }, Buttons (game));
			string date = (string)Xml (game, "StartSave.xml").Element ("saveItem").Attribute ("date");
			Assert.Equal (date, game.Text (Grid + "/Panel/Button_1/Panel/Panel/Date/Date"));
			// The shipped entry's date text is fixed, while the saved entry's comes from its index
			// entry.
			Assert.Equal ("01.06.2017 12:00:00", game.Text (Grid + "/Panel/Button_-1/Panel/Panel/Date/Date"));
			Assert.True (Thumbnail (game, "Button_1"));
			Assert.True (Thumbnail (game, "Button_-1"));

			game.Run (Grid + "/Panel/Button_1 Button.onClick", "frames 30");
			Assert.Equal ("regular", GlobalVariables.currentShoe.typeOfShoes);
			Assert.Equal ("HighHeels", GlobalVariables.currentShoe.heightOfHeels);
			Assert.True (On (game, Toe));
			Assert.Equal (new[] { 1, 2 }, new[] { GlobalVariables.currentShoe.outsideValues.id, GlobalVariables.currentShoe.outsideValues.idOfCombination });
			// The colour is not white, so matching it after the load shows the colour was restored
			// rather than left at a default.
			Assert.NotEqual (Color.white, upper);
			Assert.Equal (upper, game.Get<Image> (Game.Canvas + "/BuildMode3/OutsideButton/Color_1").color);
			Assert.True (On (game, Ribbon + "/Mesh"));
			Assert.True (Vector3.Distance (place, game.Find (Ribbon).transform.localPosition) < 0.001f);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void ShowcaseShowsThePairAndLeavingPutsItBack () {
		using (Game game = new Game ()) {
			Design (game);
			MaterialAndColors floor = game.Get<AccessoriesMenager> (Cam).materialsForTint[0];
			Color start = floor.material.GetColor ("_Color");

			game.Run (Menu + "BuildMode4");
			// Read right after the switch, the floor's red lies strictly between its start and
			// target, so the tint eases rather than jumping.
			Color easing = floor.material.GetColor ("_Color");
			Assert.True (easing.r < start.r && easing.r > floor.mainColor.r);
			game.Run ("frames 30");
			foreach (string side in new[] { "Left", "Right" }) {
				Assert.True (On (game, "ShoeStandScene/Shoes" + side + "Copy/Shoe" + side + "/PumpHighHeelsFrontToe"));
				Assert.True (On (game, "ShoeStandScene/Shoes" + side + "Copy/Access" + side + "/RibbonBow_0"));
				Assert.True (On (game, "ShoeStandScene/Shoes" + side + "Copy/Shadow" + side));
			}
			// The left copy is mirrored through a z scale of −1.
			Assert.Equal (-1f, game.Find ("ShoeStandScene/ShoesLeftCopy").transform.localScale.z);
			Assert.False (On (game, Toe));
			Assert.False (On (game, Ribbon + "/Mesh"));
			Assert.False (On (game, Stand + "Shadow"));
			Assert.True (On (game, "Glow"));
			Assert.True (game.Get<ParticleSystem> ("Glitter").isPlaying);
			// After 30 frames the tint has reached its target colour.
			Assert.True (Near (floor.mainColor, floor.material.GetColor ("_Color")));

			game.Run (Menu + "BuildMode3.5", "frames 30");
			Assert.True (On (game, Toe));
			Assert.True (On (game, Ribbon + "/Mesh"));
			Assert.False (On (game, "ShoeStandScene/ShoesLeftCopy/ShoeLeft/PumpHighHeelsFrontToe"));
			Assert.False (On (game, "ShoeStandScene/ShoesRightCopy/ShadowRight"));
			Assert.True (On (game, Stand + "Shadow"));
			Assert.False (On (game, "Glow"));
			Assert.False (game.Get<ParticleSystem> ("Glitter").isPlaying);
			// Leaving the showcase eases the floor back to its starting colour.
			Assert.True (Near (start, floor.material.GetColor ("_Color")));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void PhotoWritesTheSharesShowsTheShotAndOpensTheSharePanel () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			// The photo is taken after 30 frames on the showcase stage.
			game.Run (Menu + "BuildMode4", "frames 30", Cam + " ModelMenager.GetCurrentScreen");

			Sprite shot = game.Get<Image> (Game.Canvas + "/BuildMode4/SharePicture/Photo/Image1").sprite;
			Assert.Equal (new[] { 1280, 720 }, new[] { shot.texture.width, shot.texture.height });
			Assert.Equal (new[] { 1280, 720 }, PngSize (Path.Combine (game.data, "SaveForShareFacebookTwiter.png")));
			// The Facebook and Twitter share keeps the 1280 × 720 shot, while the Instagram one is
			// a 720 × 720 square.
			Assert.Equal (new[] { 720, 720 }, PngSize (Path.Combine (game.data, "SaveForShareInstagram.png")));
			Assert.True (game.Get<Animator> (Game.Canvas + "/BuildMode4/SharePicture").GetBool ("IsOpen"));
			Assert.True (game.Find (Game.Canvas + "/Panel").activeSelf);
			Assert.True (game.Find (Game.Canvas + "/BuildMode4/Save").activeSelf);
			Assert.False (game.Find (Game.Canvas + "/WaterMark").activeSelf);

			// A second photo lets the first one's full-screen texture go.
			game.Run (Cam + " ModelMenager.GetCurrentScreen");
			// Unity's == reports a destroyed object as null, which is how the freed texture is
			// detected.
			Assert.True (shot.texture == null);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void IdsCountUpAcrossSavesAndRestarts () {
		using (Game game = new Game ()) {
			game.NewDesign ("sandals", "KittenHeels");
			// Two saves, a restart and one more save must give ids 1, 2 and 3, so the counter
			// survives the restart.
			Save (game, 2);
			game.Restart ();
			game.NewDesign ("sandals", "KittenHeels");
			Save (game);

			Assert.Equal (new[] { 1, 2, 3 }, Saved (game));
			Assert.All (new[] { 1, 2, 3 }, id => Assert.True (File.Exists (Path.Combine (game.data, "SAVED_DESIGNS/guest_" + id + ".xml"))));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void DeletingRemovesASavedDesignAndHidesTheShippedOneFromThenOn () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			Save (game, 2);
			OpenLoad (game);
			game.Run (Grid + "/Panel/Button_-1/Delete Button.onClick", Grid + "/Panel/Button_1/Delete Button.onClick");

			Assert.Equal (new[] { "Button_2" }, Buttons (game));
			// The shipped design's deletion is kept as a PlayerPrefs value, while a saved design
			// loses its XML and thumbnail.
			Assert.Equal ("deleted", PlayerPrefs.GetString ("guest_-1"));
			Assert.Equal (new[] { 2 }, Saved (game));
			Assert.False (File.Exists (Path.Combine (game.data, "SAVED_DESIGNS/guest_1.xml")));
			Assert.False (File.Exists (Path.Combine (game.data, "SAVED_DESIGNS/thumbnails/guest_1.png")));

			game.Restart ();
			OpenLoad (game);
			// After a restart the shipped design stays hidden.
			Assert.Equal (new[] { "Button_2" }, Buttons (game));
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void LoadingTheShippedDesignThenASavedBootWithoutDecorations () {
		using (Game game = new Game ()) {
			game.NewDesign ("boots", "MediumHeels");
			Save (game);
			OpenLoad (game);
			// The shipped design has a ribbon at 0, 0.12, 0.3 and pair 7 swapped.
			game.Run (Grid + "/Panel/Button_-1 Button.onClick", "frames 30");
			Assert.True (On (game, Toe));
			Assert.Equal (new Vector3 (0, 0.12f, 0.3f), game.Find (Ribbon).transform.localPosition);
			Assert.Equal (7, GlobalVariables.currentShoe.outsideValues.idOfCombination);
			Assert.True (GlobalVariables.currentShoe.outsideValues.reverseColorsComb);

			OpenLoad (game);
			// Loading the saved boot afterwards leaves no ribbon or accessories behind from the
			// shipped design.
			game.Run (Grid + "/Panel/Button_1 Button.onClick", "frames 30");
			Assert.Equal ("boots", GlobalVariables.currentShoe.typeOfShoes);
			Assert.True (On (game, Stand + "Shoes/MediumHeels/BootsMediumHeelsGroup/Front/BootieMediumHeelsShaft"));
			Assert.False (On (game, Toe));
			Assert.Null (game.Find (Ribbon));
			Assert.Empty (GlobalVariables.currentShoe.accessories);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void TheLoadGridLoadsTheThumbnailsInViewAsItScrolls () {
		using (Game game = new Game ()) {
			game.NewDesign ("regular", "HighHeels");
			// Five saves plus the shipped design give six buttons.
			Save (game, 5);
			OpenLoad (game);
			string[] buttons = Buttons (game);
			// Only the four buttons in view have their thumbnails loaded.
			Assert.Equal (new[] { true, true, true, true, false, false }, buttons.Select (b => Thumbnail (game, b)));

			// A vertical normalized position of 0 scrolls to the bottom, which loads the last four
			// thumbnails and unloads the first two.
			game.Run (Grid + " ScrollRect.set_verticalNormalizedPosition 0", "frames 5");
			Assert.Equal (new[] { false, false, true, true, true, true }, buttons.Select (b => Thumbnail (game, b)));
			Assert.Equal ("", game.Errors);
		}
	}
}

/*
 * Checks a fresh start and a restart: the first run shows 1000 coins, sets the user to guest and
 * fills the GlobalVariables catalogue, and a changed balance survives Game.Restart on screen and
 * in SaveMenager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {
	const string Money = Game.Canvas + "/Panel/Panel1/HolderMoneyAndroid/Image/Text";

	[Fact]
	public void FirstStartGivesCoinsAndLoadsTheCatalogue () {
		using (Game game = new Game ()) {
			Assert.Equal ("", game.Errors);
			Assert.Equal ("MainMenu", Application.loadedLevelName);
			Assert.Equal ("1000", game.Text (Money));
			Assert.Equal (1000, PlayerPrefs.GetInt ("myMoney"));
			Assert.Equal ("guest", PlayerPrefs.GetString ("user"));

			Assert.Equal (new[] { "boots", "regular", "sandals" }, GlobalVariables.dicFrontShoes.Keys.OrderBy (k => k));
			Assert.All (GlobalVariables.dicFrontShoes.Values, list => Assert.True (list.Count >= 2));
			Assert.True (GlobalVariables.listBackSoles.Count >= 2);
			Assert.Contains (GlobalVariables.listOfColorCombinations, c => c.price > 0);
			Assert.True (GlobalVariables.listOfMaterialsForSole.Count >= 2);
			Assert.Equal (2, GlobalVariables.listOfRibbons.Count);
			Assert.Equal (2, GlobalVariables.listOfRhinestones.Count);
			// The first start already holds a save entry with indexName -1 for the guest user.
			Assert.Contains (GlobalVariables.listSaveItem, s => s.indexName == -1 && s.userName == "guest");

			LanguageManager language = game.Get<LanguageManager> (Game.Canvas);
			Assert.Equal ("NEW DESIGN", language.newDesignObj.text);
			Assert.Equal ("LOG IN", language.logInObj.text);
		}
	}

	[Fact]
	public void SecondStartKeepsTheCoins () {
		using (Game game = new Game ()) {
			// AddMoney with -300 takes coins away: 1000 becomes 700, which the restart must keep.
			game.Run (Game.Camera + " ModelMenager.AddMoney -300");
			Assert.Equal ("700", game.Text (Money));

			game.Restart ();

			Assert.Equal ("700", game.Text (Money));
			Assert.Equal (700, SaveMenager.myMoney);
			Assert.Equal ("", game.Errors);
		}
	}
}

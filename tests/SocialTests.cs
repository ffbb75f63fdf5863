/*
 * Drives the shoe game through its menus to check sharing, Facebook log-in and its one-time coin
 * gift, the daily reward cycle, the sound toggle and language switching. Each test builds a Game,
 * runs clicks and component calls given as path strings, then reads back UI text, active states,
 * PlayerPrefs and the Output and Errors logs. The helpers at the top read the current menu and
 * popup state. ToShareMenu and Share replay the click path to the photo screen and a share send.
 * Coin amounts carry across steps within a test, so later money assertions depend on earlier
 * claims and gifts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ArabicSupport;
using Facebook;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests {
	/// <summary>
	/// Coin label read by the money checks: a start shows 1000, a day-one claim adds 80 and the
	/// first Facebook log-in adds 200, so most tests reach 1080 or 1280.
	/// </summary>
	const string Money = Game.Canvas + "/Panel/Panel1/HolderMoneyAndroid/Image/Text";
	/// <summary>
	/// The trailing dot lets a test append a FacebookManager method name, as in Facebook +
	/// "UserLogin".
	/// </summary>
	const string Facebook = Game.Canvas + " FacebookManager.";
	/// <summary>
	/// Most tests run this first, since the DailyReward menu is open on a fresh start and must be
	/// claimed before the main menu is current.
	/// </summary>
	const string Claim = Game.Canvas + "/DailyReward DailyRewards.GetDailyRewards";
	/// <summary>
	/// Prefix for the Day_1 to Day_5 slots that AssertDay walks.
	/// </summary>
	const string Days = Game.Canvas + "/DailyReward/Background/MenuHolder/MenuGrid/";
	const string Field = Game.Canvas + "/TextShare/Panel/InputField";
	const string Sound = Game.Canvas + "/Options/Background/MenuHolder/MenuGrid/BackgroundButton/Sound";
	const string Popup = Game.Canvas + "/MessagePopup";
	/// <summary>
	/// JSON answers for me/permissions, with publish_actions granted or declined, so the share path
	/// takes either branch.
	/// </summary>
	const string Granted = "{\"data\":[{\"permission\":\"publish_actions\",\"status\":\"granted\"}]}";
	const string Declined = "{\"data\":[{\"permission\":\"publish_actions\",\"status\":\"declined\"}]}";

	/// <summary>
	/// Name of the MenuManager's current menu object, such as "BuildMode4" or "TextShare".
	/// </summary>
	static string Current (Game game) {
		return game.Get<MenuManager> (Game.Canvas).CurrentMenu.name;
	}

	static bool Active (Game game, string path) {
		return game.Find (path).activeInHierarchy;
	}

	/// <summary>
	/// Popup state comes from the Animator's IsOpen flag, not from whether the object is active.
	/// </summary>
	static bool PopupOpen (Game game) {
		return game.Get<Animator> (Popup).GetBool ("IsOpen");
	}

	// The finished shoe's menu with its photo taken, as a player reaches it from the main menu.
	static void ToShareMenu (Game game) {
		// The claim clears the daily reward menu first; the trailing "frames 5" lets frames pass
		// so the Image1 sprite is set before the tests check it.
		game.Run (Claim, Game.Canvas + "/MainMenu/NewDesign Button.onClick", Game.Canvas + "/BuildMode1/Regular Button.onClick",
			Game.Canvas + "/BuildMode1.5/HighHeels Button.onClick", Game.Canvas + "/BuildMode2/Next Button.onClick",
			Game.Canvas + "/BuildMode3/Next Button.onClick", Game.Canvas + "/BuildMode3.5/Next Button.onClick",
			Game.Canvas + "/BuildMode4/Share Button.onClick", "frames 5");
	}

	/// <summary>
	/// Picks a share target on BuildMode4, then presses Send on the TextShare screen, which returns
	/// to BuildMode4.
	/// </summary>
	static void Share (Game game, string target) {
		game.Run (Game.Canvas + "/BuildMode4/SharePicture/" + target + " Button.onClick", Game.Canvas + "/TextShare/Panel/Send Button.onClick");
	}

	/// <summary>
	/// Instagram prefills the share text and Twitter leaves the same field empty; both sends log a
	/// ShareTo line. Off Android the Instagram send puts the AndroidJavaObject error in Errors, so
	/// this test does not require Errors to be empty.
	/// </summary>
	[Fact]
	public void ShareToInstagramAndTwitterGoesToAndroid () {
		using (Game game = new Game ()) {
			ToShareMenu (game);
			Assert.Equal ("BuildMode4", Current (game));
			Assert.NotNull (game.Get<Image> (Game.Canvas + "/BuildMode4/SharePicture/Photo/Image1").sprite);

			game.Run (Game.Canvas + "/BuildMode4/SharePicture/ShareToInstagram Button.onClick");
			Assert.Equal ("TextShare", Current (game));
			Assert.StartsWith ("Look at the stylish shoes I've designed!", game.Text (Field + "/Text"));
			game.Run (Game.Canvas + "/TextShare/Panel/Send Button.onClick");
			Assert.Equal ("BuildMode4", Current (game));
			Assert.Contains ("ShareTo: ShareToInstagram", game.Output);
			Assert.Contains ("AndroidJavaObject is only supported on Android", game.Errors);

			game.Run (Game.Canvas + "/BuildMode4/SharePicture/ShareToTwitter Button.onClick");
			Assert.Equal ("", game.Text (Field + "/Text"));
			game.Run (Game.Canvas + "/TextShare/Panel/Send Button.onClick");
			Assert.Equal ("BuildMode4", Current (game));
			Assert.Contains ("ShareTo: ShareToTwitter", game.Output);
		}
	}

	[Fact]
	public void ShareToFacebookAsksForLogInThenPostsThePhoto () {
		using (Game game = new Game ()) {
			ToShareMenu (game);
			// Before any TestLogIn the share reports a log-in error and posts nothing.
			Share (game, "ShareToFacebook");
			Assert.Equal ("BuildMode4", Current (game));
			Assert.Contains ("Login error: Facebook is not available here", game.Output);
			Assert.DoesNotContain ("PhotoCallback", game.Output);

			FB.TestLogIn ("1001");
			FB.TestApiAnswer ("me/permissions", Granted);
			FB.TestApiAnswer ("me/photos", "{\"id\":\"77\"}");
			// With a logged-in user and the permission and photo answers set, the post succeeds:
			// the id 77 answer shows in PhotoCallback and the popup reads IMAGE POSTED.
			Share (game, "ShareToFacebook");
			Assert.Equal ("BuildMode4", Current (game));
			Assert.Contains ("PhotoCallback : {\"id\":\"77\"}", game.Output);
			Assert.Equal ("IMAGE POSTED", game.Text (Popup + "/Text"));
			Assert.True (PopupOpen (game));

			// The player declines to let it post: asked once, not again, until the next share.
			FB.TestApiAnswer ("me/permissions", Declined);
			FB.TestHoldLogin ();
			Share (game, "ShareToFacebook");
			Assert.True (FB.TestAnswerLogin ());
			Assert.False (FB.TestAnswerLogin ());
			Share (game, "ShareToFacebook");
			Assert.True (FB.TestAnswerLogin ());
			Assert.False (FB.TestAnswerLogin ());
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// Logging in from the main menu pays 200 coins (1080 to 1280), hides FacebookGift, opens the
	/// success popup and turns both log-in labels into LOG OUT. Calling UserLogin again while
	/// logged in logs out, resets the user pref to guest and keeps the coins.
	/// </summary>
	[Fact]
	public void FirstLogInGivesTheGiftAndLogInAgainLogsOut () {
		using (Game game = new Game ()) {
			game.Run (Claim);
			FB.TestLogIn ("1001");
			game.Run (Game.Canvas + "/MainMenu/LogIn Button.onClick");
			Assert.True (FB.IsLoggedIn);
			Assert.Equal ("1280", game.Text (Money));
			Assert.False (Active (game, Game.Canvas + "/MainMenu/FacebookGift"));
			// activeSelf checks the child's own flag, since the hidden parent alone would already
			// make activeInHierarchy false.
			Assert.False (game.Find (Game.Canvas + "/MainMenu/FacebookGift/PriceFacebook").activeSelf);
			Assert.Equal ("SUCCESSFULLY LOGGED IN", game.Text (Popup + "/Text"));
			Assert.True (PopupOpen (game));
			Assert.Equal ("LOG OUT", game.Text (Game.Canvas + "/MainMenu/LogIn/Text"));
			Assert.Equal ("LOG OUT", game.Text (Game.Canvas + "/Options/Background/MenuHolder/MenuGrid/LogIn/Text"));

			game.Run (Facebook + "UserLogin");
			Assert.False (FB.IsLoggedIn);
			Assert.Equal ("guest", PlayerPrefs.GetString ("user"));
			Assert.Equal ("1280", game.Text (Money));
			Assert.Equal ("LOG IN", game.Text (Game.Canvas + "/MainMenu/LogIn/Text"));
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// A failed log-in leaves 1080 coins, keeps the gift visible, opens no popup and keeps the LOG
	/// IN label.
	/// </summary>
	[Fact]
	public void FailedLogInChangesNothingAndARepeatedOneGivesNoCoins () {
		using (Game game = new Game ()) {
			game.Run (Claim, Facebook + "UserLogin");
			Assert.Contains ("Login error: Facebook is not available here", game.Output);
			Assert.Equal ("1080", game.Text (Money));
			Assert.True (Active (game, Game.Canvas + "/MainMenu/FacebookGift"));
			Assert.False (PopupOpen (game));
			Assert.Equal ("LOG IN", game.Text (Game.Canvas + "/MainMenu/LogIn/Text"));

			FB.TestLogIn ("1001");
			// Log in and straight back out, then restart: the gift stays hidden, so its taken
			// state is saved, and the next log-in keeps the balance at 1280 instead of adding
			// another 200.
			game.Run (Facebook + "UserLogin", Facebook + "UserLogin");
			game.Restart ();
			Assert.False (Active (game, Game.Canvas + "/MainMenu/FacebookGift"));
			game.Run (Facebook + "UserLogin");
			Assert.True (FB.IsLoggedIn);
			Assert.True (PopupOpen (game));
			Assert.Equal ("1280", game.Text (Money));
			Assert.Equal ("LOG OUT", game.Text (Game.Canvas + "/MainMenu/LogIn/Text"));
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// OpenPage first needs a log-in; once logged in, which also pays the gift (1080 to 1280), it
	/// opens the app link at once and the web page later.
	/// </summary>
	[Fact]
	public void OpenPageAsksForLogInElseOpensThePage () {
		using (Game game = new Game ()) {
			game.Run (Claim, Facebook + "OpenPage");
			Assert.Contains ("Login error", game.Output);
			Assert.DoesNotContain ("OpenURL", game.Output);

			FB.TestLogIn ("1001");
			game.Run (Facebook + "OpenPage");
			Assert.Equal ("1280", game.Text (Money));
			Assert.Contains ("OpenURL: fb://page/000000000000000", game.Output);
			// Polls in 10-frame steps for up to five seconds of real time until the https URL
			// shows in the output.
			DateTime end = DateTime.Now.AddSeconds (5);
			while (!game.Output.Contains ("OpenURL: https") && DateTime.Now < end) game.Run ("frames 10");
			Assert.Contains ("OpenURL: https://www.facebook.com/pages/Sample-Page/000000000000000", game.Output);
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// Backdates the last claim by daysSinceClaim and stores the reward level before restarting, so
	/// start-up sees, for example, a claim 1.5 days ago at level 2. Both key strings must match the
	/// game's keys exactly.
	/// </summary>
	static void Restart (Game game, double daysSinceClaim, int level) {
		PlayerPrefs.SetString ("lastDailyRewards", DateTime.Now.AddDays (-daysSinceClaim).ToString ());
		PlayerPrefs.SetInt ("dailyRewadsLevel", level);
		game.Restart ();
	}

	/// <summary>
	/// For day 2: Day_1 shows Selected, Day_2 has the Arrow and the only enabled Claim button, and
	/// Days 3 to 5 show neither.
	/// </summary>
	static void AssertDay (Game game, int day) {
		Assert.Equal ("DailyReward", Current (game));
		Assert.True (game.Get<Menu> (Game.Canvas + "/DailyReward").IsOpen);
		for (int i = 1; i <= 5; i++) {
			Assert.Equal (i == day, game.Find (Days + "Day_" + i + "/Arrow").activeSelf);
			Assert.Equal (i == day, game.Get<Button> (Days + "Day_" + i + "/Claim").enabled);
			Assert.Equal (i < day, game.Find (Days + "Day_" + i + "/Selected").activeSelf);
		}
	}

	/// <summary>
	/// Claiming on a fresh start pays 80 (1000 to 1080), moves the level to 2, stamps
	/// lastDailyRewards with the current time and returns to MainMenu.
	/// </summary>
	[Fact]
	public void DailyRewardOnFirstStartGivesDayOne () {
		using (Game game = new Game ()) {
			AssertDay (game, 1);
			game.Run (Claim);
			Assert.Equal ("1080", game.Text (Money));
			Assert.Equal (2, PlayerPrefs.GetInt ("dailyRewadsLevel"));
			Assert.True (DateTime.Now - DateTime.Parse (PlayerPrefs.GetString ("lastDailyRewards")) < TimeSpan.FromMinutes (1));
			Assert.Equal ("MainMenu", Current (game));
			Assert.False (game.Get<Menu> (Game.Canvas + "/DailyReward").IsOpen);
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// A restart right after a claim shows no reward. After 1.5 days at level 2, day 2 pays 120
	/// (1080 to 1200); after 2.5 days the cycle resets to day 1 (+80, to 1280); level 6 after 1.5
	/// days also falls back to day 1, as there are five day slots.
	/// </summary>
	[Fact]
	public void DailyRewardFollowsTheDaysSinceTheLastClaim () {
		using (Game game = new Game ()) {
			game.Run (Claim);
			game.Restart ();
			Assert.Equal ("MainMenu", Current (game));
			Assert.False (game.Get<Menu> (Game.Canvas + "/DailyReward").IsOpen);

			Restart (game, 1.5, 2);
			AssertDay (game, 2);
			game.Run (Claim);
			Assert.Equal ("1200", game.Text (Money));
			Assert.Equal (3, PlayerPrefs.GetInt ("dailyRewadsLevel"));

			Restart (game, 2.5, 3);
			AssertDay (game, 1);
			game.Run (Claim);
			Assert.Equal ("1280", game.Text (Money));

			Restart (game, 1.5, 6);
			AssertDay (game, 1);
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// The label starts as SOUND OFF and the Options click plays nothing. Toggling on stores
	/// "true", swaps in enabledSound and plays the Button source; calling EnableSound directly
	/// toggles it back off.
	/// </summary>
	[Fact]
	public void SoundSettingTogglesAndButtonsPlayWhileOn () {
		using (Game game = new Game ()) {
			AudioSource click = game.Get<AudioSource> ("AudioSources/Button");
			LanguageManager language = game.Get<LanguageManager> (Game.Canvas);
			Assert.Equal ("SOUND OFF", game.Text (Sound + "/Text"));
			game.Run (Claim, Game.Canvas + "/MainMenu/Options Button.onClick");
			Assert.False (click.isPlaying);

			game.Run (Sound + " Button.onClick");
			Assert.Equal ("true", PlayerPrefs.GetString ("sound"));
			Assert.Equal ("SOUND ON", game.Text (Sound + "/Text"));
			Assert.Same (language.enabledSound, game.Get<Image> (Sound + "/Image").sprite);
			Assert.True (click.isPlaying);

			game.Run (Game.Canvas + " LanguageManager.EnableSound");
			Assert.Equal ("false", PlayerPrefs.GetString ("sound"));
			Assert.Equal ("SOUND OFF", game.Text (Sound + "/Text"));
			Assert.Same (language.disabledSound, game.Get<Image> (Sound + "/Image").sprite);
			Assert.Equal ("", game.Errors);
		}
	}

	/// <summary>
	/// Reads the language file for a code such as "_ger" from the data folder and returns the text
	/// of each top-level xml element in file order, so the indexes line up with the LanguageManager
	/// fields checked below.
	/// </summary>
	static string[] Strings (string code) {
		return XElement.Load (Path.Combine (Application.dataPath, "Resources/XML/Language/Language" + code + ".xml")).Elements ("xml").Select (x => x.Value).ToArray ();
	}

	static IEnumerable<Text> Texts (LanguageManager language) {
		// Collects every public Text field of LanguageManager by reflection; the tests expect 56,
		// one per string in each file.
		return typeof (LanguageManager).GetFields ().Where (f => f.FieldType == typeof (Text)).Select (f => (Text)f.GetValue (language));
	}

	[Fact]
	public void EachLanguageSetsItsTextsAndFontAndIsKept () {
		using (Game game = new Game ()) {
			LanguageManager language = game.Get<LanguageManager> (Game.Canvas);
			Assert.Equal (56, Texts (language).Count ());
			// dicDugmeJezik maps the key given to ClickOnLanguage to the file code that Strings
			// reads.
			foreach (KeyValuePair<string, string> pair in language.dicDugmeJezik) {
				game.Run (Game.Canvas + " LanguageManager.ClickOnLanguage " + pair.Key);
				string[] strings = Strings (pair.Value);
				// Arabic is compared after the same ArabicFixer.Fix reshaping, so the raw file
				// text would not match.
				if (pair.Key == "SaudiArabia") strings = strings.Select (s => ArabicFixer.Fix (s, false, false)).ToArray ();
				Assert.Equal (56, strings.Length);
				Assert.Equal (strings[0], language.newDesignObj.text);
				Assert.Equal (strings[19], language.day5Obj.text);
				Assert.Equal (strings[36], language.messagePopupObj.text);
				Assert.Equal (strings[55], language.heelObj.text);
				Assert.All (Texts (language), t => Assert.Contains (t.text, strings));
				// Korean gets its own font, a code found as a substring of the listed codes gets
				// the fallback font, and all others get the regular one.
				Font font = pair.Key == "SouthKorea" ? language.koreanFont : "_sau_rus_zh_szh_jp_gre_pol_tur_srb".Contains (pair.Value) ? language.fallBackFont : language.regularFont;
				Assert.All (Texts (language), t => Assert.Same (font, t.font));
			}

			// Germany chosen from the options list is stored under choosenLanguage and reapplied
			// after restart, along with its flag sprite.
			game.Run (Claim, Game.Canvas + "/MainMenu/Options Button.onClick",
				Game.Canvas + "/Options/Background/MenuHolder/MenuGrid/Languages/SCROLLholder/ScrollLanguages/Scroll/Germany Button.onClick");
			game.Restart ();
			language = game.Get<LanguageManager> (Game.Canvas);
			Assert.Equal ("Germany", PlayerPrefs.GetString ("choosenLanguage"));
			Assert.Equal (Strings ("_ger")[0], language.newDesignObj.text);
			Assert.Equal ("Germany", game.Get<Image> (Game.Canvas + "/Options/Background/MenuHolder/MenuGrid/Languages/CurrentLanguage/Image").sprite.name);
			Assert.DoesNotContain ("Error XML", game.Output);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void ArabicIsReshapedEvenTheLogOutAndTheMessages () {
		using (Game game = new Game ()) {
			string[] strings = Strings ("_sau");
			LanguageManager language = game.Get<LanguageManager> (Game.Canvas);
			game.Run (Claim, Game.Canvas + " LanguageManager.ClickOnLanguage SaudiArabia");
			Assert.Equal (ArabicFixer.Fix (strings[0], false, false), language.newDesignObj.text);
			Assert.NotEqual (strings[0], language.newDesignObj.text);
			Assert.Equal (strings.Skip (36).Take (7).Select (s => ArabicFixer.Fix (s, false, false)), language.listOfMessages);

			FB.TestLogIn ("1001");
			game.Run (Facebook + "UserLogin");
			Assert.Equal (ArabicFixer.Fix (strings[7], false, false), language.logInObj.text);
			Assert.Equal (ArabicFixer.Fix (strings[36], false, false), game.Text (Popup + "/Text"));
			game.Run (Facebook + "UserLogin");
			Assert.False (FB.IsLoggedIn);
			Assert.Equal (ArabicFixer.Fix (strings[6], false, false), language.logInObj.text);
			Assert.Equal ("", game.Errors);
		}
	}

	[Fact]
	public void ALanguageWithoutItsFileLeavesTheTexts () {
		string file = Path.Combine (Application.dataPath, "Resources/XML/Language/Language_ger.xml");
		File.Move (file, file + ".away");
		try {
			using (Game game = new Game ()) {
				game.Run (Game.Canvas + " LanguageManager.ClickOnLanguage Germany");
				Assert.Equal ("NEW DESIGN", game.Text (Game.Canvas + "/MainMenu/NewDesign/Text"));
				Assert.Equal ("UnitedKingdom", game.Get<Image> (Game.Canvas + "/Options/Background/MenuHolder/MenuGrid/Languages/CurrentLanguage/Image").sprite.name);
				game.Restart ();
				Assert.Equal ("NEW DESIGN", game.Text (Game.Canvas + "/MainMenu/NewDesign/Text"));
				Assert.Equal ("", game.Errors);
			}
		} finally {
			File.Move (file + ".away", file);
		}
	}
}

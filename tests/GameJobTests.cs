// Tests the player's jobs on the built host: boot, levels, shooting, bonus, skip, reset, shop, top bar, saving.
namespace SydaTia.Tests
{
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Newtonsoft.Json.Linq;
	using Xunit;

	public class GameJobTests
	{
		/// <summary>
		/// Shop items are all named Ball(Clone), and the number after # picks one. In
		/// ShopBuysAndSelectsBalls, clicking BALL + "1" and then buying leaves ballId 1 and
		/// lstBalls[1] unlocked in the save.
		/// </summary>
		private const string BALL = "click ShopPanel/Scroll/Content/Ball(Clone)#";

		// The screens after each typed line: [0] the boot, [n] after the nth line ("#sleep" lines print none).
		private static string[] Screens(HostSession s, params string[] lines)
		{
			string output = s.Play(lines);
			// This check covers the whole output. Any test that uses Screens therefore fails on
			// any error the host prints, even on a screen the test never looks at.
			Assert.DoesNotContain("[Error]", output);
			// The zero-width lookahead splits just before each line that starts with "> ", so each
			// piece keeps its own prompt line and no text is lost.
			return Regex.Split(output, "(?=^> )", RegexOptions.Multiline);
		}

		private static JObject Save(HostSession s)
		{
			// The file is read again on each call, so the result is the save as it stands on disk
			// after the last Play returned.
			return JObject.Parse(s.saveFile);
		}

		[Fact]
		public void BootShowsMainMenuAndCountsTheDay()
		{
			var s = new HostSession();
			string[] screen = Screens(s, "wait 1");
			Assert.EndsWith("| MainPanel: [BtnStart]\n| TopPanel: \"\" \"0\" [BtnSkin] [BtnSetting] ToggleSound:on ToggleBuzz:on [BtnShare]\n| WorldUIPanel:\n| world:\n", screen[0]);
			// A first boot on an empty data folder counts one played day and stores the level as
			// index 0.
			Assert.Equal(1, (int)Save(s)["playedDays"]);
			Assert.Equal(0, (int)Save(s)["levelData"]["currentLvl"]);
		}

		[Fact]
		public void StartBuildsLevelOne()
		{
			string[] screen = Screens(new HostSession(), "click MainPanel/BtnStart");
			Assert.Contains("| GamingPanel: [BtnReset] \"Hold to fire\"\n| TopPanel: \"Stage 1\" \"0\"", screen[1]);
			// Stage 1 shows one cannon with 10 shots and one target at 20.
			Assert.EndsWith("| WorldUIPanel: \"x10\"\n| world: \"20\"\n", screen[1]);
		}

		[Fact]
		public void HeldTouchFiresEveryCooldownAndHitsCountDown()
		{
			// Screens: [1] start, [2] tap, [3] after 1 s, [4] 0.6 s hold, [5] after 1 s.
			string[] screen = Screens(new HostSession(), "click MainPanel/BtnStart", "touch", "wait 1", "touch 0.6", "wait 1");
			// One shot a tap; the ball needs time to reach the target.
			Assert.EndsWith("\"x10\"\n| world: \"19\"\n", screen[2]);
			Assert.EndsWith("\"x9\"\n| world: \"19\"\n", screen[3]);
			// 0.6 s held: four shots, one a cooldown; released: no more.
			Assert.Contains("| world: \"15\"", screen[4]);
			// Four shots from x9 leave x5, and four hits on 19 leave 15.
			Assert.EndsWith("\"x5\"\n| world: \"15\"\n", screen[5]);
		}

		[Fact]
		public void PassingPaysTheBonusAndStartsTheNextStage()
		{
			var s = new HostSession();
			// Screens: [1] start, [2]-[4] Stage 1 shot out, [5] claim, [6] Stage 2 built, [7]-[9]
			// Stage 2 shot out, [10] double, [11] settled.
			string[] screen = Screens(s, "click MainPanel/BtnStart", "touch 3", "touch 0.5", "wait 2", "click LevelBonusPanel/BtnClaim", "wait 1",
				"touch 3", "touch 0.5", "wait 2", "click LevelBonusPanel/BtnDouble", "wait 1");
			// The cheer shows; the cannon is locked: a further touch fires nothing.
			Assert.Matches("\\| GamingPanel: \\[BtnReset\\] \"[^\"]+\" \"Hold to fire\"", screen[2]);
			Assert.Contains("| world: \"9\"", screen[2]);
			Assert.Contains("| world: \"9\"", screen[3]);
			// The bonus offers 80 coins, or 160 through the double button.
			Assert.Contains("| LevelBonusPanel: \"x 80\" [BtnDouble] \"160\" [BtnClaim] \"Claim\"\n| TopPanel: \"Stage 1\" \"0\"", screen[4]);
			// Claiming pays the 80 at once, and the top bar already reads Stage 2.
			Assert.Contains("| TopPanel: \"Stage 2\" \"80\"", screen[5]);
			Assert.DoesNotContain("LevelBonusPanel", screen[6]);
			// Stage 2 has two cannons of 12 shots and two targets of 20.
			Assert.EndsWith("\"x12\" \"x12\"\n| world: \"20\" \"20\"\n", screen[6]);
			Assert.Contains("| world: \"6\" \"6\"", screen[8]);
			Assert.Contains("| LevelBonusPanel:", screen[9]);
			Assert.Contains("[Log] Ad rewarded LackOfMoneyReward LevelBonusPanel", screen[10]);
			// Doubling pays 160 on top of the earlier 80: 80 + 160 = 240.
			Assert.Contains("| TopPanel: \"Stage 3\" \"240\"", screen[10]);
			Assert.DoesNotContain("LevelBonusPanel", screen[11]);
			Assert.Equal("240", (string)Save(s)["strCoins"]);
		}

		[Fact]
		public void OutOfShotsOffersContinueOrReset()
		{
			// Level 4 runs out of shots: a save file a player could have, made from a real one.
			var s = new HostSession();
			// A bare Play boots and quits, so the save file exists before it is edited.
			s.Play();
			// currentLvl counts from 0, so 3 is Stage 4. The Replace needs the exact "currentLvl":
			// 0 text the host writes; if it finds nothing, Stage 1 loads and the Stage 4 check
			// fails.
			File.WriteAllText(Path.Combine(s.dataDir, "GameData.json"), s.saveFile.Replace("\"currentLvl\": 0", "\"currentLvl\": 3"));
			// Screens: [1] start, [2]-[4] shot out, [5] close, [6] settled, [7]-[8] shot out
			// again, [9] continue, [10] settled.
			string[] screen = Screens(s, "click MainPanel/BtnStart", "touch 2.5", "wait 4", "wait 1", "click SkipPanel/BtnClose", "wait 1",
				"touch 2.5", "wait 4", "click SkipPanel/BtnContinue", "wait 1");
			Assert.Contains("| TopPanel: \"Stage 4\"", screen[1]);
			Assert.Contains("| WorldUIPanel: \"x15\"\n| world: \"12\"", screen[1]);
			Assert.Contains("| WorldUIPanel: \"x8\"\n| MaskPanel:\n| SkipPanel: [BtnContinue]\n| world: \"0\"", screen[3]);
			// The close button joins the continue button only after a further second.
			Assert.Contains("| SkipPanel: [BtnContinue] [BtnClose]", screen[4]);
			// Closing resets the level and asks for an interstitial.
			Assert.Contains("[Log] Ad interstitial MainInter RetryLevel_Inter", screen[5]);
			Assert.Contains("| WorldUIPanel: \"x15\"", screen[5]);
			Assert.EndsWith("| WorldUIPanel: \"x15\"\n| world: \"12\"\n", screen[6]);
			Assert.Contains("| SkipPanel: [BtnContinue]", screen[8]);
			// Continue refills the cannon and keeps the targets as they are.
			Assert.Contains("[Log] Ad rewarded LevelReward ContinueLevel", screen[9]);
			Assert.Contains("| WorldUIPanel: \"x8\"", screen[9]);
			Assert.EndsWith("| WorldUIPanel: \"x8\"\n| world: \"12\"\n", screen[10]);
		}

		[Fact]
		public void ResetRestoresTargetsAndShots()
		{
			// Screens: [1] start, [2] 0.6 s hold, [3] after 1 s, [4] reset, [5] after 1 s, [6]
			// tap.
			string[] screen = Screens(new HostSession(), "click MainPanel/BtnStart", "touch 0.6", "wait 1", "click GamingPanel/BtnReset", "wait 1", "touch");
			// As in the held-touch test, the 0.6 s hold fires four shots: x10 to x6, and 20 to 16.
			Assert.EndsWith("\"x6\"\n| world: \"16\"\n", screen[3]);
			Assert.Contains("[Log] Ad interstitial MainInter ResetLevel_Inter", screen[4]);
			Assert.EndsWith("| WorldUIPanel: \"x10\"\n| world: \"20\"\n", screen[5]);
			// After the reset, a single tap hits as on a fresh level: 20 to 19.
			Assert.EndsWith("| world: \"19\"\n", screen[6]);
		}

		[Fact]
		public void ShopBuysAndSelectsBalls()
		{
			var s = new HostSession();
			// Screens: [1]-[5] Stage 1 won and claimed, [6] shop, [7]-[8] ball 1 shown and bought,
			// [9] ball 2, [10]-[11] ball 0 used, [12]-[13] ball 1 used, [14]-[15] shop closed,
			// [16] tap.
			string[] screen = Screens(s, "click MainPanel/BtnStart", "touch 3", "wait 2", "click LevelBonusPanel/BtnClaim", "wait 1",
				"click TopPanel/BtnSkin", BALL + "1", "click ShopPanel/BtnBuy", BALL + "2", BALL + "0", "click ShopPanel/BtnUse",
				BALL + "1", "click ShopPanel/BtnUse", "click ShopPanel/BtnClose", "wait 1", "touch");
			string shop = screen[6].Split('\n').First(l => l.StartsWith("| ShopPanel:"));
			Assert.StartsWith("| ShopPanel: \"In use\" [Ball(Clone)]", shop);
			// Splitting on the tag gives one more piece than there are tags, so the shop lists
			// nine balls.
			Assert.Equal(9, shop.Split("[Ball(Clone)]").Length - 1);
			Assert.Contains("| ShopPanel: [BtnBuy] \"50\"", screen[7]);
			// Buying takes the price, unlocks and selects the ball.
			Assert.Contains("| TopPanel: \"Stage 2\" \"30\"", screen[8]);
			Assert.Contains("| ShopPanel: \"In use\"", screen[8]);
			// Ball 2 costs 100, more than the 30 left, so its buy button is off.
			Assert.Contains("| ShopPanel: [BtnBuy:off] \"100\"", screen[9]);
			Assert.Contains("| ShopPanel: [BtnUse] [Ball(Clone)]", screen[10]);
			Assert.Contains("| ShopPanel: \"In use\"", screen[11]);
			Assert.Contains("| ShopPanel: [BtnUse] [Ball(Clone)]", screen[12]);
			Assert.Contains("| ShopPanel: \"In use\"", screen[13]);
			Assert.DoesNotContain("ShopPanel", screen[15]);
			// One tap drops both Stage 2 targets from 20 to 19.
			Assert.Contains("| world: \"19\" \"19\"", screen[16]);
			JToken balls = Save(s)["ballData"];
			Assert.Equal(1, (int)balls["ballId"]);
			Assert.True((bool)balls["lstBalls"][1]["unlock"]);
			Assert.False((bool)balls["lstBalls"][2]["unlock"]);
			Assert.Equal("30", (string)Save(s)["strCoins"]);
		}

		[Fact]
		public void TopBarSettingsAreKept()
		{
			var s = new HostSession();
			string prefs = Path.Combine(s.dataDir, "PlayerPrefs.json");
			// Screens: [1] open settings, [2] after 0.5 s, [3] sound, [4] buzz, [5] share.
			string[] screen = Screens(s, "click TopPanel/BtnSetting", "wait 0.5", "click TopPanel/SettingGroup/ToggleSound",
				"click TopPanel/SettingGroup/ToggleBuzz", "click TopPanel/SettingGroup/BtnShare");
			Assert.Contains("ToggleSound:off ToggleBuzz:on", screen[3]);
			Assert.Contains("ToggleSound:off ToggleBuzz:off", screen[4]);
			Assert.Contains("[Log] Share ", screen[5]);
			// Billing answers unpaid: no-ads and restore stay hidden.
			Assert.Contains("| TopPanel: \"\" \"0\" [BtnSkin] [BtnSetting] ToggleSound:off ToggleBuzz:off [BtnShare]\n", screen[5]);
			JObject saved = JObject.Parse(File.ReadAllText(prefs));
			// The sound toggle writes both isSoundEnable and isMusicEnable; the buzz toggle's
			// state shows in BuzzState.
			Assert.Equal(0, (int)saved["isSoundEnable"]);
			Assert.Equal(0, (int)saved["isMusicEnable"]);
			Assert.Equal(0, (int)saved["BuzzState"]);
			// A second Play on the same data folder is a restart, and its boot screen, [0], shows
			// the stored off switches.
			screen = Screens(s, "click TopPanel/SettingGroup/ToggleSound");
			Assert.Contains("ToggleSound:off ToggleBuzz:off", screen[0]);
			Assert.Contains("ToggleSound:on ToggleBuzz:off", screen[1]);
			saved = JObject.Parse(File.ReadAllText(prefs));
			Assert.Equal(1, (int)saved["isSoundEnable"]);
			Assert.Equal(1, (int)saved["isMusicEnable"]);
		}

		[Fact]
		public void ProgressSurvivesARestart()
		{
			var s = new HostSession();
			// A fresh save: after the minute's save, a change of ball alone is kept by the save on the way out.
			Screens(s, "click MainPanel/BtnStart", "touch 3", "wait 2", "click LevelBonusPanel/BtnDouble", "wait 1",
				"click TopPanel/BtnSkin", BALL + "1", "click ShopPanel/BtnBuy", "wait 61", BALL + "0", "click ShopPanel/BtnUse");
			// Saved as the app loses focus on the way out.
			Assert.Equal("110", (string)Save(s)["strCoins"]);
			// Doubling paid 160 and the price took 50, leaving 110. Ball 1 was bought, but ball 0
			// was picked back after the minute's save.
			Assert.Equal(0, (int)Save(s)["ballData"]["ballId"]);
			Assert.Equal(1, (int)Save(s)["levelData"]["currentLvl"]);
			// Screens: [0] boot, [1] shop, [2] ball 1, [3] close, [4] after 1 s, [5] start.
			string[] screen = Screens(s, "click TopPanel/BtnSkin", BALL + "1", "click ShopPanel/BtnClose", "wait 1", "click MainPanel/BtnStart");
			Assert.Contains("| TopPanel: \"\" \"110\"", screen[0]);
			// Ball 1 is still owned but not in use, so it offers use rather than buy.
			Assert.Contains("| ShopPanel: [BtnUse]", screen[2]);
			Assert.Contains("| TopPanel: \"Stage 2\" \"110\"", screen[5]);
			Assert.Contains("| world: \"20\" \"20\"", screen[5]);
		}

		[Fact]
		public void ResumeAfterTwoMinutesAsksForInterstitial()
		{
			// Screens: [1] after 1 s, [2] pause, [3] quick resume, [4] pause, [5] resume after 200
			// real seconds, past the two minutes.
			string[] screen = Screens(new HostSession(), "wait 1", "pause", "resume", "pause", "#sleep 200", "resume");
			Assert.Contains("[Log] Game Unpause.", screen[3]);
			Assert.DoesNotContain("Ad interstitial", screen[3]);
			Assert.Contains("[Log] Ad interstitial MainInter OffTimeInter", screen[5]);
		}
	}
}

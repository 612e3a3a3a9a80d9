// Tests the screens that a caller opens through UIMgr by their UIID, used as a player uses them.
namespace SydaTia.Tests
{
	using System;
	using System.IO;
	using Ixberex;
	using SydaTia.Game;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;

	/// <summary>
	/// These tests share the engine collection with GameRuleTests, so the two never drive the one
	/// in-process game at the same time.
	/// </summary>
	[Collection("engine")]
	public class ScreenTests
	{
		private static UIMgr UI
		{
			get { return TMonoSingleton<UIMgr>.S; }
		}

		private static long Coins
		{
			// Coins are held as text, so they are read back through ToString and parsed as a long.
			get { return long.Parse(DataClassHandler<GameData>.data.GetCoins().ToString()); }
		}

		private static T Get<T>(AbstractPanel panel, string path) where T : Component
		{
			// Transform.Find returns null on a wrong path, so a bad path fails here with a
			// NullReferenceException rather than with an assert.
			return panel.transform.Find(path).GetComponent<T>();
		}

		private static void Click(AbstractPanel panel, string path)
		{
			// UnityEvent.Invoke runs the listeners at once, without waiting a frame and without
			// checking whether the button is interactable.
			Get<Button>(panel, path).onClick.Invoke();
		}

		private static string Logged(Action action)
		{
			// Console.Out is swapped for a StringWriter while the action runs. The finally puts it
			// back even if the action throws, so the returned text holds only what the action
			// printed.
			TextWriter old = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(old);
			}
			return log.ToString();
		}

		[Fact]
		public void SettingPanelSetsMusicAndSoundSharesAndCloses()
		{
			InProcess.StartGame();
			AudioMgr audio = TMonoSingleton<AudioMgr>.S;
			AbstractPanel panel = UI.OpenPanel(UIID.SettingPanel);
			// The mask opens just under the panel and fades in to 0.8.
			Transform mask = panel.transform.parent.GetChild(panel.transform.GetSiblingIndex() - 1);
			Assert.Equal("MaskPanel", mask.name);
			Assert.Equal(0f, mask.GetComponent<RawImage>().color.a);
			InProcess.Frames(0.5f);
			Assert.Equal(0.8f, mask.GetComponent<RawImage>().color.a, 3);

			// The toggles show the switches and flip them.
			bool music = audio.isMusicEnable, sound = audio.isSoundEnable;
			Toggle toggleMusic = Get<Toggle>(panel, "ToggleMusic"), toggleSound = Get<Toggle>(panel, "ToggleSound");
			Assert.True(toggleMusic.isOn == music && toggleSound.isOn == sound);
			// Setting isOn raises the toggles' change events at once, which is why the audio
			// switches have already flipped by the next assert.
			toggleMusic.isOn = !music;
			toggleSound.isOn = !sound;
			Assert.True(audio.isMusicEnable != music && audio.isSoundEnable != sound);
			string log = Logged(() => Click(panel, "BtnShare"));
			Assert.Contains("Analytics ShareGameLink", log);
			Assert.Contains("Share \"Such a Game!\"", log);
			Click(panel, "BtnClose");
			InProcess.Frames(0.5f);
			// Unity's == reports a destroyed object as null, so this checks that closing destroyed
			// both the panel and its mask.
			Assert.True(panel == null && mask == null);

			// Reopened, the toggles show the stored switches; the back key hides it.
			panel = UI.OpenPanel(UIID.SettingPanel);
			toggleMusic = Get<Toggle>(panel, "ToggleMusic");
			toggleSound = Get<Toggle>(panel, "ToggleSound");
			Assert.True(toggleMusic.isOn != music && toggleSound.isOn != sound);
			// Setting the toggles back restores the switches for the other tests that share the
			// engine.
			toggleMusic.isOn = music;
			toggleSound.isOn = sound;
			Input.PressKey(KeyCode.Escape);
			InProcess.Frames(0.5f);
			Assert.True(panel == null);
			Assert.True(audio.isMusicEnable == music && audio.isSoundEnable == sound);
		}

		[Fact]
		public void SignPanelSignsTodayOnce()
		{
			InProcess.StartGame();
			WeekSignState week = TSingleton<SignSystem>.S.weekSignState;
			if (!week.isSignAble)
			{
				// Another test signed today.
				PlayerPrefs.SetInt("sign_last_day", -1);
			}
			AbstractPanel panel = UI.OpenPanel(UIID.SignPanel);
			InProcess.Frames(0.3f);
			int today = week.signAbleIndex;
			for (int i = 0; i < 7; i++)
			{
				// Of the seven day buttons, only today's can be tapped.
				Assert.Equal(i == today, Get<Button>(panel, "Day" + i).interactable);
			}
			Click(panel, "Day" + today);
			Assert.False(week.isSignAble);
			Assert.Equal(today, week.lastSignIndex);
			Assert.False(Get<Button>(panel, "Day" + today).interactable);
			InProcess.Frames(0.5f);
			Assert.True(panel == null);

			// Opened again the same day, no day can be tapped.
			panel = UI.OpenPanel(UIID.SignPanel);
			for (int i = 0; i < 7; i++)
			{
				Assert.False(Get<Button>(panel, "Day" + i).interactable);
			}
			Click(panel, "BtnClose");
			InProcess.Frames(0.5f);
			Assert.True(panel == null);
		}

		[Fact]
		public void SignInPanelLogsInWithFacebookOrAsGuest()
		{
			InProcess.StartGame();
			// The waiting panel is up when the login stand-in answers.
			bool waiting = false;
			// The handler runs while the click is still being handled, so it records whether the
			// waiting panel is up at that moment. Both handlers are unregistered before any frame
			// runs.
			OnEvent answer = (key, args) => waiting = GameObject.Find("UIRoot/NetWaitingPanel") != null;
			EventSystem.S.Register(SDKEventID.OnFBLoginEvent, answer);
			AbstractPanel panel = UI.OpenPanel(UIID.SignInPanel);
			Click(panel, "BtnFacebook");
			EventSystem.S.UnRegister(SDKEventID.OnFBLoginEvent, answer);
			InProcess.Frames(0.5f);
			Assert.True(waiting);
			Assert.Null(GameObject.Find("UIRoot/NetWaitingPanel"));
			Assert.True(panel == null);

			bool guest = false;
			OnEvent onGuest = (key, args) => guest = true;
			EventSystem.S.Register(EventID.OnLoginGuest, onGuest);
			panel = UI.OpenPanel(UIID.SignInPanel);
			Click(panel, "BtnGuest");
			EventSystem.S.UnRegister(EventID.OnLoginGuest, onGuest);
			InProcess.Frames(0.5f);
			Assert.True(guest && panel == null);
		}

		[Fact]
		public void RewardPanelsGrantOnceTimesTheRate()
		{
			InProcess.StartGame();
			foreach (UIID id in new[] { UIID.RewardPanel, UIID.WheelRewardPanel })
			{
				// Claim grants the reward once; the cash is shown.
				long coins = Coins;
				// The panel opens with 100 coins and 0.5 cash to show.
				AbstractPanel panel = UI.OpenPanel(id, 100, 0.5f);
				Assert.True(panel.transform.Find("RewardCash").gameObject.activeSelf);
				Assert.Contains("0.5", Get<Text>(panel, "RewardCash/TxtRewardCash").text);
				// Two claims and the back key still add only 100.
				Click(panel, "BtnClaim");
				Click(panel, "BtnClaim");
				Input.PressKey(KeyCode.Escape);
				InProcess.Frames(0.5f);
				Assert.True(panel == null);
				Assert.Equal(coins + 100, Coins);

				// The multiply button (a rewarded ad) grants the reward times the rate.
				int rate = id == UIID.RewardPanel ? 3 : 2;
				// With rate 3 for RewardPanel, the gain so far is 100 + 150 × 3 = 550 over the
				// coins read at the top of this pass.
				panel = UI.OpenPanel(id, 150);
				Assert.Equal("x" + rate, Get<Text>(panel, "BtnMulti/TxtMulti").text);
				Click(panel, "BtnMulti");
				InProcess.Frames(0.5f);
				Assert.True(panel == null);
				Assert.Equal(coins + 100 + 150 * rate, Coins);

				// The back key claims.
				panel = UI.OpenPanel(id, 50);
				Input.PressKey(KeyCode.Escape);
				InProcess.Frames(0.5f);
				Assert.True(panel == null);
				// The back key pays the 50 without the rate, so the total gain is 150 + 150 ×
				// rate.
				Assert.Equal(coins + 150 + 150 * rate, Coins);
			}
		}

		[Fact]
		public void LevelBoxPrizeAdUnlocksTheHiddenBall()
		{
			InProcess.StartGame();
			BallData balls = DataClassHandler<GameData>.data.ballData;
			int before = balls.ballId;
			long coins = Coins;
			int id = balls.GetHiddenBallToUnlock();
			BallUnlockInfo info = balls.GetBallInfo(id);
			bool unlocked = info.unlock;

			// Closing grants nothing.
			AbstractPanel panel = UI.OpenPanel(UIID.LevelBoxPrizePanel, id);
			Assert.True(panel.transform.Find("Reward").gameObject.activeSelf);
			Click(panel, "BtnClose");
			InProcess.Frames(0.5f);
			Assert.True(panel == null);
			Assert.True(info.isHidden);
			Assert.Equal(before, balls.ballId);

			// The ad unlocks and selects the ball.
			panel = UI.OpenPanel(UIID.LevelBoxPrizePanel, id);
			Click(panel, "BtnDouble");
			InProcess.Frames(0.5f);
			Assert.True(panel == null);
			Assert.True(info.unlock && !info.isHidden);
			Assert.Equal(id, balls.ballId);
			// The ad grants the ball only, and the coins stay as they were.
			Assert.Equal(coins, Coins);

			// Put back for the other tests.
			info.unlock = unlocked;
			info.isHidden = true;
			balls.SetBallId(before);
		}

		[Fact]
		public void RedeemCashAndIAPPanelsShowAndClose()
		{
			InProcess.StartGame();
			AbstractPanel panel = UI.OpenPanel(UIID.RedeemCashPanel);
			GameObject paypal = panel.transform.Find("Paypal").gameObject;
			// The Paypal part is still up at 0.4 s and gone by 0.6 s.
			InProcess.Frames(0.4f);
			Assert.True(paypal.activeSelf);
			InProcess.Frames(0.2f);
			Assert.False(paypal.activeSelf);
			Click(panel, "BtnClose");
			InProcess.Frames(0.5f);
			Assert.True(panel == null);
			panel = UI.OpenPanel(UIID.RedeemCashPanel);
			Input.PressKey(KeyCode.Escape);
			InProcess.Frames(0.5f);
			Assert.True(panel == null);

			var iap = (IAPPanel)UI.OpenPanel(UIID.IAPPanel);
			iap.ChangeToggle(1);
			Assert.True(Get<Toggle>(iap, "ToggleMember").isOn);
			Click(iap, "BtnClose");
			InProcess.Frames(0.1f);
			Assert.True(iap == null);
		}

		[Fact]
		public void GuideWordsStepOnAndClose()
		{
			InProcess.StartGame();
			AbstractPanel panel = UI.OpenPanel(UIID.GuideWordsPanel);
			// Opening the guide alone stores 1 under ps_lottery_guide.
			Assert.Equal(1, PlayerPrefs.GetInt("ps_lottery_guide"));
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					// In round i, only step i is shown.
					Assert.Equal(i == j, panel.transform.Find("Step" + j).gameObject.activeSelf);
				}
				// A step's button or the mask moves on; the last step closes.
				Click(panel, i == 1 ? "BtnCloseMask" : "Step" + i + "/BtnOk");
			}
			InProcess.Frames(0.5f);
			Assert.True(panel == null);
		}

		[Fact]
		public void LoadingPanelFadesAndWaitingPanelSpins()
		{
			InProcess.StartGame();
			// Opened with 2 s, the mask fades in from 0: part way at 1 s, and full by 2.1 s.
			var loading = (LoadingPanel)UI.OpenPanel(UIID.LoadingPanel, 2f);
			Image mask = Get<Image>(loading, "ImgMask");
			Assert.Equal(0f, mask.color.a);
			InProcess.Frames(1f);
			Assert.InRange(mask.color.a, 0.1f, 0.9f);
			InProcess.Frames(1.1f);
			Assert.Equal(1f, mask.color.a);
			// CloseSelf(0.5f) fades the mask out, part way at 0.25 s, and the panel is destroyed
			// by 0.85 s.
			loading.CloseSelf(0.5f);
			InProcess.Frames(0.25f);
			Assert.InRange(mask.color.a, 0.01f, 0.99f);
			InProcess.Frames(0.6f);
			Assert.True(loading == null);

			// The spinner turns once every 5 s, on and on.
			AbstractPanel waiting = UI.OpenPanel(UIID.NetWaitingPanel);
			Transform spinner = waiting.transform.Find("ImgLoading");
			InProcess.Frames(1f);
			// After 1 s the spinner has turned past 10 degrees. Five seconds on, one whole turn
			// brings it back within a degree of the same angle.
			float angle = spinner.localEulerAngles.z;
			Assert.True(angle > 10f);
			InProcess.Frames(5f);
			Assert.InRange(spinner.localEulerAngles.z, angle - 1f, angle + 1f);
			UI.ClosePanelAsUIID(UIID.NetWaitingPanel);
			InProcess.Frames(0.1f);
			Assert.True(waiting == null);
		}
	}
}

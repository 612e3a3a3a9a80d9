// Tests the rules that the game's jobs rest on: coins, levels, camera, balls, targets, cannons, level pass and skip, bonus.
namespace SydaTia.Tests
{
	using System;
	using EZCameraShake;
	using HedgehogTeam.EasyTouch;
	using Ixberex;
	using Newtonsoft.Json;
	using SydaTia.Game;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;
	using Object = UnityEngine.Object;

	[Collection("engine")]
	public class GameRuleTests
	{
		private const float FRAME = 1f / 60f;

		[Fact]
		public void CoinsAddClampAtZeroAndRefuseUncoveredSpends()
		{
			InProcess.Frames(FRAME);
			var data = JsonConvert.DeserializeObject<GameData>("{\"strCoins\":\"100\"}");
			data.GetCoins();
			data.AddGoldCount(25);
			Assert.Equal("125", data.GetCoins().ToString());
			Assert.Equal("125", data.strCoins);
			data.AddGoldCount(-200);
			Assert.Equal("0", data.GetCoins().ToString());
			Assert.Equal("0", data.strCoins);

			// The wallet spends what the coins cover, down to zero, and refuses one coin more.
			var save = DataClassHandler<GameData>.data;
			PlayerInfoMgr.AddCoins(30);
			int coins = int.Parse(save.strCoins);
			Assert.False(PlayerInfoMgr.AddCoins(-coins - 1));
			Assert.Equal(coins.ToString(), PlayerInfoMgr.playerCoins.ToString());
			Assert.True(PlayerInfoMgr.AddCoins(-coins));
			Assert.Equal("0", save.strCoins);
			PlayerInfoMgr.AddCoins(coins - 30);
		}

		[Fact]
		public void LevelWrapsToTheFirstAfterTheLast()
		{
			InProcess.Frames(FRAME);
			int count = TDLevelArrangeTable.count;
			var level = new LevelData { currentLvl = count - 2 };
			level.ProgressLvl();
			Assert.Equal(count - 1, (int)level.currentLvl);
			level.ProgressLvl();
			Assert.Equal(0, (int)level.currentLvl);
		}

		[Fact]
		public void CameraWidensOnlyOnScreensTallerThan16By9AndShakesAsAsked()
		{
			InProcess.LoadScene("Test");
			var camMgr = new GameObject("GameCamMgr");
			var camObj = new GameObject("Main Camera");
			camObj.transform.SetParent(camMgr.transform, false);
			var cam = camObj.AddComponent<Camera>();
			cam.orthographicSize = 5;
			camObj.AddComponent<CameraShaker>();
			camMgr.AddComponent<GameCamMgr>();
			int width = Screen.width, height = Screen.height;
			try
			{
				Screen.width = 1080;
				Screen.height = 1920;
				TMonoSingleton<GameCamMgr>.S.AdjustCamSize();
				Assert.Equal(5f, cam.orthographicSize);
				Screen.height = 2340;
				TMonoSingleton<GameCamMgr>.S.AdjustCamSize();
				TMonoSingleton<GameCamMgr>.S.AdjustCamSize();
				Assert.Equal(5f * (2340f / 1080f) / 1.778f, cam.orthographicSize, 3);

				// A shake started again takes the new strength: magnitude 1 moves the camera up to 0.15 high, not 0.015.
				TMonoSingleton<GameCamMgr>.S.StartShakeCam(0.1f, 5f, 0f);
				TMonoSingleton<GameCamMgr>.S.StopShakeCam(0f);
				TMonoSingleton<GameCamMgr>.S.StartShakeCam(1f, 5f, 0f);
				float high = 0f;
				for (int i = 0; i < 120; i++)
				{
					InProcess.Frames(FRAME);
					high = Math.Max(high, Math.Abs(camObj.transform.localPosition.y));
				}
				Assert.InRange(high, 0.05f, 0.15f);
			}
			finally
			{
				Screen.width = width;
				Screen.height = height;
			}
		}

		[Fact]
		public void LoadedBallsGainTheTableRowsTheyLack()
		{
			InProcess.Frames(FRAME);
			// Ball 0 saved locked though it is free, ball 2 twice: the first entry wins.
			var data = JsonConvert.DeserializeObject<GameData>("{\"levelData\":{},\"ballData\":{\"lstBalls\":["
				+ "{\"id\":0,\"unlock\":false},{\"id\":2,\"unlock\":true},{\"id\":2,\"unlock\":false}]}}");
			data.OnDataLoadFinish();
			BallData balls = data.ballData;
			Assert.Equal(TDBallTable.count, balls.GetDictBalls().Count);
			Assert.Equal(TDBallTable.count + 1, balls.lstBalls.Count);
			Assert.False(balls.GetBallInfo(0).unlock);
			Assert.True(balls.GetBallInfo(2).unlock);
			Assert.False(balls.GetBallInfo(1).unlock);
			Assert.True(balls.GetBallInfo(8).isHidden && !balls.GetBallInfo(7).isHidden);
			balls.InitBalls();
			Assert.Equal(TDBallTable.count + 1, balls.lstBalls.Count);
		}

		[Fact]
		public void TargetSplitsItsHpOverLayersAndPassesOnce()
		{
			var targets = Level2().GetComponentsInChildren<TargetBase>();
			TargetBase target = targets[0], other = targets[1];
			var box = ((GameObject)Object.Instantiate(Resources.Load("p_BoxPrize"))).GetComponent<BoxPrizeChecker>();
			// The level's target, its box let go, set anew: 14 hp over three layers of at most 4: 4, 4 and the rest, 6, on the last.
			target.ShowBox(false);
			target.SetInitial(14, 4, Color.grey, Color.yellow);
			target.SetBox(box);
			var layers = target.GetComponentsInChildren<BingoChecker>();
			var otherLayer = other.GetComponentInChildren<BingoChecker>();
			int passes = 0;
			OnEvent onPass = (key, args) => passes += args[0] == (object)target ? 1 : 100;
			EventSystem.S.Register(EventID.OnTargetPass, onPass);
			try
			{
				Hit(layers[0], 3);
				Hit(otherLayer, 5);
				Assert.True(layers[0].gameObject.activeSelf);
				Hit(layers[0], 1);
				Assert.False(layers[0].gameObject.activeSelf);
				Hit(layers[1], 4);
				Assert.False(layers[1].gameObject.activeSelf);
				Hit(layers[2], 5);
				Assert.Equal(0, passes);
				Assert.True(box.Showing);
				Hit(layers[2], 1);
				Assert.Equal(1, passes);
				Hit(layers[2], 3);
				Assert.Equal(1, passes);
				InProcess.Frames(0.5f);
				Assert.False(box.Showing);
				// Once its open sequence is over, the box shows again at full size and on its spot.
				InProcess.Frames(1.5f);
				target.SetBox(box);
				Transform body = box.transform.Find("Spin/Body");
				Assert.Equal(Vector3.one, body.localScale);
				Assert.Equal(Vector3.zero, body.localPosition);

				// SetInitial starts over; 3 hp fill only the first layer and pass at its break.
				target.SetInitial(3, 4, Color.grey, Color.yellow);
				Hit(layers[2], 2);
				Assert.Equal(1, passes);
				Hit(layers[2], 1);
				Assert.Equal(2, passes);
				other.CleanCurrent();
				InProcess.Frames(0.5f);
			}
			finally
			{
				EventSystem.S.UnRegister(EventID.OnTargetPass, onPass);
			}
		}

		[Fact]
		public void CannonIsEmptyOnceItsShotsAndBallsAreGone()
		{
			var level = Level2();
			var cannons = level.GetComponentsInChildren<CannonBase>();
			var cannon = cannons[0];
			// Turned from the targets, so their balls fly their whole life.
			Array.ForEach(cannons, c => c.transform.localEulerAngles = new Vector3(0, 180, 0));
			int empties = 0;
			OnEvent onEmpty = (key, args) => empties += args[0] == (object)cannon ? 1 : 0;
			EventSystem.S.Register(EventID.OnBulletEmpty, onEmpty);
			try
			{
				// With a shot left, the 3 s check finds nothing.
				cannon.SetHp(1);
				InProcess.Frames(3.1f);
				Assert.Equal(0, empties);
				Touch();
				Assert.Equal("0", cannon.GetComponentInChildren<TextMeshPro>().text);
				// No shots left, but the ball still flies.
				InProcess.Frames(0.2f);
				Touch();
				Assert.Equal(0, empties);
				Assert.False(cannon.CtrlLock);
				// The ball is gone: a press (or the next check) reports empty once and locks the cannon; the other cannon still shoots.
				InProcess.Frames(3.5f);
				Touch();
				Assert.Equal(1, empties);
				Assert.True(cannon.CtrlLock);
				Assert.Null(Panel("SkipPanel"));
				InProcess.Frames(3.1f);
				Touch();
				Assert.Equal(1, empties);
			}
			finally
			{
				EventSystem.S.UnRegister(EventID.OnBulletEmpty, onEmpty);
				// Hands the targets' lives back to their pool.
				foreach (var target in level.GetComponentsInChildren<TargetBase>())
				{
					target.CleanCurrent();
				}
				InProcess.Frames(0.5f);
			}
		}

		[Fact]
		public void LevelSkipsWhenEveryCannonIsEmptyPassesWhenEveryTargetIsAndPaysItsBonusOnce()
		{
			var level = Level2();
			var save = DataClassHandler<GameData>.data;
			TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GamingPanel);
			var targets = level.GetComponentsInChildren<TargetBase>();
			var cannons = level.GetComponentsInChildren<CannonBase>();
			Assert.Equal(2, cannons.Length);
			int passes = 0, completes = 0;
			OnEvent onPass = (key, args) => passes++, onComplete = (key, args) => completes++;
			EventSystem.S.Register(EventID.OnLevelPass, onPass);
			EventSystem.S.Register(EventID.OnLevelComplete, onComplete);
			try
			{
				Touch();
				Assert.Equal("19", cannons[1].GetComponentInChildren<TextMeshPro>().text);

				// Each of the level's cannons counts once; the skip panel opens when all are empty.
				EventSystem.S.Send(EventID.OnBulletEmpty, cannons[0]);
				EventSystem.S.Send(EventID.OnBulletEmpty, cannons[0]);
				Assert.Null(Panel("SkipPanel"));
				EventSystem.S.Send(EventID.OnBulletEmpty, cannons[1]);
				Assert.NotNull(Panel("SkipPanel"));
				TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.SkipPanel);
				InProcess.Frames(FRAME);

				// A supply refills and unlocks every cannon, and the empty count starts over.
				cannons[0].CtrlLock = true;
				EventSystem.S.Send(EventID.OnBulletSupply);
				Assert.False(cannons[0].CtrlLock);
				Assert.Equal("20", cannons[1].GetComponentInChildren<TextMeshPro>().text);
				EventSystem.S.Send(EventID.OnBulletEmpty, cannons[0]);
				Assert.Null(Panel("SkipPanel"));

				// One target down, even reported twice, is not the level.
				Pass(targets[0]);
				EventSystem.S.Send(EventID.OnTargetPass, targets[0]);
				Assert.Equal(0, passes);
				Pass(targets[1]);
				Assert.Equal(1, passes);
				Assert.True(cannons[0].CtrlLock && cannons[1].CtrlLock);
				// Every cannon empty after the pass: the level is won, so no skip.
				EventSystem.S.Send(EventID.OnBulletEmpty, cannons[1]);
				Assert.Null(Panel("SkipPanel"));
				// The bonus opens 1.5 s after the pass; by 2 s the lives the targets let go are back in their pool.
				InProcess.Frames(2f);
				var bonus = Panel("LevelBonusPanel");
				Assert.NotNull(bonus);

				// Claim, claim again, the ad's double and the back key pay once.
				int coins = int.Parse(save.strCoins);
				Click(bonus, "BtnClaim");
				Click(bonus, "BtnClaim");
				Click(bonus, "BtnDouble");
				Input.PressKey(KeyCode.Escape);
				InProcess.Frames(0.5f);
				Assert.Equal((coins + 80).ToString(), save.strCoins);
				Assert.Equal(1, completes);
				Assert.Null(Panel("LevelBonusPanel"));
				Assert.Equal(2, (int)save.levelData.currentLvl);
				var next = GameObject.Find("Level_03(Clone)");
				Assert.NotNull(next);
				// Hands the next level's target life back to its pool.
				next.GetComponentInChildren<TargetBase>().CleanCurrent();
				InProcess.Frames(0.5f);
			}
			finally
			{
				EventSystem.S.UnRegister(EventID.OnLevelPass, onPass);
				EventSystem.S.UnRegister(EventID.OnLevelComplete, onComplete);
			}
		}

		#region Helpers

		// The started game in a cleared scene at level 2 (two cannons, two targets) as the game builds it: level 1 started,
		// then claimed, so that level 2 is built anew even if its prefab was the last one loaded.
		private static GameObject Level2()
		{
			InProcess.StartGame();
			InProcess.LoadScene("Test");
			new GameObject("EasyTouch").AddComponent<EasyTouch>();
			DataClassHandler<GameData>.data.levelData.currentLvl = 0;
			TSingleton<LevelMgr>.S.StartLevel();
			EventSystem.S.Send(EventID.OnLevelComplete, true);
			return GameObject.Find("Level_02(Clone)");
		}

		// Hits as a ball hitting the layer reports it.
		private static void Hit(BingoChecker layer, int times)
		{
			for (int i = 0; i < times; i++)
			{
				EventSystem.S.Send(EventID.OnCheckerHit, layer);
			}
		}

		// Hits the target's bottom layer until the target reports its pass.
		private static void Pass(TargetBase target)
		{
			bool passed = false;
			OnEvent onPass = (key, args) => passed |= args[0] == (object)target;
			EventSystem.S.Register(EventID.OnTargetPass, onPass);
			var layer = target.GetComponentInChildren<BingoChecker>();
			for (int i = 0; i < 50 && !passed; i++)
			{
				Hit(layer, 1);
			}
			EventSystem.S.UnRegister(EventID.OnTargetPass, onPass);
			Assert.True(passed);
		}

		// A press on the play field, released a frame later.
		private static void Touch()
		{
			Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			Input.SetMouseButton(true);
			InProcess.Frames(FRAME);
			Input.SetMouseButton(false);
			InProcess.Frames(FRAME);
		}

		private static GameObject Panel(string name)
		{
			return GameObject.Find("UIRoot/" + name);
		}

		private static void Click(GameObject panel, string path)
		{
			panel.transform.Find(path).GetComponent<Button>().onClick.Invoke();
		}

		#endregion
	}
}

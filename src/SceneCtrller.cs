/*
 * Level component that builds the playfield for the current level and tracks win and stuck states.
 * OnLevelPoolInited registers pools for the ball prefabs and the mobile cannon. OnLevelStart
 * instantiates the configured level prefab, collects its targets and walls, puts a pooled cannon
 * on each CannonSet and applies the config. Handlers registered in the constructor count passed
 * targets and empty cannons: all targets passed wins the level, and all cannons empty first opens
 * the skip panel. The reset, clean and over hooks undo this state.
 */
namespace SydaTia.Game
{
	using System;
	using System.Collections.Generic;
	using Ixberex;
	using UnityEngine;

	public class SceneCtrller : LevelComponent
	{
		private List<CannonBase> m_Cannons;
		private List<TargetBase> m_Targets;
		/// <summary>
		/// Both lists act as sets through Contains checks, and their counts are compared with the
		/// full cannon and target lists.
		/// </summary>
		private readonly List<CannonBase> m_EmptyCannons = new List<CannonBase>();
		private readonly List<TargetBase> m_PassedTargets = new List<TargetBase>();
		private List<WallBase> m_Walls = new List<WallBase>();
		private GameObject m_ObjLevel;
		private string m_LastLevelName;

		public SceneCtrller()
		{
			// Registered once per instance, at construction rather than in a level hook.
			TSingleton<EventSystem>.S.Register(EventID.OnTargetPass, OnTargetPass);
			TSingleton<EventSystem>.S.Register(EventID.OnBulletSupply, OnBulletSupply);
			TSingleton<EventSystem>.S.Register(EventID.OnBulletEmpty, OnBulletEmpty);
		}

		public override void OnLevelInit()
		{
			base.OnLevelInit();
			if (m_Loader == null) m_Loader = ResLoader.Allocate(GetType().Name);
		}

		public override void OnLevelPoolInited()
		{
			var obj = m_Loader.LoadSync("p_CannonBall") as GameObject;
			// Nine ball pools are created with the same arguments; the cannon pool below uses 3
			// and 1 instead.
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonBall", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonBear") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonBear", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonBug") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonBug", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonChick") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonChick", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonMacaroon") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonMacaroon", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonMarble") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonMarble", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonMelon") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonMelon", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonPumpkin") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonPumpkin", obj, 40, 3);
			obj = m_Loader.LoadSync("p_CannonSushi") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_CannonSushi", obj, 40, 3);
			
			var cannonMobile = m_Loader.LoadSync("p_cannonMobile") as GameObject;
			TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_cannonMobile", cannonMobile, 3, 1);
		}

		public override void OnLevelStart()
		{
			base.OnLevelStart();
			// The level index picks an arrangement entry, and its realId names the config in
			// TDLevelTable; a missing entry in either table logs an error and leaves the current
			// level as it is.
			var arrange = TDLevelArrangeTable.GetData((int)DataClassHandler<GameData>.data.levelData.currentLvl);
			if (arrange == null)
			{
				Log.e("level arrange missing");
				return;
			}
			if (!TDLevelTable.DictByName.ContainsKey(arrange.realId))
			{
				Log.e("level missing");
				return;
			}
			var conf = TDLevelTable.DictByName[arrange.realId];
			
			// A level whose prefab matches the last one is not rebuilt and sends no start event.
			// The event carries the level index plus one, so index 0 sends 1.
			if (conf.prefabName != m_LastLevelName)
			{
				TSingleton<EventSystem>.S.Send(EventID.OnLevelStart,(int)DataClassHandler<GameData>.data.levelData.currentLvl+1);
				// Recycles the old level's cannons and clears the trackers before the new prefab
				// is instantiated.
				CleanLevel();
				var obj = m_Loader.LoadSync(conf.prefabName);
				m_ObjLevel = GameObject.Instantiate(obj, TMonoSingleton<GameplayMgr>.S.trsRootEntity) as GameObject;
				m_ObjLevel.transform.position = Vector3.zero;
				m_ObjLevel.transform.localEulerAngles = Vector3.zero;
				m_LastLevelName = conf.prefabName;
				if (m_ObjLevel != null)
				{
					m_Targets =new List<TargetBase>(m_ObjLevel.GetComponentsInChildren<TargetBase>());
					m_Walls =new List<WallBase>(m_ObjLevel.GetComponentsInChildren<WallBase>());

					LoadRealCannons();
					SetCannonParams(conf);
				}
			}
		}

		private void LoadRealCannons()
		{
			// Each CannonSet gets one pooled cannon with a local identity pose. If the pool
			// returns null, that set gets no cannon, so m_Cannons can be shorter than the set
			// count.
			var cannonSets = new List<CannonSet>(m_ObjLevel.GetComponentsInChildren<CannonSet>());
			m_Cannons = new List<CannonBase>();
			for (int i = 0; i < cannonSets.Count; i++)
			{
				var cannon = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("p_cannonMobile");
				if (cannon != null)
				{
					cannon.transform.parent = cannonSets[i].transform;
					cannon.transform.localPosition = Vector3.zero;
					cannon.transform.localScale = Vector3.one;
					cannon.transform.localEulerAngles = Vector3.zero;
					m_Cannons.Add(cannon.GetComponent<CannonBase>());
				}
			}
		}

		public void SetCannonParams(TDLevel conf)
		{
			// Each target gets a new box instance under the gameplay root, and the config's bottom
			// and top colours are converted from hex.
			var boxPrefab = m_Loader.LoadSync("p_BoxPrize");
			if (m_Cannons != null && m_Targets != null)
			{
				m_Targets.ForEach(p =>
				{
					p.SetInitial(conf.totalHp, conf.maxLayerHp, conf.colorBottom.HexToColor(), conf.colorTop.HexToColor());
					p.ShowLife(true, false);
					var boxPrize = GameObject.Instantiate(boxPrefab, TMonoSingleton<GameplayMgr>.S.trsRootEntity) as GameObject;
					p.SetBox(boxPrize.GetComponent<BoxPrizeChecker>());
				});

				m_Cannons.ForEach(p =>
				{
					p.SetHp(conf.cannonHp);
					p.CtrlLock = false;
				});
			}
		}

		private void OnTargetPass(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				var target = (TargetBase)param[0];
				// Duplicates are ignored, so a target that passes twice still counts once and
				// the level passes once.
				if (target == null || m_PassedTargets.Contains(target))
				{
					return;
				}
				m_PassedTargets.Add(target);

				// The level passes only when every distinct target has passed; the list keeps
				// them until the level is cleaned or reset, so the skip check sees the win.
				if (m_PassedTargets.Count == m_Targets.Count)
				{
					TSingleton<EventSystem>.S.Send(EventID.OnLevelPass);
					// The coroutine runs on GameplayMgr; after 1.5 seconds it clears each target's
					// current state and opens the bonus panel.
					TMonoSingleton<GameplayMgr>.S.StartCoroutine(CompleteLevel(1.5f));
				}
			}
		}

		private void OnBulletSupply(int key, params object[] param)
		{
			// A refill resets and unlocks every cannon and empties the tracker, so the skip check
			// counts from zero again.
			if (m_Cannons != null) m_Cannons.ForEach(p =>
			{
				p.ResetCurrent();
				p.CtrlLock = false;
			});
			m_EmptyCannons.Clear();
		}

		private void OnBulletEmpty(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				var cannon = (CannonBase)param[0];
				if (cannon != null && !m_EmptyCannons.Contains(cannon))
				{
					m_EmptyCannons.Add(cannon);
				}

				// The skip panel needs an unwon level and every cannon reported empty. With 3
				// cannons, two reports open nothing and the third opens it; repeat reports from
				// one cannon are not counted.
				if (m_PassedTargets.Count != m_Targets.Count && m_EmptyCannons.Count == m_Cannons.Count)
				{
					TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.SkipPanel);
				}
			}
		}

		

		public override void OnLevelClean()
		{
			base.OnLevelClean();

			CleanLevel();
		}

		public override void OnLevelOver()
		{
			base.OnLevelOver();
			// Hides each target's life display and box while the level object stays in place.
			m_Targets.ForEach(p =>
			{
				p.ShowLife(false, false);
				p.ShowBox(false);
			});
		}

		public override void OnLevelReset()
		{
			base.OnLevelReset();
			// Reset keeps the instantiated level and returns targets, cannons and walls to their
			// start, recycling each cannon's balls. The trackers are cleared so the win and skip
			// checks start over.
			if (m_Cannons != null && m_Targets != null)
			{
				m_Targets.ForEach(p => { p.ResetCurrent(); });
				m_Cannons.ForEach(p =>
				{
					p.ResetCurrent();
					p.RecycleBalls();
					p.CtrlLock = false;
				});
			}

			m_PassedTargets.Clear();
			m_EmptyCannons.Clear();
			m_Walls.ForEach(p => p.ResetParams());
		}

		/// <summary>
		/// Clearing m_LastLevelName makes the next OnLevelStart rebuild even when the prefab is the
		/// same one.
		/// </summary>
		void CleanLevel()
		{
			if (m_ObjLevel != null)
			{
				GameObject.Destroy(m_ObjLevel);
				m_LastLevelName = null;
				m_ObjLevel = null;
			}
			CleanBalls();
			m_PassedTargets.Clear();
			m_EmptyCannons.Clear();
			m_Walls.Clear();
		}

		/// <summary>
		/// Each cannon's balls are recycled before the cannon goes back to its pool, and then the
		/// list is emptied.
		/// </summary>
		void CleanBalls()
		{
			if (m_Cannons != null)
			{
				m_Cannons.ForEach(p =>
				{
					p.RecycleBalls();
					TMonoSingleton<GameObjectPoolMgr>.S.Recycle(p.gameObject);
				});
				m_Cannons.Clear();
			}
		}

		public override void OnLevelPass()
		{
			base.OnLevelPass();
			// Sets CtrlLock on every cannon; OnBulletSupply and OnLevelReset clear it again.
			if (m_Cannons != null) m_Cannons.ForEach(p => p.CtrlLock = true);
		}

		System.Collections.IEnumerator CompleteLevel(float sec)
		{
			yield return new WaitForSeconds(sec);
			if (m_Targets != null) m_Targets.ForEach(p => { p.CleanCurrent(); });
			TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LevelBonusPanel);
		}
	}
}

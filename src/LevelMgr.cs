using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Owns the level components and drives their hooks through the level's life.
	/// </summary>
	public class LevelMgr : TSingleton<LevelMgr>
	{
		private List<LevelComponent> m_Components;

		#region Public

		public void Init()
		{
			if (m_Components != null) return;
			m_Components = new List<LevelComponent> { new SceneCtrller(), new GroundCtrller() };
			m_Components.ForEach(p => p.OnLevelInit());

			TSingleton<EventSystem>.S.Register(EventID.OnLevelPass, OnLevelPass);
			TSingleton<EventSystem>.S.Register(EventID.OnLevelComplete, OnLevelComplete);
		}

		public void InitLevelPool()
		{
			ForEach(p => p.OnLevelPoolInited());
		}

		public void StartLevel()
		{
			ForEach(p => p.OnLevelStart());
		}

		public void Tick(float deltaTime)
		{
			ForEach(p => p.OnLevelTick(deltaTime));
		}

		#endregion

		#region Events

		private void OnLevelPass(int key, params object[] param)
		{
			ForEach(p => p.OnLevelPass());
		}

		/// <summary>
		/// true: the bonus was claimed, so the next level starts; false: the same level is reset.
		/// </summary>
		private void OnLevelComplete(int key, params object[] param)
		{
			bool passed = param != null && param.Length > 0 && param[0] is bool && (bool)param[0];
			if (passed)
			{
				ForEach(p => p.OnLevelOver());
				DataClassHandler<GameData>.data.levelData.ProgressLvl();
				ForEach(p => p.OnLevelClean());
				StartLevel();
			}
			else
			{
				ForEach(p => p.OnLevelReset());
			}
		}

		#endregion

		private void ForEach(System.Action<LevelComponent> action)
		{
			if (m_Components != null) m_Components.ForEach(action);
		}
	}
}

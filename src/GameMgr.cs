using System;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// Starts the game once the app is set up: tables, save data, panel prefabs, then gameplay.
	/// </summary>
	public class GameMgr : TMonoSingleton<GameMgr>
	{
		public void InitGameMgr()
		{
			// Tables first: the save data fills its ball list from the ball table.
			TDTable.LoadAll();

			var data = DataClassHandler<GameData>.data;
			Log.i("GameData ready, level {0}", (int)data.levelData.currentLvl + 1);

			RegisterPanels();

			TMonoSingleton<GameplayMgr>.S.InitGameplay();
		}

		private void RegisterPanels()
		{
			foreach (UIID id in Enum.GetValues(typeof(UIID)))
			{
				// The logo is part of the start scene, not a prefab.
				if (id == UIID.LogoPanel) continue;
				TMonoSingleton<UIMgr>.S.RegisterPanel(id, "UI/" + id);
			}
		}
	}
}

/*
 * Reads the SceneGround table on first use; dataList gives its rows in file order, or an empty
 * list when missing.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public static class TDSceneGroundTable
	{
		private static List<TDSceneGround> m_DataList;

		public static List<TDSceneGround> dataList
		{
			get
			{
				Load();
				return m_DataList;
			}
		}

		public static void Load()
		{
			if (m_DataList == null) m_DataList = TDTable.Read<TDSceneGround>("SceneGround");
		}
	}
}

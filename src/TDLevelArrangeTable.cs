/*
 * Reads the LevelArrange table on first use into a list of level-order steps, read by zero-based
 * index.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public static class TDLevelArrangeTable
	{
		private static List<TDLevelArrange> m_DataList;

		public static int count
		{
			get
			{
				Load();
				return m_DataList.Count;
			}
		}

		public static void Load()
		{
			if (m_DataList == null) m_DataList = TDTable.Read<TDLevelArrange>("LevelArrange");
		}

		/// <summary>
		/// The row at a zero-based index, or null.
		/// </summary>
		public static TDLevelArrange GetData(int index)
		{
			Load();
			// An index of -1 or count gives null, not an exception.
			return index >= 0 && index < m_DataList.Count ? m_DataList[index] : null;
		}
	}
}

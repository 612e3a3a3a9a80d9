/*
 * Reads the Ball table on first use of any member into a list in file order and a dictionary by
 * id.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public static class TDBallTable
	{
		private static List<TDBall> m_DataList;
		private static Dictionary<int, TDBall> m_DataDict;

		public static List<TDBall> dataList
		{
			get
			{
				Load();
				return m_DataList;
			}
		}

		public static int count
		{
			get { return dataList.Count; }
		}

		public static void Load()
		{
			if (m_DataList != null) return;
			m_DataList = TDTable.Read<TDBall>("Ball");
			m_DataDict = new Dictionary<int, TDBall>();
			// A repeated id keeps its last row in the dictionary; the list keeps both.
			m_DataList.ForEach(p => m_DataDict[p.id] = p);
		}

		/// <summary>
		/// The row with that id, or null.
		/// </summary>
		public static TDBall GetData(int id)
		{
			Load();
			TDBall data;
			return m_DataDict.TryGetValue(id, out data) ? data : null;
		}
	}
}

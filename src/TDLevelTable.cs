/*
 * Reads the Level table on first use into a dictionary keyed by row id.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public static class TDLevelTable
	{
		private static Dictionary<string, TDLevel> m_DictByName;

		/// <summary>
		/// Rows keyed by id.
		/// </summary>
		public static Dictionary<string, TDLevel> DictByName
		{
			get
			{
				Load();
				return m_DictByName;
			}
		}

		public static void Load()
		{
			if (m_DictByName != null) return;
			m_DictByName = new Dictionary<string, TDLevel>();
			// Rows without an id are skipped; a repeated id keeps its last row.
			TDTable.Read<TDLevel>("Level").ForEach(p => { if (p.id != null) m_DictByName[p.id] = p; });
		}
	}
}

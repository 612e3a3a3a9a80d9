/*
 * Reads the Purchase table on first use into a dictionary by product id, for lookups by GetData.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public static class TDPurchaseTable
	{
		private static Dictionary<string, TDPurchase> m_DataDict;

		public static void Load()
		{
			if (m_DataDict != null) return;
			m_DataDict = new Dictionary<string, TDPurchase>();
			TDTable.Read<TDPurchase>("Purchase").ForEach(p => { if (p.id != null) m_DataDict[p.id] = p; });
		}

		/// <summary>
		/// The item with that id, or null.
		/// </summary>
		public static TDPurchase GetData(string id)
		{
			Load();
			TDPurchase data;
			// The null check comes first, since TryGetValue throws on a null key.
			return id != null && m_DataDict.TryGetValue(id, out data) ? data : null;
		}
	}
}

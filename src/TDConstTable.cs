using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// Key/value constants; rows are {"key":..., "value":...}.
	/// </summary>
	public static class TDConstTable
	{
		private static Dictionary<string, string> m_Dict;

		public static void Load()
		{
			if (m_Dict != null) return;
			m_Dict = new Dictionary<string, string>();
			TDTable.Read<Dictionary<string, string>>("Const").ForEach(p =>
			{
				string key;
				string value;
				if (p.TryGetValue("key", out key) && key != null)
				{
					p.TryGetValue("value", out value);
					m_Dict[key] = value;
				}
			});
		}

		/// <summary>
		/// The value stored under key.ToString(), or defaultValue.
		/// </summary>
		public static string QueryString<T>(T key, string defaultValue = null)
		{
			Load();
			string value;
			return m_Dict.TryGetValue(key.ToString(), out value) ? value : defaultValue;
		}
	}
}

using System.Collections.Generic;
using Ixberex;
using Newtonsoft.Json;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// Reads the config tables: Resources/Config/&lt;name&gt;, a JSON array of rows keyed by column name.
	/// </summary>
	public static class TDTable
	{
		/// <summary>
		/// Loads every table now, so a missing one is reported at start-up.
		/// </summary>
		public static void LoadAll()
		{
			TDBallTable.Load();
			TDLevelTable.Load();
			TDLevelArrangeTable.Load();
			TDSceneGroundTable.Load();
			TDConstTable.Load();
			TDPurchaseTable.Load();
		}

		public static List<T> Read<T>(string name)
		{
			var asset = Resources.Load<TextAsset>("Config/" + name);
			if (asset == null)
			{
				Log.e("Table missing: Config/{0}", name);
				return new List<T>();
			}
			return JsonConvert.DeserializeObject<List<T>>(asset.text) ?? new List<T>();
		}
	}
}

using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Loads T from "persistentDataPath/T.json" (Newtonsoft JSON) on first use, or starts it empty
	/// and saves it; Save writes it back.
	/// </summary>
	public static class DataClassHandler<T> where T : IDataClass, new()
	{
		private static T s_Data;

		public static T data
		{
			get
			{
				if (s_Data == null)
				{
					Load();
				}
				return s_Data;
			}
		}

		private static string filePath
		{
			get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
		}

		/// <summary>
		/// Writes the data; unless force, only when it changed since the last save.
		/// </summary>
		public static void Save(bool force)
		{
			if (s_Data == null)
			{
				return;
			}
			DataDirtyRecorder recorder = s_Data.dirtyRecorder;
			if (!force && recorder != null && !recorder.isDirty)
			{
				return;
			}

			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(filePath, JsonConvert.SerializeObject(s_Data, Formatting.Indented));
			if (recorder != null)
			{
				recorder.ClearDirty();
			}
		}

		private static void Load()
		{
			if (File.Exists(filePath))
			{
				s_Data = JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
				s_Data.OnDataLoadFinish();
				return;
			}

			s_Data = new T();
			s_Data.InitWithEmptyData();
			s_Data.OnDataLoadFinish();
			Save(true);
		}
	}
}

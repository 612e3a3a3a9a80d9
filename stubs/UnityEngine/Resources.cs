// Stand-in for UnityEngine.Resources (Unity engine): prefabs and text read from Resources/<path>.json beside the program.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		// The prefab at path: an inactive template outside the scene (cached), or null if there is no file.
		public static Object Load(string path)
		{
			return Load(path, false);
		}

		// A TextAsset holds the file's raw text; any other type is Load(path) as T.
		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T) == typeof(TextAsset)) as T;
		}

		private static Object Load(string path, bool asText)
		{
			string key = (asText ? "text:" : "prefab:") + path;
			if (!s_Cache.TryGetValue(key, out Object asset))
			{
				string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".json");
				if (!File.Exists(file))
				{
					return null;
				}
				string text = File.ReadAllText(file);
				asset = asText ? new TextAsset(text) { name = Path.GetFileName(path) } : PrefabLoader.Read(text, Path.GetFileName(path));
				s_Cache[key] = asset;
			}
			return asset;
		}
	}
}

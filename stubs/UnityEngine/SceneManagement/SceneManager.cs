// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): one scene, a list of root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly List<Transform> s_Roots = new List<Transform>();
		private static string s_Name = "";

		public static Scene GetActiveScene() => new Scene(s_Name);

		// Destroys every root object that is not DontDestroyOnLoad, then names the scene (there are no scene files).
		public static void LoadScene(string sceneName)
		{
			foreach (Transform root in s_Roots.ToArray())
			{
				if (!root.gameObject.m_DontDestroy)
				{
					PlayerLoop.DestroyNow(root.gameObject);
				}
			}
			s_Name = sceneName;
		}
	}
}

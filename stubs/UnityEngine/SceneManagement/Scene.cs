// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): the active scene's name and root objects.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name)
		{
			this.name = name;
		}

		public string name { get; }

		public GameObject[] GetRootGameObjects() => SceneManager.s_Roots.ConvertAll(t => t.gameObject).ToArray();
	}
}

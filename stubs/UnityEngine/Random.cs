// Stand-in for UnityEngine.Random (Unity engine): ranges from System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		// max is exclusive for ints, as in Unity.
		public static int Range(int min, int max) => max > min ? s_Random.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);
	}
}

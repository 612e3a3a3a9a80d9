namespace Ixberex
{
	/// <summary>
	/// Random numbers from UnityEngine.Random.
	/// </summary>
	public static class RandomHelper
	{
		// min inclusive, max exclusive.
		public static int Range(int min, int max)
		{
			return UnityEngine.Random.Range(min, max);
		}

		// min and max inclusive.
		public static float Range(float min, float max)
		{
			return UnityEngine.Random.Range(min, max);
		}
	}
}

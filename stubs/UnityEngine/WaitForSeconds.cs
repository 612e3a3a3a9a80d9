// Stand-in for UnityEngine.WaitForSeconds (Unity engine): a coroutine pause in game time.
namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}
}

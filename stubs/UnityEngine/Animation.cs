// Stand-in for UnityEngine.Animation (Unity engine): records the clip it is asked to play.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private string m_Clip;
		private bool m_Playing;

		public bool isPlaying => m_Playing;

		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

		public bool Play(string animation, PlayMode mode)
		{
			m_Clip = animation;
			m_Playing = true;
			return true;
		}

		public void Rewind(string name)
		{
		}
	}
}

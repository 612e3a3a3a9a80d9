using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Daily sign-in over a week of seven days.
	/// </summary>
	public class SignSystem : TSingleton<SignSystem>
	{
		private WeekSignState m_WeekSignState;

		public WeekSignState weekSignState
		{
			get
			{
				if (m_WeekSignState == null) m_WeekSignState = new WeekSignState();
				return m_WeekSignState;
			}
		}
	}
}

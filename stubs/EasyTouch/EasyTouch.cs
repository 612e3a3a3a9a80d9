// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): turns mouse button 0 into touch start, down and up events.
namespace HedgehogTeam.EasyTouch
{
	using UnityEngine;

	public class EasyTouch : MonoBehaviour
	{
		public delegate void TouchHandler(Gesture gesture);

		public static event TouchHandler On_TouchStart;
		// Each frame the touch is held after it started.
		public static event TouchHandler On_TouchDown;
		public static event TouchHandler On_TouchUp;

		// Only one EasyTouch raises the events.
		private static EasyTouch s_Current;

		private void Update()
		{
			if (s_Current != null && s_Current != this)
			{
				return;
			}
			s_Current = this;
			if (Input.GetMouseButtonDown(0))
			{
				Raise(On_TouchStart);
			}
			else if (Input.GetMouseButton(0))
			{
				Raise(On_TouchDown);
			}
			if (Input.GetMouseButtonUp(0))
			{
				Raise(On_TouchUp);
			}
		}

		private void Raise(TouchHandler handler)
		{
			if (handler != null)
			{
				handler(new Gesture());
			}
		}
	}
}

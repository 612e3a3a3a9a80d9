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
		private Vector2 m_LastPosition;

		private void Update()
		{
			if (s_Current != null && s_Current != this)
			{
				return;
			}
			s_Current = this;
			Vector3 mouse = Input.mousePosition;
			var position = new Vector2(mouse.x, mouse.y);
			if (Input.GetMouseButtonDown(0))
			{
				m_LastPosition = position;
				Raise(On_TouchStart, position);
			}
			else if (Input.GetMouseButton(0))
			{
				Raise(On_TouchDown, position);
			}
			if (Input.GetMouseButtonUp(0))
			{
				Raise(On_TouchUp, position);
			}
		}

		private void Raise(TouchHandler handler, Vector2 position)
		{
			var gesture = new Gesture { position = position, deltaPosition = position - m_LastPosition };
			m_LastPosition = position;
			if (handler != null)
			{
				handler(gesture);
			}
		}
	}
}

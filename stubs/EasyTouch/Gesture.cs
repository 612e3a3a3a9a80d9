// Stand-in for EasyTouch's Gesture (HedgehogTeam.EasyTouch): the touch an event reports.
namespace HedgehogTeam.EasyTouch
{
	using UnityEngine;

	public class Gesture
	{
		// Screen position and its change since the last frame.
		public Vector2 position;
		public Vector2 deltaPosition;
		// UI buttons are clicked directly by the host, so a touch is never over the UI.
		public bool isOverGui;

		public bool IsOverUIElement()
		{
			return false;
		}
	}
}

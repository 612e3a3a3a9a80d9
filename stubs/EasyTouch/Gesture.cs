// Stand-in for EasyTouch's Gesture (HedgehogTeam.EasyTouch): the touch an event reports.
namespace HedgehogTeam.EasyTouch
{
	using UnityEngine;

	public class Gesture
	{
		// UI buttons are clicked directly by the host, so a touch is never over the UI.
		public bool isOverGui;

		public bool IsOverUIElement()
		{
			return false;
		}
	}
}

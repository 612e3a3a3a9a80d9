// Stand-in for the ads SDK: the ad request builder; every ad is ready, a rewarded ad reports shown and rewarded at once, an interstitial is only logged.
using System;

namespace Ixberex
{
	/// <summary>
	/// Fluent ad request: a callback makes it a rewarded ad, none an interstitial.
	/// </summary>
	public class AdDisplayer
	{
		private string m_PlacementID;
		private Action<bool, bool, string> m_OnResult;
		private bool m_ForceShow;

		public static AdDisplayer Builder()
		{
			return new AdDisplayer();
		}

		#region Builder
		public AdDisplayer SetPlacementID(string placementID)
		{
			m_PlacementID = placementID;
			return this;
		}

		// (isShowSuccess, isRewardSuccess, rewardID)
		public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback)
		{
			m_OnResult = callback;
			return this;
		}

		public AdDisplayer SetForceShow(bool force)
		{
			m_ForceShow = force;
			return this;
		}
		#endregion

		public void Show(string tag)
		{
			if (m_OnResult == null)
			{
				Log.i("Ad interstitial " + m_PlacementID + " " + tag);
				return;
			}

			Log.i("Ad rewarded " + m_PlacementID + " " + tag + (m_ForceShow ? " (forced)" : ""));
			m_OnResult(true, true, m_PlacementID);
		}
	}
}

// Stand-in for the analytics SDK: events are logged, not sent.
using System;
using UnityEngine;

namespace Ixberex
{
	public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
	{
		public void CustomEvent(string eventId, string label = null)
		{
			Log.i("Analytics " + eventId + (label != null ? " " + label : ""));
		}

		/// <summary>
		/// Sent at most once a day (the day kept in PlayerPrefs).
		/// </summary>
		public void CustomEventDailySingle(string eventId)
		{
			string key = "DailyEvent_" + eventId;
			int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
			if (PlayerPrefs.GetInt(key, 0) != today)
			{
				PlayerPrefs.SetInt(key, today);
				CustomEvent(eventId);
			}
		}
	}
}

using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// A week of seven days from its first day; each day can be signed once. Kept in PlayerPrefs.
	/// </summary>
	public class WeekSignState
	{
		private const string KEY_WEEK_START = "sign_week_start";
		private const string KEY_LAST_INDEX = "sign_last_index";
		private const string KEY_LAST_DAY = "sign_last_day";
		private const int WEEK_DAYS = 7;

		#region State

		/// <summary>
		/// Today's day of the week (0-6) while it can still be signed, else -1.
		/// </summary>
		public int signAbleIndex
		{
			get { return isSignAble ? todayIndex : -1; }
		}

		public bool isSignAble
		{
			get { return PlayerPrefs.GetInt(KEY_LAST_DAY, -1) != GameExtensions.GetDayNumber(); }
		}

		/// <summary>
		/// The day of this week signed last, or -1.
		/// </summary>
		public int lastSignIndex
		{
			get
			{
				Refresh();
				return PlayerPrefs.GetInt(KEY_LAST_INDEX, -1);
			}
		}

		private int todayIndex
		{
			get
			{
				Refresh();
				return GameExtensions.GetDayNumber() - PlayerPrefs.GetInt(KEY_WEEK_START);
			}
		}

		#endregion

		/// <summary>
		/// Signs today, once.
		/// </summary>
		public void Sign()
		{
			if (!isSignAble) return;
			int index = todayIndex;
			PlayerPrefs.SetInt(KEY_LAST_INDEX, index);
			PlayerPrefs.SetInt(KEY_LAST_DAY, GameExtensions.GetDayNumber());
			Log.i("Signed day {0}", index + 1);
		}

		/// <summary>
		/// Starts a new week on first use and once seven days have gone by.
		/// </summary>
		private void Refresh()
		{
			int today = GameExtensions.GetDayNumber();
			int start = PlayerPrefs.GetInt(KEY_WEEK_START, -1);
			if (start < 0 || today < start || today - start >= WEEK_DAYS)
			{
				PlayerPrefs.SetInt(KEY_WEEK_START, today);
				PlayerPrefs.SetInt(KEY_LAST_INDEX, -1);
			}
		}
	}
}

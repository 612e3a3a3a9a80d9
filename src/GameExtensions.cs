using System;
using System.Collections;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// Game helpers and extension methods (also seen by SydaTia.Demo).
	/// </summary>
	public static class GameExtensions
	{
		private const string KEY_LAST_DAY = "LastPlayDay";

		#region Time

		/// <summary>
		/// True on the first call of each calendar day.
		/// </summary>
		public static bool CheckIsNewDay()
		{
			int today = GetDayNumber();
			if (PlayerPrefs.GetInt(KEY_LAST_DAY, -1) == today) return false;
			PlayerPrefs.SetInt(KEY_LAST_DAY, today);
			return true;
		}

		/// <summary>
		/// Milliseconds since 1970 (UTC), as a string.
		/// </summary>
		public static string GetTimeStamp()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
		}

		/// <summary>
		/// Today's local date as a day count since 1970.
		/// </summary>
		internal static int GetDayNumber()
		{
			return (int)(DateTime.Today - new DateTime(1970, 1, 1)).TotalDays;
		}

		#endregion

		#region Services

		/// <summary>
		/// Vibrates while vibration is on; there is no device here, so it is logged.
		/// </summary>
		public static void DoBuzz()
		{
			if (PlayerPrefs.GetInt(Define.BUZZ_STATE, 1) > 0) Log.i("Buzz");
		}

		public static bool IsAfNonOrganic()
		{
			return AttributionMgr.isNonOrganic;
		}

		public static bool IsRewardReady(string placementId)
		{
			return TSingleton<AdsMgr>.S.IsRewardReady(placementId);
		}

		public static void ShareGame()
		{
			SocialMgr.S.ShareTextWithURL("Such a Game!", "Such a Funny Game! Let's play!", "https://play.google.com/store/apps/details?id=com.example.puzzle");
		}

		public static Sprite FindSprite(ResLoader loader, string atlasName, string spriteName)
		{
			return loader == null ? null : loader.FindSprite(atlasName, spriteName);
		}

		#endregion

		#region Extensions

		/// <summary>
		/// Runs action after the given seconds, as a coroutine on mono.
		/// </summary>
		public static void CallWithDelay(this MonoBehaviour mono, Action action, float delaySeconds)
		{
			mono.StartCoroutine(DelayCall(action, delaySeconds));
		}

		private static IEnumerator DelayCall(Action action, float delaySeconds)
		{
			yield return new WaitForSeconds(delaySeconds);
			if (action != null) action();
		}

		/// <summary>
		/// "RRGGBB" or "RRGGBBAA" (a leading '#' is allowed); white if it can't be read.
		/// </summary>
		public static Color HexToColor(this string hex)
		{
			hex = hex == null ? string.Empty : hex.Trim().TrimStart('#');
			uint v;
			if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
			{
				Log.e("Bad hex colour: {0}", hex);
				return Color.white;
			}
			if (hex.Length == 6) v = (v << 8) | 0xFF;
			return new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
		}

		/// <summary>
		/// Turns t about the up axis to face direction on the ground plane.
		/// </summary>
		public static void LookAtXZ(this Transform t, Vector3 direction)
		{
			if (direction.x == 0 && direction.z == 0) return;
			float yaw = (float)(Math.Atan2(direction.x, direction.z) * 180.0 / Math.PI);
			t.eulerAngles = new Vector3(0, yaw, 0);
		}

		#endregion
	}
}

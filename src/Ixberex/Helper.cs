using System;
using UnityEngine;

namespace Ixberex
{
	public static class Helper
	{
		/// <summary>
		/// "RRGGBBAA" (or "RRGGBB", opaque) hex, with or without '#', to a Color.
		/// </summary>
		public static Color String2ColorHex(string hex)
		{
			hex = hex.TrimStart('#');
			float a = hex.Length >= 8 ? Channel(hex, 6) : 1f;
			return new Color(Channel(hex, 0), Channel(hex, 2), Channel(hex, 4), a);
		}

		private static float Channel(string hex, int index)
		{
			return Convert.ToInt32(hex.Substring(index, 2), 16) / 255f;
		}
	}
}

using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Logging through Debug; with args the message is a string.Format format.
	/// </summary>
	public static class Log
	{
		public static void i(object msg, params object[] args)
		{
			Debug.Log(Format(msg, args));
		}

		public static void e(object msg, params object[] args)
		{
			Debug.LogError(Format(msg, args));
		}

		private static object Format(object msg, object[] args)
		{
			return args != null && args.Length > 0 ? string.Format(msg + "", args) : msg;
		}
	}
}

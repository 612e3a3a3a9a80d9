using System;

namespace Ixberex
{
	/// <summary>
	/// Plain (non-MonoBehaviour) singleton, made on first use of S.
	/// </summary>
	public abstract class TSingleton<T> where T : TSingleton<T>
	{
		private static T s_Instance;

		public static T S
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = (T)Activator.CreateInstance(typeof(T), true);
				}
				return s_Instance;
			}
		}
	}
}

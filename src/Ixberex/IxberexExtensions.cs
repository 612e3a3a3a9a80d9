using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
	public static class IxberexExtensions
	{
		/// <summary>
		/// The component of type T on the object, added if missing.
		/// </summary>
		public static T AddMissingComponent<T>(this GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			if (component == null)
			{
				component = go.AddComponent<T>();
			}
			return component;
		}

		/// <summary>
		/// The direct children, in sibling order.
		/// </summary>
		public static List<Transform> GetChildTrsList(this Transform trs)
		{
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < trs.childCount; i++)
			{
				list.Add(trs.GetChild(i));
			}
			return list;
		}

		/// <summary>
		/// Moves horizontalNormalizedPosition linearly to the target over duration seconds.
		/// </summary>
		public static void DoScrollHorizontal(this ScrollRect scrollRect, float normalizedPosition, float duration)
		{
			scrollRect.StartCoroutine(ScrollHorizontal(scrollRect, normalizedPosition, duration));
		}

		private static IEnumerator ScrollHorizontal(ScrollRect scrollRect, float target, float duration)
		{
			float from = scrollRect.horizontalNormalizedPosition;
			for (float t = 0; t < duration; t += Time.deltaTime)
			{
				scrollRect.horizontalNormalizedPosition = from + (target - from) * t / duration;
				yield return null;
			}
			scrollRect.horizontalNormalizedPosition = target;
		}
	}
}

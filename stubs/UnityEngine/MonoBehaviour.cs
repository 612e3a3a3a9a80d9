// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script component driven by PlayerLoop messages.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Live, m_Started;

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			return new Coroutine(this, routine);
		}
		#endregion

		#region Engine hooks
		internal override void OnAttach()
		{
			PlayerLoop.s_Behaviours.Add(this);
		}

		internal override void OnDetach()
		{
			PlayerLoop.s_Behaviours.Remove(this);
		}

		// Awake once when first active in hierarchy; OnEnable/OnDisable when the live state flips.
		internal override void Refresh()
		{
			if (m_Destroyed || m_GameObject == null)
			{
				return;
			}
			if (!m_Awoken && !m_Dying && gameObject.activeInHierarchy)
			{
				m_Awoken = true;
				PlayerLoop.Send(this, "Awake");
			}
			bool active = gameObject.activeInHierarchy;
			bool live = m_Awoken && active && enabled && !m_Dying;
			if (!active || m_Dying)
			{
				Coroutine.StopAll(this);
			}
			if (live != m_Live)
			{
				m_Live = live;
				PlayerLoop.Send(this, live ? "OnEnable" : "OnDisable");
			}
		}
		#endregion
	}
}

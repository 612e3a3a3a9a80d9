using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Base of every panel that UIMgr opens. The hooks are empty here, so overrides need not call
	/// base; events registered with RegisterEvent and depend panels are released on close.
	/// </summary>
	public abstract class AbstractPanel : MonoBehaviour
	{
		private readonly List<KeyValuePair<int, OnEvent>> m_Events = new List<KeyValuePair<int, OnEvent>>();
		private readonly List<int> m_DependIds = new List<int>();
		private bool m_UIInited;

		public int uiID { get; internal set; }

		// Opened with OpenTopPanel: stays above the plain panels.
		internal bool isTopPanel { get; set; }

		internal List<int> dependIds
		{
			get { return m_DependIds; }
		}

		#region Hooks
		protected virtual void OnUIInit()
		{
		}

		protected virtual void OnOpen()
		{
		}

		protected virtual void OnClose()
		{
		}

		protected virtual void BeforDestroy()
		{
		}

		public virtual BackKeyCodeResult OnBackKeyDown()
		{
			return BackKeyCodeResult.NOT_PROCESS;
		}
		#endregion

		#region For subclasses
		protected void CloseSelfPanel()
		{
			UIMgr.S.ClosePanel(this);
		}

		/// <summary>
		/// Registers on the EventSystem until this panel closes.
		/// </summary>
		protected void RegisterEvent<T>(T key, OnEvent handler) where T : IConvertible
		{
			if (EventSystem.S.Register(key, handler))
			{
				m_Events.Add(new KeyValuePair<int, OnEvent>(key.ToInt32(null), handler));
			}
		}

		/// <summary>
		/// Opens another panel just under this one, closed with this one.
		/// </summary>
		protected void OpenDependPanel<T>(T uiId) where T : IConvertible
		{
			int id = uiId.ToInt32(null);
			if (!m_DependIds.Contains(id))
			{
				m_DependIds.Add(id);
			}
			UIMgr.S.OpenDependPanel(this, id);
		}

		protected void CloseDependPanel<T>(T uiId) where T : IConvertible
		{
			int id = uiId.ToInt32(null);
			if (m_DependIds.Remove(id))
			{
				UIMgr.S.ReleaseDependPanel(id);
			}
		}

		/// <summary>
		/// Shows the child (at any depth) of that name.
		/// </summary>
		public void ShowSubElements(string name)
		{
			Transform child = FindChild(transform, name);
			if (child == null)
			{
				Log.e("ShowSubElements: no {0} in {1}", name, gameObject.name);
				return;
			}
			child.gameObject.SetActive(true);
		}

		private static Transform FindChild(Transform parent, string name)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				Transform found = child.name == name ? child : FindChild(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
		#endregion

		#region Called by UIMgr
		internal virtual void PanelOpen(object[] args)
		{
			if (!m_UIInited)
			{
				m_UIInited = true;
				OnUIInit();
			}
			OnOpen();
		}

		internal void PanelClose()
		{
			OnClose();

			foreach (KeyValuePair<int, OnEvent> e in m_Events)
			{
				EventSystem.S.UnRegister(e.Key, e.Value);
			}
			m_Events.Clear();

			int[] depends = m_DependIds.ToArray();
			m_DependIds.Clear();
			foreach (int id in depends)
			{
				UIMgr.S.ReleaseDependPanel(id);
			}

			BeforDestroy();
			Destroy(gameObject);
		}
		#endregion
	}
}

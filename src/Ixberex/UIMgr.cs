using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Opens panels by id from their registered prefab, under the "UIRoot" object (this singleton's
	/// own), in sibling order: plain panels, then top panels, the top one last. Routes the back key.
	/// </summary>
	[TMonoSingletonAttribute("UIRoot")]
	public class UIMgr : TMonoSingleton<UIMgr>
	{
		private readonly Dictionary<int, string> m_PrefabPaths = new Dictionary<int, string>();
		private readonly Dictionary<int, string> m_PanelNames = new Dictionary<int, string>();
		// Open panels, bottom first.
		private readonly List<AbstractPanel> m_Panels = new List<AbstractPanel>();
		private ResLoader m_Loader;

		public override void OnSingletonInit()
		{
			m_Loader = ResLoader.Allocate("UIMgr");
			RegisterPanel(EngineUI.MaskPanel, "UI/MaskPanel");
		}

		#region Public
		public void RegisterPanel<T>(T uiId, string prefabPath) where T : IConvertible
		{
			int id = uiId.ToInt32(null);
			m_PrefabPaths[id] = prefabPath;
			m_PanelNames[id] = uiId.ToString();
		}

		/// <summary>
		/// Opens the panel (or brings an open one up) under the top panels.
		/// </summary>
		public AbstractPanel OpenPanel<T>(T uiId, params object[] args) where T : IConvertible
		{
			return Open(uiId.ToInt32(null), args, false, null);
		}

		/// <summary>
		/// Opens the panel (or brings an open one up) above every other panel.
		/// </summary>
		public AbstractPanel OpenTopPanel<T>(T uiId, params object[] args) where T : IConvertible
		{
			return Open(uiId.ToInt32(null), args, true, null);
		}

		public void ClosePanelAsUIID<T>(T uiId) where T : IConvertible
		{
			ClosePanel(Find(uiId.ToInt32(null)));
		}
		#endregion

		#region Used by AbstractPanel
		internal void ClosePanel(AbstractPanel panel)
		{
			if (panel != null && m_Panels.Remove(panel))
			{
				panel.PanelClose();
			}
		}

		internal void OpenDependPanel(AbstractPanel owner, int id)
		{
			Open(id, null, owner.isTopPanel, owner);
		}

		/// <summary>
		/// Closes a depend panel that no open panel needs any more, or moves it under the top one
		/// that still does.
		/// </summary>
		internal void ReleaseDependPanel(int id)
		{
			AbstractPanel panel = Find(id);
			if (panel == null)
			{
				return;
			}
			AbstractPanel owner = m_Panels.FindLast(p => p.dependIds.Contains(id));
			if (owner == null)
			{
				ClosePanel(panel);
			}
			else
			{
				Place(panel, owner.isTopPanel, owner);
			}
		}
		#endregion

		#region Private
		private AbstractPanel Open(int id, object[] args, bool top, AbstractPanel below)
		{
			AbstractPanel panel = Find(id);
			if (panel == null)
			{
				panel = Create(id);
				if (panel == null)
				{
					return null;
				}
			}
			Place(panel, top, below);
			panel.PanelOpen(args);
			return panel;
		}

		private AbstractPanel Create(int id)
		{
			string path;
			if (!m_PrefabPaths.TryGetValue(id, out path))
			{
				Log.e("UIMgr: panel {0} is not registered", id);
				return null;
			}
			GameObject prefab = m_Loader.LoadSync(path) as GameObject;
			if (prefab == null)
			{
				return null;
			}

			GameObject go = Instantiate(prefab, transform) as GameObject;
			go.name = m_PanelNames[id];
			go.SetActive(true);
			AbstractPanel panel = go.GetComponent<AbstractPanel>();
			if (panel == null)
			{
				Log.e("UIMgr: {0} has no panel component", path);
				Destroy(go);
				return null;
			}
			panel.uiID = id;
			return panel;
		}

		/// <summary>
		/// Puts the panel on top of its layer (plain or top panels), or just under 'below'.
		/// </summary>
		private void Place(AbstractPanel panel, bool top, AbstractPanel below)
		{
			m_Panels.Remove(panel);
			panel.isTopPanel = top;

			int index = below != null ? m_Panels.IndexOf(below) : top ? -1 : m_Panels.FindIndex(p => p.isTopPanel);
			m_Panels.Insert(index < 0 ? m_Panels.Count : index, panel);

			foreach (AbstractPanel p in m_Panels)
			{
				p.transform.SetAsLastSibling();
			}
		}

		private AbstractPanel Find(int id)
		{
			// Drops panels destroyed from outside.
			m_Panels.RemoveAll(p => p == null);
			return m_Panels.Find(p => p.uiID == id);
		}

		private void Update()
		{
			if (!Input.GetKeyDown(KeyCode.Escape))
			{
				return;
			}

			// From the top panel down, until one takes the key.
			AbstractPanel[] panels = m_Panels.ToArray();
			for (int i = panels.Length - 1; i >= 0; i--)
			{
				if (m_Panels.Contains(panels[i]) && panels[i].OnBackKeyDown() != BackKeyCodeResult.NOT_PROCESS)
				{
					break;
				}
			}
		}
		#endregion
	}
}

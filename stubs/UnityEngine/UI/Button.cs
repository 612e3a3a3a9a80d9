// Stand-in for UnityEngine.UI.Button (Unity UI): a click is onClick.Invoke(), called by the host.
namespace UnityEngine.UI
{
	using System;
	using UnityEngine.Events;

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		// Runtime listeners are not copied by Instantiate: each copy gets its own event.
		[NonSerialized] private ButtonClickedEvent m_OnClick;

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); }
		}
	}
}

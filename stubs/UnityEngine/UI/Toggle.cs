// Stand-in for UnityEngine.UI.Toggle (Unity UI): isOn raises onValueChanged when the value changes.
namespace UnityEngine.UI
{
	using System;
	using UnityEngine.Events;

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] private bool m_IsOn;
		[NonSerialized] private ToggleEvent m_OnValueChanged;

		public ToggleEvent onValueChanged
		{
			get { return m_OnValueChanged ?? (m_OnValueChanged = new ToggleEvent()); }
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
				{
					return;
				}
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

using System;
using Newtonsoft.Json;

namespace Ixberex
{
	/// <summary>
	/// Part of the save data that reports its changes to a DataDirtyRecorder (none is fine).
	/// </summary>
	public class DataDirtyHandler
	{
		[NonSerialized, JsonIgnore]
		protected DataDirtyRecorder m_Recorder;

		internal DataDirtyRecorder dirtyRecorder
		{
			get { return m_Recorder; }
		}

		public void SetDirtyRecorder(DataDirtyRecorder recorder)
		{
			m_Recorder = recorder;
		}

		public void SetDataDirty()
		{
			if (m_Recorder != null)
			{
				m_Recorder.SetDirty();
			}
		}
	}
}

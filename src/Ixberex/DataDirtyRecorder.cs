namespace Ixberex
{
	/// <summary>
	/// Shared flag telling that save data changed since the last save.
	/// </summary>
	public class DataDirtyRecorder
	{
		public bool isDirty { get; private set; }

		public void SetDirty()
		{
			isDirty = true;
		}

		public void ClearDirty()
		{
			isDirty = false;
		}
	}
}

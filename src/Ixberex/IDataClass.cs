namespace Ixberex
{
	/// <summary>
	/// Root of a save file handled by DataClassHandler.
	/// </summary>
	public abstract class IDataClass : DataDirtyHandler
	{
		// First run: fill in the starting values.
		public abstract void InitWithEmptyData();

		// After the save file was read.
		public abstract void OnDataLoadFinish();
	}
}

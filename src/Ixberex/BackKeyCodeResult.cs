namespace Ixberex
{
	/// <summary>
	/// What a panel did with the back key: NOT_PROCESS passes it to the panel below.
	/// </summary>
	public enum BackKeyCodeResult
	{
		NOT_PROCESS,
		PROCESS_AND_BLOCK,
	}
}

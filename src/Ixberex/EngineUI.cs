namespace Ixberex
{
	/// <summary>
	/// Engine-layer panel ids (from 1000, clear of the game's UIID).
	/// </summary>
	public enum EngineUI
	{
		MaskPanel = 1000,
	}
}

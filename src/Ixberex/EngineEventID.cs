namespace Ixberex
{
	/// <summary>
	/// Engine-layer event ids (from 100, clear of the game's EventID and SDKEventID).
	/// </summary>
	public enum EngineEventID
	{
		OnApplicationPauseChange = 100,	// args[0]: bool paused
		OnApplicationFocusChange,		// args[0]: bool focused
	}
}

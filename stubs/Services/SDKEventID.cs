// Stand-in for the SDKs' event ids: from 200, clear of EngineEventID and the game's EventID.
namespace Ixberex
{
	public enum SDKEventID
	{
		OnFBLoginEvent = 200,	// args[0]: bool logged in
	}
}

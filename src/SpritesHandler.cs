namespace SydaTia.Game
{
	/// <summary>
	/// Holder for the game's sprites; GameplayMgr creates it and nothing reads it yet.
	/// </summary>
	public class SpritesHandler
	{
	}
}

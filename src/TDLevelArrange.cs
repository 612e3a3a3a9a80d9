namespace SydaTia.Game
{
	/// <summary>
	/// One step of the level order: the id of the level row to play.
	/// </summary>
	public class TDLevelArrange
	{
		public string realId;
	}
}

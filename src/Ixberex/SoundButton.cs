namespace Ixberex
{
	/// <summary>
	/// Button click sound setting; the game sets the sound name from its const table.
	/// </summary>
	public static class SoundButton
	{
		public static string defaultClickSound { get; set; }
	}
}

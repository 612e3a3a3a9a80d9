namespace SydaTia.Game
{
	/// <summary>
	/// Keys of the const table (Config/Const).
	/// </summary>
	public enum ConstType
	{
		SOUND_MAINBGM,
		SOUND_DEFAULT_BUTTON,
		SOUND_CANCEL,
	}
}

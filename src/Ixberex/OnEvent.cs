namespace Ixberex
{
	/// <summary>
	/// Handler of an EventSystem event: the key as int, and what the sender passed.
	/// </summary>
	public delegate void OnEvent(int key, params object[] param);
}

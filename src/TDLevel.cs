namespace SydaTia.Game
{
	/// <summary>
	/// A level row: its prefab, the targets' hit points and colours (hex), and the cannons' balls.
	/// </summary>
	public class TDLevel
	{
		public string id;
		public string prefabName;
		public int totalHp;
		public int maxLayerHp;
		public string colorBottom;
		public string colorTop;
		public int cannonHp;
	}
}

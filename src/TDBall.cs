namespace SydaTia.Game
{
	/// <summary>
	/// A ball skin row; adsCount is the coin price.
	/// </summary>
	public class TDBall
	{
		public int id;
		public int adsCount;
		public int isHidden;
		public string skin;
		public string icon;
	}
}

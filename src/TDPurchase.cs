namespace SydaTia.Game
{
	/// <summary>
	/// An in-app purchase item; id is the store product id.
	/// </summary>
	public class TDPurchase
	{
		public string id;
	}
}

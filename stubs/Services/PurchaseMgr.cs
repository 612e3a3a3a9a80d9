// Stand-in for the billing SDK: a purchase answers unpaid (failed), so nothing is ever bought.
using SydaTia.Game;

namespace Ixberex
{
	public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
	{
		private readonly PurchaseSubscriber m_Subscriber = new PurchaseSubscriber();

		public PurchaseSubscriber subscriber
		{
			get { return m_Subscriber; }
		}

		public void DoPurchase(TDPurchase item)
		{
			Log.i("Purchase " + item.id + " failed: not paid");
		}
	}
}

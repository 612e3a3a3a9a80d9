// Stand-in for the billing SDK: its transaction listener; there is no store here, so a restore finds nothing.
namespace Ixberex
{
	public class PurchaseSubscriber
	{
		public void RestoreTransactions()
		{
			Log.i("Purchase restore: nothing to restore");
		}
	}
}

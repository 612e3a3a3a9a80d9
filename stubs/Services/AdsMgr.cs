// Stand-in for the ads SDK: its manager; every ad is ready, and no-ads mode stays off unless a test sets it.
namespace Ixberex
{
	public class AdsMgr : TSingleton<AdsMgr>
	{
		// Bought ad removal; billing here never pays, so only a test's own call turns it on.
		public bool isNoAdsMode { get; set; }

		public bool IsRewardReady(string placementID)
		{
			return true;
		}
	}
}

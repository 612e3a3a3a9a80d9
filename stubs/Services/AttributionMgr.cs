// Stand-in for the install attribution SDK: every install is organic.
namespace Ixberex
{
	public static class AttributionMgr
	{
		// True when the install came from an ad campaign.
		public static bool isNonOrganic
		{
			get { return false; }
		}
	}
}

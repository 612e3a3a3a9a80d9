// Stand-in for the SDK start-up: it only logs that the SDKs (ads, billing, analytics, social, attribution) started.
namespace Ixberex
{
	public class SDKMgr : TSingleton<SDKMgr>
	{
		public void Init()
		{
			Log.i("SDK init (stand-ins: ads, billing, analytics, social, attribution)");
		}
	}
}

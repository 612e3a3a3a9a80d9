// Stand-in for the social sharing SDK: a share is logged, no share sheet opens.
namespace Ixberex
{
	public class SocialMgr : TSingleton<SocialMgr>
	{
		public void ShareTextWithURL(string title, string text, string url)
		{
			Log.i("Share \"" + title + "\" \"" + text + "\" " + url);
		}
	}
}

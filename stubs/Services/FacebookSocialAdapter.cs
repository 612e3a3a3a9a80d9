// Stand-in for the Facebook SDK: a login fails at once, as there is no account service here.
namespace Ixberex
{
	public class FacebookSocialAdapter : TSingleton<FacebookSocialAdapter>
	{
		// Answers with SDKEventID.OnFBLoginEvent, args[0] = false.
		public void PromptForLogin()
		{
			Log.i("Facebook login failed: no account service");
			EventSystem.S.Send(SDKEventID.OnFBLoginEvent, false);
		}
	}
}

using UnityEngine;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

namespace DorteRia.Networks
{
	// The player's Facebook session (over the Facebook SDK; FB.Init is done by ACSceneManager.InitSDK).
	public static class c_facebook
	{
		public static bool isInit;
		public static string s_userAccessToken;

		public static void loginToFacebook()
		{
			// The callback stores the token and sets bLogin only when the login succeeded. A
			// cancelled login leaves both as they were.
			FB.Login("email,publish_actions", LoginCallback);
		}

		static void LoginCallback(FBResult result)
		{
			c_gv.bLoading = false;
			if (FB.IsLoggedIn)
			{
				StaticSet.Access_Token = s_userAccessToken = FB.AccessToken; // the Protocol_* pages read StaticSet.Access_Token
				c_gv.bLogin = true;
			}
		}

		public static bool checkFacebookLogin()
		{
			// The token is set only in LoginCallback. So this stays false until that callback has
			// run, even when FB.IsLoggedIn is already true.
			return isInit && FB.IsLoggedIn && s_userAccessToken != null;
		}

		// Back to a guest: the player starts again from MainScene.
		public static void logOutFacebook()
		{
			FB.Logout();
			s_userAccessToken = null;
			StaticSet.Access_Token = string.Empty;
			c_gv.bLogin = false;
			GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("MainScene", 1);
		}
	}
}

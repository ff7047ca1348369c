/*
 * Posts share stories to the signed-in player's Facebook feed, one for a slot level-up and one for
 * a big win. Both feed methods follow the same path. GetTimeStamp refreshes timeStamp, then the
 * method builds the image, the text and a link back to the game server carrying the player's uid
 * and that timestamp. These go into a parameter dictionary and are sent as a POST to /me/feed,
 * with SendFreeCoinCallBack as the reply handler.
 */
using UnityEngine;
using Facebook;
using DorteRia.Global;
using DorteRia.Networks;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour {
	
	public bool isLogin = false;
	private Texture2D lastResponseTexture;
	private bool isInit;
	/// <summary>
	/// Whole seconds since the Unix epoch, rewritten by GetTimeStamp just before each share link is
	/// built, so every link carries the time of its own post.
	/// </summary>
	public long timeStamp = 0;
	private string lastResponse = string.Empty;
	
	public string ApiQuery = string.Empty;
	public void Start()
	{
		
	}
	
	

	public void Feed_Slot_LevelUp(string slot_num, string slot_level, string slot_name)
	{
		string caption = "Get FREE coins!";
		string dir_image = string.Empty, description = string.Empty;
		string link = string.Empty;
		
		GetTimeStamp ();
		// The image name is built from the arguments, so slot_num "3" and slot_level "10" ask for
		// slot3_levelup_10.png.
		dir_image = "https://cdn.example/images/publish/slot" + slot_num + "_levelup_" + slot_level + ".png";
		description = GlobalVariable.c_gv.myInfo.fb_name + " just went up to level " + slot_level + " in " + slot_name + " Slot!\nGet your share now and win big for FREE!";
		link = StaticSet.SERVER_API_URL + "index.php?pbtype=sharewin&targetuid=" + GlobalVariable.c_gv.myInfo.uid + "&timestamp=" + timeStamp  + "&ca_source=20003&ca_from_app_id=YOUR_FACEBOOK_APP_ID";
		
		Dictionary<string, string> feedParams = new Dictionary<string, string>();
		feedParams.Add("link", link);
		feedParams.Add("picture", dir_image);
		feedParams.Add("name", caption);
		feedParams.Add("description", description);
		// The actions value is a JSON object string that reuses the same caption and link as the
		// post itself.
		feedParams.Add("actions", "{\"name\":\"" + caption + "\",\"link\":\"" + link + "\"}");
		feedParams.Add("caption", "CLICK TO GET FREE CHIPS!");
		FB.API("/me/feed", Facebook.HttpMethod.POST, SendFreeCoinCallBack, feedParams);

	}



	public void Feed_Slot_TotalWin(string totalwin, string slot_name)
	{
		string caption = "100 free chips for you!";
		string dir_image = string.Empty, description = string.Empty;
		string link = string.Empty;
		
		GetTimeStamp ();
		dir_image = "https://cdn.example/images/publish/totalwin.png";
		description = GlobalVariable.c_gv.myInfo.fb_name + " just won " + totalwin + " chips in " + slot_name + " Slot! \n\nGet your share now and win big for FREE!";
		link = StaticSet.SERVER_API_URL + "index.php?pbtype=sharewin&targetuid=" + GlobalVariable.c_gv.myInfo.uid + "&timestamp=" + timeStamp + "&ca_source=20004&ca_from_app_id=YOUR_FACEBOOK_APP_ID";
		
		Dictionary<string, string> feedParams = new Dictionary<string, string>();
		feedParams.Add("link", link);
		feedParams.Add("picture", dir_image);
		feedParams.Add("name", caption);
		feedParams.Add("description", description);
		feedParams.Add("actions", "{\"name\":\"" + caption + "\",\"link\":\"" + link + "\"}");
		feedParams.Add("caption", "CLICK TO GET FREE CHIPS!");
		FB.API("/me/feed", Facebook.HttpMethod.POST, SendFreeCoinCallBack, feedParams);
	}
	
	/// <summary>
	/// Handles the replies to both feed posts; the body is empty, so the result is not inspected.
	/// </summary>
	private void SendFreeCoinCallBack(FBResult result)
	{

	}

	private void GetTimeStamp()
	{
		// ToLocalTime treats the unspecified-kind epoch as UTC and shifts it to local time, so
		// subtracting it from the local Now yields Unix seconds in any time zone; the cast drops
		// the fraction.
		var baseTime = new System.DateTime(1970, 1, 1).ToLocalTime();
		timeStamp = (long)(System.DateTime.Now - baseTime).TotalSeconds;
	}
}

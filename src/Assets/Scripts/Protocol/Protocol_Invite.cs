/*
 * Sends an invite request that carries the access token and a recvURL value to the invite endpoint
 * through the scene's WebClient, with Response registered as the callback.
 */
using UnityEngine;

using System.Collections.Generic;

public class Protocol_Invite
{
	public static void Request(string recvURL)
	{
		string url = StaticSet.SERVER_URL + "m_invite.php";
		
		Dictionary<string, string> reqData = new Dictionary<string, string>();
		
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("recvURL", recvURL);
		}
		else
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("recvURL", recvURL);
		}
		
		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
	}
}

/*
 * Sends the access token, a send type and a target id to the server's m_xml_action_item_send.php
 * through the WebClient component on the object named WebClient; Response gets the reply text and
 * does nothing with it.
 */
using UnityEngine;

using System.Collections.Generic;

public class Protocol_Action_Item_Send
{
	public static void Request(string send_type, string target_id)
	{
		string url = StaticSet.SERVER_URL + "m_xml_action_item_send.php";

		Dictionary<string, string> reqData = new Dictionary<string, string>();
		reqData.Add("access_token", StaticSet.Access_Token);
		reqData.Add("send_type", send_type);
		reqData.Add("target_id", target_id);

		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
	}
}

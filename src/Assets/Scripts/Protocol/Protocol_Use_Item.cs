/*
 * Reports an item use. Request posts the access token and a target_id to the use-item endpoint
 * through the scene's WebClient. Response parses the ITEMINFO element of the TASTYPOP reply and
 * forwards it by SendMessage to GamePlay_ItemManager.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Protocol_Use_Item
{
	public static void Request(string target_id)
	{
		string url = StaticSet.SERVER_URL + "m_xml_use_item.php";
		
		Dictionary<string, string> reqData = new Dictionary<string, string>();
		
		// Only the macOS editor, Android and iPhone players add fields. On any other platform, the
		// request is sent with an empty dictionary.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("target_id", target_id);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("target_id", target_id);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("target_id", target_id);
		}
		
		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			WebClient.WriteTextToFile("/Users/dev_one/Downloads/Use_Item.xml", resData);
		}
		
		XmlSerializer serializer = new XmlSerializer(typeof( TASTYPOP_Use_Item ));
		TASTYPOP_Use_Item tastyPopResData = (TASTYPOP_Use_Item)serializer.Deserialize(XmlReader.Create(new StringReader(resData)));

		// Requires an active GamePlay_ItemManager object, because GameObject.Find returns null
		// when none exists.
		GameObject.Find("GamePlay_ItemManager").SendMessage("Response_Protocol_Use_Item", tastyPopResData);
	}
}

[XmlRoot("TASTYPOP")]
public class TASTYPOP_Use_Item
{
	[XmlElement]
	public ITEMINFO ITEMINFO { get; set; }
}

/*
 * Starts a level on the server. Request posts the access token, a gid and four start-item values
 * to the game-start endpoint through the scene's WebClient, and registers Response as the
 * callback. Response parses the returned XML into TASTYPOP_GameStart and forwards it by
 * SendMessage to the scene object that matches the caller tag saved in Type. The static Type field
 * is the only state the two calls share, so Request must run before its Response arrives.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Protocol_GameStart
{
	/// <summary>
	/// Caller tag that Request sets and Response reads when the reply arrives. If requests overlap,
	/// it holds the tag of the most recent call.
	/// </summary>
	public static string Type = string.Empty;

	public static void Request(string _type, string gid, string item_1, string item_2, string item_3, string item_4)
	{
		Type = _type;
		string url = StaticSet.SERVER_URL + "m_xml_game_start.php";
		
		Dictionary<string, string> reqData = new Dictionary<string, string>();
		
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("gid", gid);
			reqData.Add("start_item_1", item_1);
			reqData.Add("start_item_2", item_2);
			reqData.Add("start_item_3", item_3);
			reqData.Add("start_item_4", item_4);
		}
		else
		{
			reqData.Add("access_token", StaticSet.Access_Token);
			
			reqData.Add("gid", gid);
			reqData.Add("start_item_1", item_1);
			reqData.Add("start_item_2", item_2);
			reqData.Add("start_item_3", item_3);
			reqData.Add("start_item_4", item_4);
		}
		
		// Requires an active object named WebClient that carries a WebClient component, because
		// GameObject.Find returns null when no such object exists.
		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			WebClient.WriteTextToFile("/Users/dev_one/Downloads/GameStart.xml", resData);
		}
		
		XmlSerializer serializer = new XmlSerializer(typeof( TASTYPOP_GameStart ));
		TASTYPOP_GameStart tastyPopResData = (TASTYPOP_GameStart)serializer.Deserialize(XmlReader.Create(new StringReader(resData)));
		
		// Only the two tags below are routed, so any other Type leaves the parsed reply unused.
		if (Type.Equals("GameStartManager"))
		{
			GameObject.Find("GameStartManager").SendMessage("Protocol_GameStart_Response", tastyPopResData);
		}
		else if (Type.Equals("GamePlay_PopUp_LevelFailed"))
		{
			GameObject.Find("PopUp_LevelFailed").SendMessage("Protocol_GameStart_Response", tastyPopResData);
		}
	}
}

/// <summary>
/// Maps the TASTYPOP root element. Every attribute is kept as a string, so consumers must parse
/// numbers themselves.
/// </summary>
[XmlRoot("TASTYPOP")]
public class TASTYPOP_GameStart
{
	[XmlAttribute]
	public string result { get; set; }
	
	[XmlAttribute]
	public string session_key { get; set; }
	
	[XmlAttribute]
	public string coin { get; set; }
	
	[XmlAttribute]
	public string gid { get; set; }
	
	[XmlAttribute]
	public string game_level { get; set; }
	
	[XmlAttribute]
	public string area_id { get; set; }
	
	[XmlAttribute]
	public string cube_map_type { get; set; }
	
	[XmlAttribute]
	public string cube_map_image { get; set; }
	
	[XmlAttribute]
	public string pollution { get; set; }
	
	[XmlAttribute]
	public string pollutionRemoveGoal { get; set; }
	
	[XmlAttribute]
	public string clearScore { get; set; }
	
	[XmlAttribute]
	public string collectMaterial { get; set; }
	
	[XmlAttribute]
	public string removeCubePer { get; set; }
	
	[XmlAttribute]
	public string star_point_1 { get; set; }
	
	[XmlAttribute]
	public string star_point_2 { get; set; }
	
	[XmlAttribute]
	public string star_point_3 { get; set; }
	
	[XmlAttribute]
	public string star_reward_1 { get; set; }
	
	[XmlAttribute]
	public string star_reward_2 { get; set; }
	
	[XmlAttribute]
	public string star_reward_3 { get; set; }
	
	/// <summary>
	/// checked is a C# keyword, so the property takes another name and the XML attribute name is
	/// given explicitly.
	/// </summary>
	[XmlAttribute("checked")]
	public string tp_checked { get; set; }
	
	[XmlAttribute]
	public string map_x { get; set; }
	
	[XmlAttribute]
	public string map_y { get; set; }
	
	[XmlAttribute]
	public string isDrop { get; set; }
	
	[XmlAttribute]
	public string moveCount { get; set; }
	
	[XmlAttribute]
	public string cubeType { get; set; }
	
	[XmlAttribute]
	public string cubeImage { get; set; }
	
	[XmlAttribute]
	public string typePer { get; set; }
	
	[XmlAttribute]
	public string imagePer { get; set; }
	
	[XmlAttribute]
	public string rocketpoint { get; set; }
}

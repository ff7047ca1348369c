/*
 * Claims a jackpot for one machine. Request posts the Facebook user access token and a mid to the
 * jackpot-receipt endpoint through the scene's WebClient. Response deserializes the ACECASINO
 * reply into ACECASINO_Receipt_JackPot, which carries user fields plus result, jackpot_num and
 * jackpot_amount. The popup that receives the reply is chosen from the shared
 * GamePlayDatas.machineID at the moment the reply arrives, not when the request was made.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using DorteRia.Global;
using DorteRia.Networks;


public class Protocol_Receipt_JackPot
{
	public static void Request(string mid)
	{
		string url = StaticSet.SERVER_URL + "m_xml_receipt_jackpot.php";
		
		Dictionary<string, string> reqData = new Dictionary<string, string>();
		// The TASTYPOP protocols take their token from StaticSet, but this one takes it from
		// c_facebook.
		reqData.Add("access_token", c_facebook.s_userAccessToken);
		reqData.Add("mid", mid);
		
		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		// Response runs later as the WebClient callback, so machineID can change between this call
		// and the reply.
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			WebClient.WriteTextToFile("/Users/dev_two/Downloads/m_xml_receipt_jackpot.xml", resData);
		}
		
		XmlSerializer serializer = new XmlSerializer(typeof( ACECASINO_Receipt_JackPot ));
		// XmlSerializer throws InvalidOperationException on XML that does not match the ACECASINO
		// root, and in that case nothing is dispatched.
		ACECASINO_Receipt_JackPot aceCasinoResData = (ACECASINO_Receipt_JackPot)serializer.Deserialize(XmlReader.Create(new StringReader(resData)));
		
		// machineID selects the popup by number, so 3 sends to Popup_Jackpot_Slot3. Values outside
		// 1 to 4 match no branch and the reply is dropped. SendMessage calls
		// Protocol_Receipt_JackPot_Response on every script of the object it finds.
		if (GamePlayDatas.machineID == 1)
		{
			GameObject.Find("Popup_Jackpot_Slot1").SendMessage("Protocol_Receipt_JackPot_Response", aceCasinoResData);
		}
		else if (GamePlayDatas.machineID == 2)
		{
			GameObject.Find("Popup_Jackpot_Slot2").SendMessage("Protocol_Receipt_JackPot_Response", aceCasinoResData);
		}
		else if (GamePlayDatas.machineID == 3)
		{
			GameObject.Find("Popup_Jackpot_Slot3").SendMessage("Protocol_Receipt_JackPot_Response", aceCasinoResData);
		}
		else if (GamePlayDatas.machineID == 4)
		{
			GameObject.Find("Popup_Jackpot_Slot4").SendMessage("Protocol_Receipt_JackPot_Response", aceCasinoResData);
		}
	}
}

/// <summary>
/// Reply model built only from attributes. All values arrive as strings, including counts, amounts
/// and dates, and any attribute missing from the XML stays null.
/// </summary>
[XmlRoot("ACECASINO")]
public class ACECASINO_Receipt_JackPot
{
	[XmlAttribute]
	public string break_connection { get; set; }
	
	[XmlAttribute]
	public string mid { get; set; }
	
	[XmlAttribute]
	public string uid { get; set; }
	
	[XmlAttribute]
	public string locale { get; set; }
	
	[XmlAttribute]
	public string sex { get; set; }
	
	[XmlAttribute]
	public string age { get; set; }
	
	[XmlAttribute]
	public string exp { get; set; }
	
	[XmlAttribute]
	public string level { get; set; }
	
	[XmlAttribute]
	public string coin { get; set; }
	
	[XmlAttribute]
	public string fb_fname { get; set; }
	
	[XmlAttribute]
	public string fb_name { get; set; }
	
	[XmlAttribute]
	public string fb_imgsrc { get; set; }
	
	[XmlAttribute]
	public string like_app { get; set; }
	
	[XmlAttribute]
	public string lobby_freespin { get; set; }
	
	[XmlAttribute]
	public string total_spend { get; set; }
	
	[XmlAttribute]
	public string total_gain { get; set; }
	
	[XmlAttribute]
	public string slot_last_mid { get; set; }
	
	[XmlAttribute]
	public string vip_left_time { get; set; }
	
	[XmlAttribute]
	public string is_vip { get; set; }
	
	[XmlAttribute]
	public string achieve_count { get; set; }
	
	[XmlAttribute]
	public string invite_success { get; set; }
	
	[XmlAttribute]
	public string stat_graphic { get; set; }
	
	[XmlAttribute]
	public string stat_sound { get; set; }
	
	[XmlAttribute]
	public string stat_effect { get; set; }
	
	[XmlAttribute]
	public string freespin_reward_date { get; set; }
	
	[XmlAttribute]
	public string reg_date { get; set; }
	
	[XmlAttribute]
	public string last_access_date { get; set; }
	
	[XmlAttribute]
	public string visit_count { get; set; }
	
	[XmlAttribute]
	public string neighbor_count { get; set; }
	
	[XmlAttribute]
	public string session_gain { get; set; }
	
	[XmlAttribute]
	public string session_spend { get; set; }
	
	[XmlAttribute]
	public string is_updated { get; set; }
	
	[XmlAttribute]
	public string freespin_process_time { get; set; }
	
	[XmlAttribute]
	public string is_user_levelup { get; set; }
	
	[XmlAttribute]
	public string user_level { get; set; }
	
	[XmlAttribute]
	public string is_machine_levelup { get; set; }
	
	[XmlAttribute]
	public string machine_level { get; set; }
	
	[XmlAttribute]
	public string machine_exp { get; set; }
	
	[XmlAttribute]
	public string result { get; set; }
	
	[XmlAttribute]
	public string jackpot_num { get; set; }
	
	[XmlAttribute]
	public string jackpot_amount { get; set; }
}

/*
 * Runs one reel spin on the server. Request picks a per-machine endpoint from mid and the login
 * state, fills in identity, bet and a cmd value chosen by SpinType, and posts through the scene's
 * WebClient. Response deserializes the ACECASINO reply into ACECASINO_Reel_Spin, whose nested
 * REELINFO, WININFO, BONUSINFO, SCATTERINFO and JACKPOTINFO elements carry reel symbols, winning
 * lines and feature counts. It forwards the result to the Reel_Set object if one exists. No state
 * is kept between the two calls.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using DorteRia.Global;
using DorteRia.Networks;

public class Protocol_Reel_Spin
{
	public static void Request(string SpinType, string lineCount, string mid, string bet)
	{
		string url = string.Empty;
		// The endpoint name embeds mid. For mid 3, a logged-in user hits m_xml_reel_spin_3.php and
		// a guest hits m_xml_reel_spin_3_nf.php.
		if (GlobalVariable.c_gv.bLogin)
		{
			url = StaticSet.SERVER_URL + "m_xml_reel_spin_" + mid + ".php";
		}
		else
		{
			url = StaticSet.SERVER_URL + "m_xml_reel_spin_" + mid + "_nf.php";
		}
		
		Dictionary<string, string> reqData = new Dictionary<string, string>();
		
		// The three branches differ only in cmd: SPIN for SPIN_NORMAL, BONUSFREESPIN for
		// SPIN_BONUS and FREESPIN for SPIN_SCATTER. A SpinType that matches none of them leaves
		// reqData empty, and the request is still sent.
		if (SpinType.Equals(GamePlayDatas.SPIN_NORMAL) == true)
		{
			// Logged-in players identify themselves by access token. Guests send unique_id and cid
			// instead, which matches the _nf endpoint chosen above.
			if (GlobalVariable.c_gv.bLogin)
			{
				reqData.Add("access_token",	c_facebook.s_userAccessToken);
			}
			else
			{
				reqData.Add("unique_id",	GlobalVariable.c_gv.sUnique_id);
				reqData.Add("cid",			GlobalVariable.c_gv.sCid);
			}
			
			reqData.Add("lineCount",	lineCount);
			reqData.Add("mid",			mid);
			reqData.Add("bet",			bet);
			reqData.Add("cmd",			"SPIN");
			
			// zip and device are fixed strings, and userversion is GamePlayDatas.version converted
			// to text.
			reqData.Add("zip",			"0");
			reqData.Add("device",		"android");
			reqData.Add("userversion",  GamePlayDatas.version.ToString());
		}
		else if (SpinType.Equals(GamePlayDatas.SPIN_BONUS) == true)
		{
			if (GlobalVariable.c_gv.bLogin)
			{
				reqData.Add("access_token",	c_facebook.s_userAccessToken);
			}
			else
			{
				reqData.Add("unique_id",	GlobalVariable.c_gv.sUnique_id);
				reqData.Add("cid",			GlobalVariable.c_gv.sCid);
			}
			
			reqData.Add("lineCount",	lineCount);
			reqData.Add("mid",			mid);
			reqData.Add("bet",			bet);
			reqData.Add("cmd",			"BONUSFREESPIN");
			
			reqData.Add("zip",			"0");
			reqData.Add("device",		"android");
			reqData.Add("userversion",  GamePlayDatas.version.ToString());
		}
		else if (SpinType.Equals(GamePlayDatas.SPIN_SCATTER) == true)
		{
			if (GlobalVariable.c_gv.bLogin)
			{
				reqData.Add("access_token",	c_facebook.s_userAccessToken);
			}
			else
			{
				reqData.Add("unique_id",	GlobalVariable.c_gv.sUnique_id);
				reqData.Add("cid",			GlobalVariable.c_gv.sCid);
			}
			
			reqData.Add("lineCount",	lineCount);
			reqData.Add("mid",			mid);
			reqData.Add("bet",			bet);
			reqData.Add("cmd",			"FREESPIN");
			
			reqData.Add("zip",			"0");
			reqData.Add("device",		"android");
			reqData.Add("userversion",  GamePlayDatas.version.ToString());
		}
		
		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			WebClient.WriteTextToFile("/Users/dev_two/Downloads/m_xml_reel_spin.xml", resData);
		}
		
		XmlSerializer serializer = new XmlSerializer(typeof( ACECASINO_Reel_Spin ));
		ACECASINO_Reel_Spin aceCasinoResData = (ACECASINO_Reel_Spin)serializer.Deserialize(XmlReader.Create(new StringReader(resData)));
		
		// If the scene has no Reel_Set, the parsed reply is discarded without error.
		if (GameObject.Find("Reel_Set") != null)
		{
			GameObject.Find("Reel_Set").SendMessage("Protocol_ReelSpin_Response", aceCasinoResData);
		}
	}
}

/// <summary>
/// Wrapper for a list of ICON elements. Each ICON child becomes one array entry, in document order.
/// </summary>
public class ICONINFO
{
	[XmlElement("ICON")]
	public ICON[] ICONs { get; set; }
}

public class REELINFO
{
	[XmlElement("REEL")]
	public REEL[] REELs { get; set; }
}

/// <summary>
/// win_count arrives as a separate string attribute, and the serializer does not check it against
/// the length of WINs.
/// </summary>
public class WININFO {
	[XmlAttribute]
	public string win_count { get; set; }

	[XmlElement("WIN")]
	public WIN[] WINs { get; set; }
}
public class BONUSINFO {
	[XmlAttribute]
	public string bonus_freespin_count { get; set; }

	[XmlAttribute]
	public string bonus_count { get; set; }
}

public class SCATTERINFO {
	[XmlAttribute]
	public string scatter_freespin_count { get; set; }
	
	[XmlAttribute]
	public string scatter_count { get; set; }
}

/// <summary>
/// Holds a single JACKPOT element, not a list.
/// </summary>
public class JACKPOTINFO {
	[XmlElement("JACKPOT")]
	public JACKPOT JACKPOT { get; set; }
}

/// <summary>
/// Three positions per reel: symbol_n and sid_n describe position n, for n from 0 to 2.
/// </summary>
public class REEL
{
	[XmlAttribute]
	public string idx { get; set; }
	
	[XmlAttribute]
	public string symbol_0 { get; set; }
	
	[XmlAttribute]
	public string sid_0 { get; set; }
	
	[XmlAttribute]
	public string symbol_1 { get; set; }
	
	[XmlAttribute]
	public string sid_1 { get; set; }
	
	[XmlAttribute]
	public string symbol_2 { get; set; }
	
	[XmlAttribute]
	public string sid_2 { get; set; }
}
/// <summary>
/// One WIN element. amount and line_id are string attributes, and ICONINFO is nested as a child
/// element.
/// </summary>
public class WIN
{
	[XmlAttribute]
	public string amount { get; set; }
	
	[XmlAttribute]
	public string line_id { get; set; }
	
	[XmlAttribute]
	public string is_wild_playing { get; set; }
	
	[XmlAttribute]
	public string is_multiply_playing { get; set; }

	[XmlAttribute]
	public string sid { get; set; }

	[XmlElement("ICONINFO")]
	public ICONINFO ICONINFO { get; set; }
}

public class ICON
{
	[XmlAttribute]
	public string idx { get; set; }
}

public class JACKPOT
{
	[XmlAttribute]
	public string fst { get; set; }
	
	[XmlAttribute]
	public string snd { get; set; }
	
	[XmlAttribute]
	public string trd { get; set; }
	
	[XmlAttribute]
	public string fth { get; set; }
}

/// <summary>
/// Root of the spin reply. Scalar results are attributes and the sections are child elements, and
/// any section the server omits stays null.
/// </summary>
[XmlRoot("ACECASINO")]
public class ACECASINO_Reel_Spin
{
	[XmlAttribute]
	public string uid { get; set; }
	
	[XmlAttribute]
	public string bet { get; set; }
	
	[XmlAttribute]
	public string lineCount { get; set; }
	
	[XmlAttribute]
	public string is_stun_wild_spin { get; set; }
	
	[XmlAttribute]
	public string is_move_wild_spin { get; set; }

	[XmlAttribute]
	public string is_changed_wild_spin { get; set; }

	[XmlAttribute]
	public string changed_wild_index { get; set; }

	[XmlAttribute]
	public string changed_wild_kind { get; set; }

	[XmlAttribute]
	public string is_jackpot { get; set; }

	[XmlAttribute]
	public string total_amount { get; set; }

	[XmlAttribute]
	public string prev_coin { get; set; }

	[XmlAttribute]
	public string coin { get; set; }

	[XmlAttribute]
	public string bonus_spin { get; set; }

	[XmlAttribute]
	public string free_spin { get; set; }

	[XmlAttribute]
	public string result { get; set; }

	[XmlAttribute]
	public string is_machine_levelup { get; set; }

	[XmlAttribute]
	public string machine_level { get; set; }

	[XmlAttribute]
	public string machine_exp { get; set; }
	
	[XmlAttribute]
	public string is_user_levelup { get; set; }
	
	[XmlAttribute]
	public string user_level { get; set; }
	
	[XmlAttribute]
	public string exp { get; set; }

	[XmlAttribute]
	public string lobby_freespin { get; set; }
	
	[XmlElement("REELINFO")]
	public REELINFO REELINFO { get; set; }
	
	[XmlElement("WININFO")]
	public WININFO WININFO { get; set; }
	
	[XmlElement("BONUSINFO")]
	public BONUSINFO BONUSINFO { get; set; }

	[XmlElement("SCATTERINFO")]
	public SCATTERINFO SCATTERINFO { get; set; }
	
	[XmlElement("JACKPOTINFO")]
	public JACKPOTINFO JACKPOTINFO { get; set; }
}

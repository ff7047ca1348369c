/*
 * Posts the bonus spin request through the scene's WebClient and deserializes the XML answer into
 * ACECASINO_Bonus_Spin. The result is forwarded to the "Popup_LuckyBonus" object by SendMessage.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using DorteRia.Global;
using DorteRia.Networks;

public class Protocol_Bonus_Spin
{
	public static void Request()
	{
		string url = string.Empty;
		Dictionary<string, string> reqData = new Dictionary<string, string>();

		// Logged-in users send their access token to one script, and other users send unique_id
		// and cid to the _nf script.
		if (GlobalVariable.c_gv.bLogin)
		{
			url = StaticSet.SERVER_URL + "m_xml_bonus_spin.php";
			reqData.Add("access_token",	c_facebook.s_userAccessToken);
		}
		else
		{
			url = StaticSet.SERVER_URL + "m_xml_bonus_spin_nf.php";
			reqData.Add("unique_id",	GlobalVariable.c_gv.sUnique_id);
			reqData.Add("cid",			GlobalVariable.c_gv.sCid);
		}

		reqData.Add("zip",			"0");
		reqData.Add("device",		"android");
		reqData.Add("userversion",  GamePlayDatas.version.ToString());

		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
	}
	public static void Response(string resData)
	{
		XmlSerializer serializer = new XmlSerializer(typeof( ACECASINO_Bonus_Spin ));
		// XmlSerializer throws if the answer is not valid XML for this type.
		ACECASINO_Bonus_Spin aceCasinoResData = (ACECASINO_Bonus_Spin)serializer.Deserialize(XmlReader.Create(new StringReader(resData)));

		// If the popup is no longer in the scene, the answer is dropped.
		if (GameObject.Find("Popup_LuckyBonus") != null)
		{
			GameObject.Find("Popup_LuckyBonus").SendMessage("Protocol_BonusSpin_Response", aceCasinoResData);
		}
	}
}

/*
 * Asks the server whether this build is current. Request posts the device name and
 * GamePlayDatas.version to the version endpoint and shows the WebClient's loading UI. Response
 * parses the version_check and force_update attributes and hands them to MAIN_UI when that object
 * is present.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using DorteRia.Global;
using DorteRia.Networks;

public class Protocol_Version_Check
{
	public static void Request()
	{
		string url = string.Empty;
		{
			url = StaticSet.SERVER_URL + "m_xml_version.php";
		}
		
		Dictionary<string, string> reqData = new Dictionary<string, string>();
		{
			reqData.Add("device",	 	"android");
			reqData.Add("userversion",  GamePlayDatas.version.ToString());
		}
		
		WebClient webClient = GameObject.Find("WebClient").GetComponent<WebClient>();
		webClient.Request(url, reqData, Response);
		// The loading indicator is switched on only after the request has been handed to
		// WebClient.
		webClient.UI_Loading.SetActive(true);
	}
	
	public static void Response(string resData)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			WebClient.WriteTextToFile("/Users/dev_two/Downloads/m_xml_versioncheck.xml", resData);
		}
		
		XmlSerializer serializer = new XmlSerializer(typeof( ACECASINO_Version_Check ));
		ACECASINO_Version_Check aceCasinoResData = (ACECASINO_Version_Check)serializer.Deserialize(XmlReader.Create(new StringReader(resData)));
		
		// Without a MAIN_UI object, the reply is parsed and then dropped.
		if (GameObject.Find("MAIN_UI") != null)
		{
			GameObject.Find("MAIN_UI").SendMessage("Version_Check_Response", aceCasinoResData);
		}
	}
}

[XmlRoot("ACECASINO")]
public class ACECASINO_Version_Check
{
	/// <summary>
	/// Both flags arrive as strings, and the receiving object must interpret their values.
	/// </summary>
	[XmlAttribute]
	public string version_check { get; set; }

	[XmlAttribute]
	public string force_update { get; set; }
}

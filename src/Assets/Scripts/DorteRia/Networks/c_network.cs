/*
 * setPost runs Post as a coroutine on the SceneManager's ACSceneManager. Post sends the parameters
 * as a form, clears c_gv.bNetConn while it waits, then parses the body as XML, gunzipping it first
 * when the form's zip field is "1". On any failure Post shows Popup_Refresh and stops. Otherwise
 * Land turns the root attributes into c_xml.obj, groups the child rows by element name and stores
 * each known kind into c_xml and c_gv. A game-info answer then only sets bParsingEnd, while other
 * answers update the coin display and send a message to the scene object waiting on that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;
using Ionic.Zlib;
using DorteRia.Data.Model;
using DorteRia.Util;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

namespace DorteRia.Networks
{
	// Posts a form to a page of the game server (on the "SceneManager" object, which lives through every scene)
	// and lands the answer in c_xml and c_gv; type names the page for the hooks that wait on its answer,
	// bGameInfo is true for a whole game info (the tables are replaced and c_gv.bParsingEnd is set).
	public static class c_network
	{
		public static void setPost(string url, Dictionary<string, string> param, int type, bool bGameInfo)
		{
			GameObject.Find("SceneManager").GetComponent<ACSceneManager>().StartCoroutine(Post(url, param, type, bGameInfo));
		}

		static IEnumerator Post(string url, Dictionary<string, string> param, int type, bool bGameInfo)
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, string> field in param)
				form.AddField(field.Key, field.Value);

			c_util.N_LOG("post " + url);
			// Set back to true as soon as the reply arrives and before parsing, so a failed answer
			// does not leave it false.
			c_gv.bNetConn = false;
			WWW www = new WWW(url, form);
			yield return www;
			c_gv.bNetConn = true;

			XmlDocument doc = new XmlDocument();
			string zip;
			try
			{
				if (www.error != null)
					throw new Exception(www.error);
				// A transport error is rethrown so that it and any XML or gzip failure all end in
				// the catch, which leaves doc null.
				doc.LoadXml(param.TryGetValue("zip", out zip) && zip == "1" ? Unzip(www.bytes) : www.text);
			}
			catch (Exception)
			{
				doc = null;
			}

			// An answer whose root is not ACECASINO also counts as a failure; then nothing in
			// c_xml or c_gv changes and no hook runs.
			if (doc == null || doc.DocumentElement.Name != "ACECASINO")
			{
				c_util.N_LOG("failed " + url + " " + www.error);
				UnityEngine.Object.Instantiate(Resources.Load("Popup/Popup_Refresh", typeof(Popup_Refresh)));
				yield break;
			}

			Land(doc.DocumentElement, type, bGameInfo);
		}

		static string Unzip(byte[] data)
		{
			using (StreamReader reader = new StreamReader(new GZipStream(new MemoryStream(data), CompressionMode.Decompress), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		static Dictionary<string, string> Attributes(XmlElement element)
		{
			Dictionary<string, string> map = new Dictionary<string, string>();
			foreach (XmlAttribute attribute in element.Attributes)
				map[attribute.Name] = attribute.Value;
			return map;
		}

		// <ACECASINO a="..."> with rows <SLOTINFO/> <USERLEVELINFO/> <GAMEINFO/> <JACKPOTINFO/> <INGAMEINFO/> <INVITE/> <MESSAGE/> <FRIEND/>
		static void Land(XmlElement answer, int type, bool bGameInfo)
		{
			Dictionary<string, string> root = Attributes(answer);
			Dictionary<string, List<Dictionary<string, string>>> rows = new Dictionary<string, List<Dictionary<string, string>>>();
			// For a game info all eight kinds start empty, so a kind missing from the answer still
			// replaces its table with an empty list; other answers replace only the kinds they
			// contain and leave the rest of c_xml as it was.
			if (bGameInfo)
			{
				foreach (string kind in new string[] { "SLOTINFO", "USERLEVELINFO", "GAMEINFO", "JACKPOTINFO", "INGAMEINFO", "INVITE", "MESSAGE", "FRIEND" })
					rows[kind] = new List<Dictionary<string, string>>();
			}
			foreach (XmlNode node in answer.ChildNodes)
			{
				XmlElement row = node as XmlElement;
				if (row == null)
					continue;
				// Row kinds outside the eight are grouped as well, but nothing below reads them.
				if (!rows.ContainsKey(row.Name))
					rows[row.Name] = new List<Dictionary<string, string>>();
				rows[row.Name].Add(Attributes(row));
			}

			// The root map is replaced for every answer, so readers of c_xml.obj see only the
			// latest answer's attributes.
			c_xml.obj = root;
			List<Dictionary<string, string>> list;
			if (rows.TryGetValue("SLOTINFO", out list)) c_xml.slotinfoObj = list;
			if (rows.TryGetValue("USERLEVELINFO", out list)) c_xml.userlevelinfoObj = list;
			if (rows.TryGetValue("GAMEINFO", out list)) c_xml.gameInfoObj = list;
			if (rows.TryGetValue("JACKPOTINFO", out list)) c_xml.jackpotInfoObj = list;
			// Only the first INGAMEINFO row is kept; with none, an empty map replaces the old one.
			if (rows.TryGetValue("INGAMEINFO", out list)) c_xml.ingameInfoObj = list.Count > 0 ? list[0] : new Dictionary<string, string>();
			if (rows.TryGetValue("INVITE", out list)) c_xml.inviteObj = list;
			if (rows.TryGetValue("MESSAGE", out list))
			{
				c_xml.MCObj = list;
				c_gv.iNumOfMail = list.Count;
			}
			if (rows.TryGetValue("FRIEND", out list))
			{
				// New lists are made instead of clearing the old ones, so
				// c_util.SetFriendCollectTime sees a different reference and resizes its timers; a
				// friend with waiting 0 starts out collectable.
				c_gv.friendsModel = new List<c_friend>();
				c_gv.bCollect_friendList = new List<bool>();
				foreach (Dictionary<string, string> friend in list)
				{
					int waiting = int.Parse(friend["waiting"]);
					c_gv.friendsModel.Add(new c_friend(friend["uid"], friend["fb_name"], waiting));
					c_gv.bCollect_friendList.Add(waiting == 0);
				}
				c_gv.iNumOfRankinList = c_gv.friendsModel.Count;
			}

			if (bGameInfo)
			{
				if (root.ContainsKey("cid"))
					c_gv.sCid = root["cid"];
				// The return means the type is never consulted for a game info; the coin update
				// and the per-page hooks below run only for other requests.
				c_gv.bParsingEnd = true;
				return;
			}

			// The coin is applied only once a player exists, and the TOP_bar display only when the
			// current scene has one.
			if (root.ContainsKey("coin") && c_gv.myInfo != null)
			{
				c_gv.myInfo.coin = long.Parse(root["coin"]);
				GameObject top = GameObject.Find("TOP_bar");
				if (top != null)
					top.GetComponent<sc_TopUI>().setCoin(c_gv.myInfo.coin);
			}

			if (type == 4 || type == 23) // COLLECT_BONUS(_NF)
			{
				// SetCollectTime restarts the countdown from the server's new value, and the
				// lobby's BOTTOM object is then told the bonus was collected.
				c_gv.myInfo.collect_left_time = int.Parse(root["collect_left_time"]);
				c_util.SetCollectTime();
				GameObject bottom = GameObject.Find("BOTTOM");
				if (bottom != null)
					bottom.SendMessage("Response_CollectChip");
			}
			else if (type == 5) // COLLECT_FRIEND_BONUS
			{
				GameObject bar = GameObject.Find("FRIEND_bar");
				if (bar != null)
				{
					sc_LobbyFriendUI friendUI = bar.GetComponent<sc_LobbyFriendUI>();
					friendUI.isProtocolSending = false;
					// The friend UI's collect_idx selects which friend gets the server's new
					// waiting time, and its countdown is then restarted.
					c_gv.friendsModel[friendUI.collect_idx].waiting = int.Parse(root["waiting"]);
					c_util.SetFriendCollectTime(c_gv.friendsModel);
					bar.SendMessage("Response_CollectChip");
				}
			}
			else if (type == 25) // INGAME_INFO: the slot chosen in the lobby
			{
				GameObject.Find("SLOT_list").SendMessage("Response_IngameInfo");
			}
			else if (type == 18) // MESSAGE
			{
				GameObject center = GameObject.Find("Popup_MessageCenter");
				if (center != null)
				{
					int acceptType = center.GetComponent<Popup_MessageCenter>().Accept_Type;
					if (acceptType == Popup_MessageCenter.Accept_Only)
						center.SendMessage("ResetMessageList_Accept_Only");
					else if (acceptType == Popup_MessageCenter.Accept_All)
						center.SendMessage("ResetMessageList_Accept_All");
				}
			}
		}
	}
}

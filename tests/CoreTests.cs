using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DorteRia.Networks;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// The game's core as the scenes join it: c_network's answers, the hourly countdown, ActionLoopManager, WebClient.
public class CoreTests
{
	[Fact]
	public void GuestLobby_HourlyBonusCountsDown_ThenIsCollectedThroughTheServer()
	{
		GameServer server = Boot("core");
		try {
			GameObject.Find("MAIN_UI").SendMessage("Click_GuestStart");
			EngineHost.RunUntilIdle();

			Assert.Equal("LobbyScene", StaticSet.CurrentSceneName);
			Assert.Equal("guest-7", c_gv.sCid);
			Assert.Equal("500", c_xml.jackpotInfoObj_test[0]["fst"]);
			Assert.Equal("Dana", c_xml.inviteObj[0]["first_name"]);
			Assert.Equal("5,000", Text("num_chips_13chars"));

			EngineHost.RunFor(2f);
			int left = c_gv.myInfo.collect_left_time;
			Assert.InRange(left, 1, 7);
			Assert.Equal("00:00:0" + left, Text("num_h") + ":" + Text("num_m") + ":" + Text("num_s"));
			Assert.Null(GameObject.Find("btn_collect_chip"));

			EngineHost.RunFor(8f);
			Assert.Null(GameObject.Find("collect_time"));
			GameObject.Find("BOTTOM").SendMessage("touchBtnBonusChips");
			for (int i = 0; i < 300 && c_gv.myInfo.coin == 5000; i++) EngineHost.Frame();
			EngineHost.Frame();

			KeyValuePair<string, Dictionary<string, string>> post = server.Requests.Last();
			Assert.Equal("m_collect_bonus_nf", post.Key);
			Assert.Equal("guest-7", post.Value["cid"]);
			Assert.Equal("6,000", Text("num_chips_13chars"));
			Assert.Equal("01:00:00", Text("num_h") + ":" + Text("num_m") + ":" + Text("num_s"));
			Assert.NotNull(GameObject.Find("collect_chip_effect"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void ActionLoopManager_StartsAnActionAtOnce_AndAnAwaitOneWhenThePreviousHasEnded()
	{
		EngineHost.Reset();
		List<string> log = new List<string>();
		IEnumerator Act(string name, float seconds)
		{
			log.Add(name + " start");
			yield return new WaitForSeconds(seconds);
			log.Add(name + " end");
		}

		ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage { mActionLoopDelegate = datas => Act("a", 1f) });
		ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage { mActionLoopDelegate = datas => Act("b", 0.5f) });
		ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage {
			mActionStartType = ActionLoopManager.ActionStartType.Await, mActionLoopDelegate = datas => Act("c", 0.1f) });
		EngineHost.RunFor(2f);

		Assert.Equal(new[] { "a start", "b start", "b end", "c start", "c end", "a end" }, log);
	}

	[Fact]
	public void WebClient_UnzipsAGzipAnswer_AndAFailedRequestOpensPopupRefresh_WhichReloadsTheScene()
	{
		GameServer server = Boot("core");
		try {
			WebClient web = GameObject.Find("WebClient").GetComponent<WebClient>();
			string answer = null;
			web.Request(StaticSet.SERVER_URL + "m_xml_version.php", new Dictionary<string, string> { { "zip", "1" } }, text => answer = text);
			EngineHost.RunUntilIdle();
			Assert.Contains("version_check=\"0\"", answer);

			web.Request(StaticSet.SERVER_URL + "m_missing.php", new Dictionary<string, string>(), text => answer = "answered");
			EngineHost.RunUntilIdle();
			Popup_Refresh popup = EngineHost.AllObjects.Select(o => o.GetComponent<Popup_Refresh>()).Single(p => p != null);
			Assert.NotEqual("answered", answer);

			int versionChecks = server.Requests.Count(r => r.Key == "m_xml_version");
			popup.gameObject.SendMessage("Click_Refresh");
			EngineHost.RunUntilIdle();

			Assert.Equal("MainScene", StaticSet.CurrentSceneName);
			Assert.Equal(versionChecks + 1, server.Requests.Count(r => r.Key == "m_xml_version"));
			Assert.DoesNotContain(EngineHost.AllObjects, o => o.GetComponent<Popup_Refresh>() != null);
		} finally {
			server.Stop();
		}
	}
}

/*
 * Drives game calls and scripts that sit outside any scene, through the host. Components are
 * attached by name, and protocol requests and animation events are sent. The engine is run until
 * idle, or for a number of frames, before the tests read component state, the forms the fake
 * server recorded and the lines the game logged. Each test boots a GameServer from a data folder,
 * keeps it for the whole test and stops it in finally, so a failing assert still shuts it down.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// The public calls and scripts that no scene of the game holds, reached as the Player reaches them (attach, call).
public class PublicTests
{
	/// <summary>
	/// Collects every line the booted game logs. The Facebook test clears it after login so that
	/// only the feed posts that follow are counted.
	/// </summary>
	readonly List<string> log = new List<string>();

	/// <summary>
	/// Boots on the given data folder, which is "public" unless a test names another, with log.Add
	/// as the sink for logged lines.
	/// </summary>
	GameServer Boot(string folder = "public") { return Game.Boot(folder, log.Add); }

	[Fact]
	public void GameStart_UseItem_Invite_PostTheirPages_AndTheParsedAnswersReachTheirReceivers()
	{
		GameServer server = Boot();
		try {
			// Attach returns the new component untyped; the cast lets the test read the answer
			// each receiver was handed.
			AnswerReceiver start = (AnswerReceiver)HostCommands.Attach("GameStartManager", "AnswerReceiver");
			AnswerReceiver failed = (AnswerReceiver)HostCommands.Attach("PopUp_LevelFailed", "AnswerReceiver");
			AnswerReceiver items = (AnswerReceiver)HostCommands.Attach("GamePlay_ItemManager", "AnswerReceiver");

			// The five arguments after the receiver's name come back in the first game start form
			// as gid and start items 1 to 4, which the assert on first checks further down.
			Protocol_GameStart.Request("GameStartManager", "7", "1", "0", "2", "0");
			EngineHost.RunUntilIdle();
			TASTYPOP_GameStart game = Assert.IsType<TASTYPOP_GameStart>(start.answer);
			Assert.Equal(new[] { "1", "k-77", "2500", "7", "3", "25", "1" },
				new[] { game.result, game.session_key, game.coin, game.gid, game.game_level, game.moveCount, game.tp_checked });
			// The first request names only the start manager's receiver, so the level-failed
			// receiver must still hold nothing.
			Assert.Null(failed.answer);

			// This second game start request is addressed to the level-failed popup's receiver,
			// and its answer is checked after the next run.
			Protocol_GameStart.Request("GamePlay_PopUp_LevelFailed", "7", "0", "0", "0", "0");
			Protocol_Use_Item.Request("42");
			Protocol_Invite.Request("https://example.invalid/request");
			EngineHost.RunUntilIdle();
			Assert.Equal("k-77", Assert.IsType<TASTYPOP_GameStart>(failed.answer).session_key);
			Assert.NotNull(Assert.IsType<TASTYPOP_Use_Item>(items.answer).ITEMINFO);

			// First picks the earlier of the two game start forms, the one sent with gid 7 and
			// items 1, 0, 2, 0.
			Dictionary<string, string> first = server.Requests.First(r => r.Key == "m_xml_game_start").Value;
			Assert.Equal(new[] { "7", "1", "0", "2", "0" }, new[] { first["gid"], first["start_item_1"], first["start_item_2"], first["start_item_3"], first["start_item_4"] });
			Assert.Equal("42", server.Requests.Single(r => r.Key == "m_xml_use_item").Value["target_id"]);
			Assert.Equal("https://example.invalid/request", server.Requests.Single(r => r.Key == "m_invite").Value["recvURL"]);
			// After the three requests, no object in the host may carry a Popup_Refresh component.
			Assert.DoesNotContain(EngineHost.AllObjects, o => o.GetComponent<Popup_Refresh>() != null);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void WebClient_Test_OnStart_SendsTheNormalItemThroughTheServer()
	{
		GameServer server = Boot();
		try {
			HostCommands.Attach("Tester", "WebClient_Test");
			EngineHost.RunUntilIdle();

			// Single fails the test if this page was sent twice or not at all. The item goes out
			// with an empty target_id.
			Dictionary<string, string> form = server.Requests.Single(r => r.Key == "m_xml_action_item_send").Value;
			Assert.Equal("normal", form["send_type"]);
			Assert.Equal("", form["target_id"]);
			Assert.DoesNotContain(EngineHost.AllObjects, o => o.GetComponent<Popup_Refresh>() != null);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void FacebookManager_PostsTheSlotLevelUpAndTotalWinFeeds_OfTheLoggedInPlayer()
	{
		GameServer server = Boot();
		try {
			GameObject.Find("MAIN_UI").SendMessage("Click_FacebookStart");
			EngineHost.RunUntilIdle();
			// The feed calls below are made only after the login has set c_gv.bLogin.
			Assert.True(c_gv.bLogin);
			log.Clear();

			FacebookManager facebook = GameObject.Find("FacebookManager").GetComponent<FacebookManager>();
			facebook.Feed_Slot_LevelUp("3", "5", StaticSet.SLOT3_NAME);
			facebook.Feed_Slot_TotalWin("12500", StaticSet.SLOT1_NAME);

			// Only logged lines with the feed POST prefix count, in call order, so feeds[0] is the
			// level-up and feeds[1] is the total win.
			List<string> feeds = log.Where(l => l.StartsWith("FB.API POST /me/feed ")).ToList();
			Assert.Equal(2, feeds.Count);
			Assert.Contains("slot3_levelup_5.png", feeds[0]);
			Assert.Contains("Mina Park just went up to level 5 in Slot 3 Slot!", feeds[0]);
			Assert.Contains("targetuid=100000000000001", feeds[0]);
			Assert.Contains("Mina Park just won 12500 chips in Slot 1 Slot!", feeds[1]);
			Assert.Contains("ca_source=20004", feeds[1]);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void DownLoadAssetBundle_FetchesBothBundlesFromTheAssetHost_ShowsTheLogo_ThenLoadsTestScene2()
	{
		GameServer server = Boot();
		// A second server serves the public/assets data folder as the asset host. Its Log is
		// replaced with a no-op.
		GameServer assets = AssetHost.Start(Data(Path.Combine("public", "assets")));
		assets.Log = text => { };
		try {
			HostCommands.Attach("AssetTest", "DownLoadAssetBundle");
			// Waits at most 300 frames for the logo plane. A bundle that never arrives then fails
			// on the next line instead of looping forever.
			for (int i = 0; i < 300 && GameObject.Find("Plane") == null; i++) EngineHost.Frame();
			Assert.Equal("UnityLogo", GameObject.Find("Plane").renderer.material.mainTexture.name);

			EngineHost.RunUntilIdle();
			Assert.Equal("TestScene2", Application.loadedLevelName);
			// The asset host must have served exactly these two bundles, the logo before the
			// scene.
			Assert.Equal(new[] { "bundles/UnityLogo_1.unity3d", "bundles/TestScene2_bundles.unity3d" }, assets.Requests.Select(r => r.Key));
			Assert.Null(GameObject.Find("AssetTest"));
			Assert.NotNull(GameObject.Find("WebClient"));
		} finally {
			// The asset host is stopped before the game server, and both stops run even when an
			// assert throws.
			assets.Stop();
			server.Stop();
		}
	}

	[Fact]
	public void AnimationEvents_EndTheLuckyBonusLever_AndASlotSymbolsWinAnimation_WhenTheHostDeliversThem()
	{
		// Boots on the slot1 data folder and plays through the lobby by clicks before any event is
		// sent.
		GameServer server = Boot("slot1");
		try {
			Click("MAIN_UI", "Click_GuestStart");
			Click("BOTTOM", "touchBtnLuckyBonus");
			Click("Popup_LuckyBonus", "StartReelSpin");
			Animator lever = GameObject.Find("Popup_LuckyBonus").GetComponent<Lucky_Bonus>().luckyBonus_Handle.handleAnim;
			Assert.True(lever.enabled && lever.isPlaying);
			// Delivers SetAnimState as an animation event to the object named handle, which must
			// switch the lever's Animator off.
			HostCommands.Event("handle", "SetAnimState");
			Assert.False(lever.enabled);
			Click("Popup_LuckyBonus", "Click_Close");

			Program.Click("SLOT_list", "touchBtnSlot", "1");
			RunUntil(() => Application.loadedLevelName == "GamePlay_Slot1");
			EngineHost.Frame();
			// The data folder changes only after the slot scene is up and a frame has run, so the
			// next spin's answer comes from slot1/anim.
			server.DataDir = Data(Path.Combine("slot1", "anim"));
			Program.Click("Reel_Set", "StartSlotSpin", null);
			GameObject line1 = null, line2 = null;
			RunUntil(() => (line1 = GameObject.Find("1(Clone)")) != null && EngineHost.AllObjects.Any(o => o.name == "2(Clone)"));
			// Looked up through EngineHost.AllObjects, because GameObject.Find returns only active
			// objects and this line is about to be hidden.
			line2 = EngineHost.AllObjects.Single(o => o.name == "2(Clone)");
			RunUntil(() => !line2.activeSelf);
			EngineHost.RunFor(3f);
			Assert.True(line1.activeSelf && !line2.activeSelf);   // the first win line waits for its last symbol's animation

			// Symbol_Idx[8] is the symbol whose animation event is sent next, under its clone's
			// name.
			GamePlay_Symbol_1 last = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>().Symbol_Idx[8].GetComponent<GamePlay_Symbol_1>();
			Assert.True(last.isAnimationPlaying);
			HostCommands.Event("slot01_symbol_9(Clone)", "SetAnimState");
			// Once that event arrives the second line shows and the first hides, so the lines take
			// turns only after the animation ends.
			RunUntil(() => line2.activeSelf);
			Assert.False(line1.activeSelf);
		} finally {
			server.Stop();
		}
	}
}

/*
 * Plays slot machine 4 through its scene as a player would, checking labels, symbol sprites,
 * manager flags and the spin requests the GameServer records. Enter loads the machine with one
 * answer folder and runs the engine to idle before the test's first check. log gathers the lines
 * EnterSlot hands to log.Add, and NoErrors, called last by several tests, fails on any error or
 * exception among them. Spins reduces the recorded requests to the spin endpoint's parameter
 * dictionaries, in the order sent, so tests can check cmd, bet and lineCount. Every test stops its
 * server in finally.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// Slot machine 4 as the Player runs it: a guest enters it from the lobby, then plays its buttons against the server
// stand-in's answers in tests/data/slot4/<case>/.
public class Slot4Tests
{
	/// <summary>
	/// Filled through the log.Add callback given to EnterSlot and scanned by NoErrors.
	/// </summary>
	List<string> log = new List<string>();
	GameServer server;

	void Enter(string folder)
	{
		server = EnterSlot(4, "slot4", folder, log.Add);
		EngineHost.RunUntilIdle();
	}

	/// <summary>
	/// Looked up on each read rather than cached, so it follows scene reloads.
	/// </summary>
	static GamePlay_SlotManager_4 Manager { get { return GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_4>(); } }
	/// <summary>
	/// Each entry is a whole parameter dictionary rather than just its cmd, so bet and lineCount
	/// can be checked as well.
	/// </summary>
	List<Dictionary<string, string>> Spins { get { return server.Requests.Where(r => r.Key == "m_xml_reel_spin_4_nf").Select(r => r.Value).ToList(); } }
	/// <summary>
	/// Keeps lines that start with Error or contain Exception; comparing their newline-joined text
	/// with an empty string means a failure prints every such line.
	/// </summary>
	void NoErrors() { Assert.Equal("", string.Join("\n", log.Where(l => l.StartsWith("Error") || l.Contains("Exception")))); }

	[Fact]
	public void S4_1_Enter_FillsTheReels_AndPlaysTheBonusSpinsLeftAtTheBet()
	{
		Enter("enter");
		try {
			Assert.Equal("GamePlay_Slot4", Application.loadedLevelName);
			for (int i = 1; i <= 5; i++) {
				Transform reel = GameObject.Find("Reel_" + i).transform;
				// Only active children count: each of the five reels must show exactly six
				// symbols, each named by an integer from 47 to 60.
				List<GameObject> symbols = Enumerable.Range(0, reel.childCount).Select(k => reel.GetChild(k).gameObject).Where(g => g.activeSelf).ToList();
				Assert.Equal(6, symbols.Count);
				Assert.All(symbols, s => Assert.InRange(int.Parse(Sprite(s)), 47, 60));
			}
			// The two bonus spins left run at once, at the bet the bet panel shows, to the total win.
			FramesUntil(() => Manager.SlotMode == GamePlayDatas.STATE_NORMAL);
			Assert.Equal(new[] { "BONUSFREESPIN", "BONUSFREESPIN" }, Spins.Select(s => s["cmd"]));
			// Both resumed bonus spins go out at bet 100, the bet the panel shows.
			Assert.All(Spins, s => Assert.Equal("100", s["bet"]));
			Assert.Equal("1,500", Text("totalwin_txt"));
			Assert.Equal("100", Text("betText"));
			Assert.Equal("30", Text("lineText"));
			// 100 x 30 lines = 3,000.
			Assert.Equal("3,000", Text("totalbetText"));
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Manager.SlotMode);
			Assert.True(Shown("BT_Spin"));
			Assert.False(Shown("BonusMode_Set"));
			NoErrors();
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_2_BetAndLines_WrapPastTheirEnds_AndTheJackpotFollowsTheBet()
	{
		Enter("spin");
		try {
			List<string> seen = new List<string>();
			// Each press records bet x lines = total bet and the jackpot read-out, so one list
			// shows the whole sequence.
			void Press(string method) { Click("GamePlay_UIManager", method); seen.Add(Text("betText") + "x" + Text("lineText") + "=" + Text("totalbetText") + " " + Text("JackPot_amount_2")); }
			// Upward the bet goes 100, 1, 5, 100 and downward 100, 5, 1, 100, wrapping at both
			// ends; lines wrap from 30 to 1 and back, then step down to 29.
			foreach (string m in new[] { "betPlus", "betPlus", "betPlus", "betMinus", "betMinus", "betMinus", "linePlus", "lineMinus", "lineMinus", "betMinus", "betMax" })
				Press(m);
			// The jackpot is 500 times the bet whatever the lines: 500 x 1 = 500, 500 x 5 = 2,500,
			// 500 x 100 = 50,000. The last entry shows betMax putting lines back to 30 after 5 x
			// 29 = 145.
			Assert.Equal(new[] {
				"1x30=30 500", "5x30=150 2,500", "100x30=3,000 50,000",
				"5x30=150 2,500", "1x30=30 500", "100x30=3,000 50,000",
				"100x1=100 50,000", "100x30=3,000 50,000", "100x29=2,900 50,000", "5x29=145 2,500", "100x30=3,000 50,000" }, seen);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_3_Spin_LosesThenWinsOnTwoLines_ThenFindsTooFewChips()
	{
		Enter("spin");
		try {
			Click("Reel_Set", "StartSlotSpin");
			Assert.Equal("SPIN", Spins[0]["cmd"]);
			Assert.Equal("30", Spins[0]["lineCount"]);
			Assert.Equal("3,000", Text("num_chips_13chars"));
			Assert.Equal("0", Text("winText"));
			// Symbol_Idx holds the 15 cells in order, and each must show the losing answer's
			// sprite.
			Assert.Equal(new[] { "52", "53", "54", "57", "58", "55", "56", "59", "52", "53", "57", "58", "60", "55", "56" }, Manager.Symbol_Idx.Select(Sprite));

			Click("Reel_Set", "StartSlotSpin");
			Assert.Equal("1,500", Text("winText"));
			Assert.Equal("1,500", Text("num_chips_13chars"));
			// Cell 7, which lies on the third reel (Reel_Item[2]), becomes that reel's long wild
			// in this answer.
			Assert.Same(Manager.Symbol_Idx[7], Manager.Reel_Item[2].LongWild);
			// The win lines take turns; each turn ends with its symbols' animation (an animation event).
			EngineHost.RunFor(0.5f);
			Assert.True(Shown("1(Clone)"));
			Assert.False(Shown("2(Clone)"));
			// Sends SetAnimState to a symbol of the first line, as its animation event would,
			// which ends that line's turn.
			Program.Click("slot04_symbol_48(Clone)", "SetAnimState", null);
			EngineHost.RunFor(0.5f);
			Assert.False(Shown("1(Clone)"));
			Assert.True(Shown("2(Clone)"));

			Click("Reel_Set", "StartSlotSpin");
			// With 1,500 chips against a 3,000 total bet, no third spin is requested, the
			// need-chips popup exists and Spin stays shown.
			Assert.Equal(2, Spins.Count);
			Assert.NotNull(EngineHost.AllObjects.FirstOrDefault(o => o.name == "Popup_NeedChips(Clone)"));
			Assert.True(Shown("BT_Spin"));
			NoErrors();
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_4_StopEndsTheSpinAtOnce_AutoSpinGoesOnThroughAWinOfZero_UntilTurnedOff()
	{
		Enter("auto");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			FramesUntil(() => Manager.isResponse);
			// Time.time at the stop press bounds how long the reels take to finish after it.
			float stopped = Time.time;
			Program.Click("Reel_Set", "StopSlotSpin", null);
			FramesUntil(() => Manager.isAllEnd);
			Assert.InRange(Time.time - stopped, 0f, 2f);   // unstopped, the last reel gets its symbols 2.25 s after the answer
			Assert.True(Shown("BT_Spin"));

			// Held for a second: auto spin; the win of zero (answer 2) does not end it.
			Program.Click("Reel_Set", "SwitchAutoSpin", null);
			EngineHost.RunFor(1.1f);
			Assert.True(Manager.isAutoSpin);
			Assert.True(Shown("BT_Auto"));
			// Four spin requests: the stopped manual spin plus three auto spins, none of them
			// clicked.
			FramesUntil(() => Spins.Count == 4);
			FramesUntil(() => Manager.isResponse);
			Program.Click("Reel_Set", "StopAutoSpin", null);
			EngineHost.RunUntilIdle();
			Assert.False(Manager.isAutoSpin);
			// Stopping auto spin while the fourth spin's answer is in sends no fifth request.
			Assert.Equal(4, Spins.Count);
			Assert.True(Shown("BT_Spin"));
			Assert.False(Shown("BT_Auto"));
			NoErrors();
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_5_BonusSpins_LandingScatters_GoOnIntoFreeSpins_ToTheTotalWin()
	{
		Enter("bonus");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// The first SPIN turns on bonus mode: the bonus count reads x3 and FreeSpin replaces
			// Spin.
			FramesUntil(() => Manager.SlotMode == GamePlayDatas.STATE_BONUS);
			Assert.Equal("x3", Text("bonus_Count_txt"));
			Assert.True(Shown("BonusMode_Set"));
			Assert.True(Shown("BT_FreeSpin"));
			Assert.False(Shown("BT_Spin"));

			// Bonus mode then gives way to scatter mode, which hides the bonus set.
			FramesUntil(() => Manager.SlotMode == GamePlayDatas.STATE_SCATTER);
			Assert.False(Shown("BonusMode_Set"));
			// The 120 passed here leaves room for the long bonus-then-free-spin run to reach its
			// total win.
			RunUntil(() => Shown("totalwin_txt"), 120f);
			// SPIN, two BONUSFREESPIN, then two FREESPIN: the free spins follow the bonus spins
			// within one round, with a single total win of 5,400.
			Assert.Equal(new[] { "SPIN", "BONUSFREESPIN", "BONUSFREESPIN", "FREESPIN", "FREESPIN" }, Spins.Select(s => s["cmd"]));
			Assert.Equal("5,400", Text("totalwin_txt"));
			EngineHost.RunFor(7f);
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Manager.SlotMode);
			Assert.True(Shown("BT_Spin"));
			Assert.False(Shown("BT_FreeSpin"));
			NoErrors();
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_6_LevelUp_ShowsTheMachineAndPlayerLevelUps_AndRaisesTheMaxBet()
	{
		Enter("levelup");
		try {
			Click("Reel_Set", "StartSlotSpin");
			// Machine level 2 and player level 2 both show right after the spin.
			Assert.Equal("2", Text("level_txt"));
			Assert.Equal("+2 Lucky Bonus", Text("reward_spin_txt"));
			Assert.Equal("2", Text("num_slot_info"));
			Assert.Equal("2", Text("txt_user_info"));
			Assert.EndsWith(" Chips Bonus", Text("rewardChip"));
			EngineHost.RunFor(8f);
			// Eight seconds later the level-up popup is parked again at -1500.
			Assert.Equal(-1500f, GameObject.Find("Popup_LevelUp").transform.position.y);
			// betMax now reaches 200, where it reached 100 before the level-up (see S4_2).
			Click("GamePlay_UIManager", "betMax");
			Assert.Equal("200", Text("betText"));
			NoErrors();
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_7_BackToTheLobby()
	{
		Enter("spin");
		try {
			Click("GamePlay_UIManager", "MoveToLobby");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			// The lobby's slot list is back and the slot scene's Reel_Set is gone.
			Assert.NotNull(GameObject.Find("SLOT_list"));
			Assert.Null(GameObject.Find("Reel_Set"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void JackPotNotSpin_CountsUpTheReceipt_ThenShowsTheTotalWin()
	{
		Enter("jackpot");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Waits until the jackpot panel exists and its total_amount reads the full $ 50,000.
			FramesUntil(() => GameObject.Find("JackPot/total_amount") != null && Text("JackPot/total_amount") == "$ 50,000");
			// Exactly one receipt request so far, naming machine 4 as mid.
			Assert.Equal("4", server.Requests.Single(r => r.Key == "m_xml_receipt_jackpot").Value["mid"]);
			EngineHost.RunUntilIdle();
			Assert.Equal("50,000", Text("totalwin_txt"));
			Assert.Equal("147,000", Text("num_chips_13chars"));
			EngineHost.RunFor(7f);
			Assert.Equal("50,000", Text("winText"));
			Assert.False(Manager.isJackPot);
			Assert.True(Shown("BT_Spin"));

			// A second jackpot in the scene waits for its own receipt, here answered only after the slide-in (the server
			// answers once it can take hold of its request list).
			Program.Click("Reel_Set", "StartSlotSpin", null);
			FramesUntil(() => Manager.isResponse);
			// Holding the lock on server.Requests through 5 s of engine time keeps the server from
			// answering the second receipt until the slide-in is over.
			lock (server.Requests) EngineHost.RunFor(5f);
			EngineHost.RunUntilIdle();
			// Two receipts are requested in all, and the chips still read 147,000.
			Assert.Equal(2, server.Requests.Count(r => r.Key == "m_xml_receipt_jackpot"));
			Assert.Equal("147,000", Text("num_chips_13chars"));
			NoErrors();
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S4_4_ASpinDuringAMegaWin_HidesEveryTierShown()
	{
		Enter("megawin");
		try {
			GamePlay_EffectManager_4 effect = Manager.gamePlay_EffectManager_4;
			Program.Click("Reel_Set", "StartSlotSpin", null);
			FramesUntil(() => effect.Superwin.activeSelf);
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// A second StartSlotSpin while Superwin is active hides both it and its particle at
			// once.
			Assert.False(effect.Superwin.activeSelf);
			Assert.False(effect.Superwin_Particle.activeSelf);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void PayTable_OpensOnlyWhileTheReelsRest_TurnsToPageTwo_AndCloses()
	{
		Enter("spin");
		try {
			Transform table = GameObject.Find("Popup_PayTable").transform;
			Program.Click("Reel_Set", "StartSlotSpin", null);
			Program.Click("Popup_PayTable", "StartPayTableAnimation", null);
			// Pressed while the reels spin, the pay table stays parked at -1500.
			Assert.Equal(-1500f, table.position.y);
			EngineHost.RunUntilIdle();

			Click("Popup_PayTable", "StartPayTableAnimation");
			// Once the spin has settled, the same press brings the table up to y 0.
			Assert.Equal(0f, table.position.y);
			Assert.True(Shown("table1"));
			Click("Popup_PayTable", "OpenTable2");
			Assert.True(Shown("table2"));
			Assert.False(Shown("table1"));
			Click("Popup_PayTable", "DownPayTableAnimation");
			Assert.Equal(-1500f, table.position.y);
		} finally {
			server.Stop();
		}
	}
}

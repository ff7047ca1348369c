/*
 * Enters slot machine 1 through EnterSlot with a per-test data case and presses its buttons by
 * message. It then checks on-screen texts, the state of the Reel_Set's GamePlay_SlotManager_1 and
 * the spin forms the server recorded. Spin commands are read in send order, so a test checks both
 * how many spins went out and of which kind. Chip texts trace the totals. In the spin case the
 * Player enters with 100,000, each paid spin takes the 3,000 total bet, and wins are added on top.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// Slot machine 1 as the Player runs it: guest start, the lobby's slot 1, then the slot's buttons. Each test's server
// answers come from tests/data/slot1/<case>/ (the machine's spin page is a folder of answers, one a spin).
public class Slot1Tests
{
	/// <summary>
	/// Passes on slot number 1, the slot1 data root and the case folder name. The caller must stop
	/// the returned server.
	/// </summary>
	static GameServer Enter(string slotCase) { return EnterSlot(1, "slot1", slotCase); }

	/// <summary>
	/// Looks the manager up again on each use, so it follows the current scene. Once Reel_Set is
	/// gone, GetComponent is called on null and throws.
	/// </summary>
	static GamePlay_SlotManager_1 Slot { get { return GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>(); } }
	/// <summary>
	/// Keeps only the cmd field of each slot 1 spin form, in the order the server recorded them.
	/// </summary>
	static List<string> Commands(GameServer server) { return server.Requests.Where(r => r.Key == "m_xml_reel_spin_1_nf").Select(r => r.Value["cmd"]).ToList(); }

	[Fact]
	public void S1_1_Enter_FillsTheReels_ShowsBetAndLines_AndResumesPendingBonusSpins()
	{
		GameServer server = Enter("enter");
		try {
			for (int i = 1; i <= 5; i++)
				Assert.Equal(6, GameObject.Find("Reel_" + i).GetComponentsInChildren<GamePlay_Symbol_1>().Length);
			Assert.Equal("100", Text("num_bet"));
			Assert.Equal("30", Text("num_line"));
			// Total bet is bet times lines: 100 × 30 = 3,000.
			Assert.Equal("3,000", Text("num_totalbet"));
			Assert.Equal(GamePlayDatas.STATE_BONUS, Slot.SlotMode);
			// The enter case leaves bonus spins pending, so the slot resumes them without a click.
			// The newest request is then the first spin form, which carries the saved bet of 100.
			RunUntil(() => Commands(server).Count == 1);
			KeyValuePair<string, Dictionary<string, string>> first = server.Requests.Last();
			Assert.Equal("BONUSFREESPIN", first.Value["cmd"]);
			Assert.Equal("100", first.Value["bet"]);

			RunUntil(() => GameObject.Find("totalwin_txt") != null);
			Assert.Equal("9,000", Text("totalwin_txt"));
			// Two bonus free spins are played before the 9,000 total win is shown. The mode is
			// back to normal once btn_spin returns.
			Assert.Equal(new[] { "BONUSFREESPIN", "BONUSFREESPIN" }, Commands(server));
			RunUntil(() => GameObject.Find("btn_spin") != null);
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot.SlotMode);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_2_BetAndLines_ChangeAndWrapPastTheirEnds_AndTheJackpotFollowsTheBet()
	{
		GameServer server = Enter("spin");
		try {
			// From the bet of 100, one step up wraps to the lowest bet of 1. Total bet becomes 1 ×
			// 30 = 30, and the jackpot shown is 500 times the bet.
			Program.Click("GamePlay_UIManager", "betPlus", null);
			EngineHost.Frame();
			EngineHost.Frame();
			Assert.Equal("1", Text("num_bet"));
			Assert.Equal("30", Text("num_totalbet"));
			Assert.Equal("500", Text("num_jackpot"));
			Click("GamePlay_UIManager", "betPlus");
			// Two steps from 1 reach 100, and one step down from there gives 5, so the bets
			// asserted here run 1, 5, 100 and wrap.
			Click("GamePlay_UIManager", "betPlus");
			Assert.Equal("100", Text("num_bet"));
			Click("GamePlay_UIManager", "betMinus");
			Assert.Equal("5", Text("num_bet"));
			// One line fewer at bet 5 gives 5 × 29 = 145.
			Click("GamePlay_UIManager", "lineMinus");
			Assert.Equal("29", Text("num_line"));
			Assert.Equal("145", Text("num_totalbet"));
			// From 29 lines, two steps up pass 30 and wrap to 1.
			Click("GamePlay_UIManager", "linePlus");
			Click("GamePlay_UIManager", "linePlus");
			Assert.Equal("1", Text("num_line"));
			// betMax sets both the highest bet and all 30 lines.
			Click("GamePlay_UIManager", "betMax");
			Assert.Equal("100", Text("num_bet"));
			Assert.Equal("30", Text("num_line"));
			Assert.Equal("3,000", Text("num_totalbet"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_3_Spin_Loses_ThenWinsOnTwoLinesWithABigWin()
	{
		GameServer server = Enter("spin");
		try {
			// The spin takes the 3,000 total bet at once, 100,000 − 3,000 = 97,000, while btn_stop
			// is up.
			Program.Click("Reel_Set", "StartSlotSpin", null);
			Assert.Equal("97,000", Text("num_chips_13chars"));
			Assert.NotNull(GameObject.Find("btn_stop"));
			RunUntil(() => GameObject.Find("btn_spin") != null);
			Assert.Equal("0", Text("num_win"));

			// The second spin takes 3,000 more and wins 40,000 on two lines: 97,000 − 3,000 +
			// 40,000 = 134,000.
			Program.Click("Reel_Set", "StartSlotSpin", null);
			RunUntil(() => GameObject.Find("Bigwin") != null);
			Assert.NotNull(GameObject.Find("1(Clone)"));
			Assert.NotNull(GameObject.Find("2(Clone)"));
			Assert.Equal("134,000", Text("num_chips_13chars"));
			Assert.Equal("40,000", Text("num_win"));
			// After the big win effect leaves, the effect manager's total still shows the whole
			// win.
			RunUntil(() => GameObject.Find("Bigwin") == null);
			Assert.Equal("40,000", Slot.gamePlay_EffectManager_1.total_amount.text);
			Assert.Equal(new[] { "SPIN", "SPIN" }, Commands(server));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_3_NotEnoughChips_OpensPopupNeedChips_AndSpinsNothing()
	{
		GameServer server = Enter("needchips");
		try {
			// No spin form may reach the server and the chips stay at 2,000, so the refusal comes
			// before any request.
			Click("Reel_Set", "StartSlotSpin");
			Assert.NotNull(GameObject.Find("Popup_NeedChips(Clone)"));
			Assert.Empty(Commands(server));
			Assert.Equal("2,000", Text("num_chips_13chars"));
			Assert.NotNull(GameObject.Find("btn_spin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_4_StopStopsTheReelsAtOnce_AndAutoSpinChainsSpinsUntilTurnedOff()
	{
		GameServer server = Enter("auto");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Stop is pressed only after the answer has arrived, and every reel must have ended
			// within two seconds.
			RunUntil(() => Slot.isResponse);
			Program.Click("Reel_Set", "StopSlotSpin", null);
			EngineHost.RunFor(2f);
			Assert.True(Slot.isAllEnd);
			Assert.NotNull(GameObject.Find("btn_spin"));

			Program.Click("Reel_Set", "SwitchAutoSpin", null);
			// With auto spin on, spins follow one another without more clicks until at least four
			// are recorded.
			RunUntil(() => Commands(server).Count >= 4);
			Assert.True(Slot.isAutoSpin);
			Assert.NotNull(GameObject.Find("btn_auto"));
			RunUntil(() => Slot.isResponse);
			Click("Reel_Set", "StopAutoSpin");
			// Counted right after the stop, so ten more seconds must add no spin form.
			int spins = Commands(server).Count;
			EngineHost.RunFor(10f);
			Assert.False(Slot.isAutoSpin);
			Assert.Equal(spins, Commands(server).Count);
			Assert.NotNull(GameObject.Find("btn_spin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_5_AWinThatStartsBonusSpins_PlaysThemAndTheScatterSpinsWonDuringThem_ToTheirTotalWin()
	{
		GameServer server = Enter("freespins");
		try {
			// This spin's answer starts three bonus spins.
			Program.Click("Reel_Set", "StartSlotSpin", null);
			RunUntil(() => GameObject.Find("BonusPopup") != null);
			Assert.Equal("x3", Text("bonus_Count_txt"));
			// The whole bonus run gets up to 60 seconds, longer than the other waits.
			RunUntil(() => GameObject.Find("totalwin_txt") != null, 60f);
			Assert.Equal("21,000", Text("totalwin_txt"));
			// The scatter spin won during the bonus spins is played after both of them.
			Assert.Equal(new[] { "SPIN", "BONUSFREESPIN", "BONUSFREESPIN", "FREESPIN" }, Commands(server));
			RunUntil(() => Slot.SlotMode == GamePlayDatas.STATE_NORMAL && GameObject.Find("btn_spin") != null);
			Assert.Equal("121,000", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_6_LevelUp_ShowsTheNewSlotLevelsRewards_AndThePlayerLevelUpToast()
	{
		GameServer server = Enter("levelup");
		try {
			// One spin raises the slot level to 2. The level popup, the toast and both info texts
			// show the new values.
			Click("Reel_Set", "StartSlotSpin");
			Assert.Equal("2", Text("level_txt"));
			Assert.Equal("+2 Lucky Bonus", Text("reward_spin_txt"));
			Assert.Equal("2000 Bonus Chips", Text("reward_chip_txt"));
			Assert.Equal("4000 Chips Bonus", Text("rewardChip"));
			Assert.Equal("2", Text("num_slot_info"));
			Assert.Equal("2", Text("txt_user_info"));
			Assert.Equal(6, c_gv.myInfo.lobby_freespin);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S1_7_BackToTheLobby()
	{
		GameServer server = Enter("spin");
		try {
			// Leaving loads LobbyScene with the chips as they were on entry, since no spin was
			// made.
			Click("GamePlay_UIManager", "MoveToLobby");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			Assert.Null(GameObject.Find("Reel_Set"));
			Assert.Equal("100,000", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void JackpotWheel_SpinsUntilThePointerMeetsTheWonSegment_ThenPaysTheReceipt()
	{
		GameServer server = Enter("jackpot");
		try {
			// This spin's answer opens the jackpot wheel, which shows 50,000 on segment 1 and
			// 1,000 on segment 4.
			Click("Reel_Set", "StartSlotSpin");
			Assert.Equal("50,000", Text("jackpot_amount_1"));
			Assert.Equal("1,000", Text("jackpot_amount_4"));
			// Starting the wheel sends the jackpot receipt at once, with mid 1 for this slot,
			// before any chips are paid.
			Click("Popup_Jackpot_Slot1", "StartSpin");
			Assert.Equal("m_xml_receipt_jackpot", server.Requests.Last().Key);
			Assert.Equal("1", server.Requests.Last().Value["mid"]);
			Assert.Equal("97,000", Text("num_chips_13chars"));

			// The contact with segment 1 stands for the pointer meeting the won segment. Only then
			// is 50,000 paid: 97,000 + 50,000 = 147,000.
			Program.Contact("SpinPoint", "1");
			RunUntil(() => GameObject.Find("totalwin_txt") != null);
			Assert.Equal("50,000", Text("totalwin_txt"));
			Assert.Equal("147,000", Text("num_chips_13chars"));
			RunUntil(() => GameObject.Find("btn_spin") != null && !Slot.isJackPot);
			Assert.Equal("50,000", Text("num_win"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void PayTable_OpensOnlyWhileTheReelsRest_TurnsToPageTwo_AndCloses()
	{
		GameServer server = Enter("spin");
		try {
			// Opening the pay table while the reels turn must leave table1 hidden.
			Program.Click("Reel_Set", "StartSlotSpin", null);
			Program.Click("Popup_PayTable", "StartPayTableAnimation", null);
			Assert.Null(GameObject.Find("table1"));
			RunUntil(() => GameObject.Find("btn_spin") != null);

			Click("Popup_PayTable", "StartPayTableAnimation");
			Assert.NotNull(GameObject.Find("table1"));
			Click("Popup_PayTable", "OpenTable2");
			Assert.Null(GameObject.Find("table1"));
			Assert.NotNull(GameObject.Find("table2"));
			Click("Popup_PayTable", "DownPayTableAnimation");
			// Closing moves the popup back down to y −1500.
			Assert.Equal(-1500f, GameObject.Find("Popup_PayTable").transform.position.y);
		} finally {
			server.Stop();
		}
	}
}

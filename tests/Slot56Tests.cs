/*
 * Plays slot machines 5 and 6 through their scenes as a player would, one feature per test; each
 * test enters the given slot with its answer case and stops the server in finally. Slot5, Slot6,
 * Reel5 and Reel6 look their components up by name on each call, so they always read the loaded
 * scene. Spins filters the recorded requests to the spin endpoint of the slot number it is given
 * and returns their cmd values in order. Up tells a popup on screen from one parked below. Tests
 * mostly wait with RunUntil on a visible result, such as Spin showing again or a popup rising,
 * rather than on fixed times.
 */
using System.Collections.Generic;
using System.Linq;
using DorteRia.Networks;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// Slot machines 5 and 6 as the Player runs them: guest start, the lobby's slot choice (L13), then the slot's buttons.
// Each test's server answers come from tests/data/slot56/<case>/ (the spin page is a folder of answers, one a spin).
public class Slot56Tests
{
	/// <summary>
	/// Both machines share the slot56 data folder, so each case name selects one machine's answers.
	/// </summary>
	static GameServer Enter(int slot, string slotCase) { return EnterSlot(slot, "slot56", slotCase); }

	/// <summary>
	/// Both properties read the same Reel_Set object, so each one fits only its own slot's scene.
	/// </summary>
	static GamePlay_SlotManager_5 Slot5 { get { return GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_5>(); } }
	static GamePlay_SlotManager_6 Slot6 { get { return GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_6>(); } }
	static GamePlay_ReelManager_5 Reel5(int n) { return GameObject.Find("Reel_" + n).GetComponent<GamePlay_ReelManager_5>(); }
	static GamePlay_ReelManager_6 Reel6(int n) { return GameObject.Find("Reel_" + n).GetComponent<GamePlay_ReelManager_6>(); }
	/// <summary>
	/// The endpoint name carries the slot number: slot 5 reads m_xml_reel_spin_5_nf and slot 6
	/// reads m_xml_reel_spin_6_nf.
	/// </summary>
	static List<string> Spins(GameServer server, int slot) { return server.Requests.Where(r => r.Key == "m_xml_reel_spin_" + slot + "_nf").Select(r => r.Value["cmd"]).ToList(); }
	// The popup is on screen while it sits at y 0 (it parks at -1500).
	static bool Up(string popup) { return GameObject.Find(popup).transform.position.y > -1000f; }

	[Fact]
	public void L13_TheLobbysSlotChoice_AsksTheSlotsInGameInfo_AndLoadsItsScene()
	{
		GameServer server = Enter(6, "");
		try {
			// Entering slot 6 sends exactly one in-game info request, carrying the slot number as
			// mid and the player id as cid.
			KeyValuePair<string, Dictionary<string, string>> info = server.Requests.Single(r => r.Key == "m_ingame_info_nf");
			Assert.Equal("6", info.Value["mid"]);
			Assert.Equal("guest-0001", info.Value["cid"]);
			// After the scene loads, iSlotNum is 6 and iGameState is 3, against 2 in the lobby.
			Assert.Equal(6, c_gv.iSlotNum);
			Assert.Equal(3, c_gv.iGameState);
			// The info answer's free_spin value is kept in c_xml.ingameInfoObj.
			Assert.Equal("0", c_xml.ingameInfoObj["free_spin"]);
			Assert.NotNull(Slot6);
			Assert.Equal(6, GamePlayDatas.machineID);
			Assert.Equal("1", Text("num_slot_info"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_1_Enter_FillsTheReels_AndResumesPendingBonusSpinsWithTheSavedLongWild()
	{
		GameServer server = Enter(5, "s5_enter");
		try {
			// GetComponentsInChildren finds six slot-5 symbol components on each of the five
			// reels.
			for (int i = 1; i <= 5; i++) Assert.Equal(6, GameObject.Find("Reel_" + i).GetComponentsInChildren<GamePlay_Symbol_5>().Length);
			Assert.All(Slot5.Symbol_Idx, symbol => Assert.NotNull(symbol));
			// The saved bonus state brings bonus mode back without a click.
			RunUntil(() => Slot5.SlotMode == GamePlayDatas.STATE_BONUS);
			Assert.Equal("200", Text("betText"));
			Assert.Equal("30", Text("lineText"));
			// 200 x 30 lines = 6000; slots 5 and 6 show the total bet without a thousands
			// separator, unlike their chip counts.
			Assert.Equal("6000", Text("totalbetText"));
			// Reel 3 carries the saved long wild into the resumed spins.
			Assert.NotNull(Reel5(3).longsymbol);
			RunUntil(() => Spins(server, 5).Count == 1);
			Assert.Equal("BONUSFREESPIN", Spins(server, 5)[0]);

			RunUntil(() => Up("Popup_TotalWin"));
			// Two BONUSFREESPIN requests run out the pending spins before the total win of 1,500
			// is shown.
			Assert.Equal(new[] { "BONUSFREESPIN", "BONUSFREESPIN" }, Spins(server, 5));
			Assert.Equal("1,500", Text("totalwin_txt"));
			RunUntil(() => Shown("BT_Spin"));
			// Once Spin is back the mode is normal and FreeSpin is hidden.
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot5.SlotMode);
			Assert.False(Shown("BT_FreeSpin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_1_Enter_FillsTheReels_AndResumesPendingFreeSpins()
	{
		GameServer server = Enter(6, "s6_enter");
		try {
			for (int i = 1; i <= 5; i++) Assert.Equal(6, GameObject.Find("Reel_" + i).GetComponentsInChildren<GamePlay_Symbol_6>().Length);
			Assert.Equal("6000", Text("totalbetText"));
			// Pending free spins put slot 6 into scatter mode with FreeSpin shown.
			RunUntil(() => Slot6.SlotMode == GamePlayDatas.STATE_SCATTER);
			Assert.True(Shown("BT_FreeSpin"));
			RunUntil(() => Up("Popup_TotalWin"));
			// Two FREESPIN answers make up the total win of 2,400.
			Assert.Equal(new[] { "FREESPIN", "FREESPIN" }, Spins(server, 6));
			Assert.Equal("2,400", Text("totalwin_txt"));
			RunUntil(() => Shown("BT_Spin"));
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot6.SlotMode);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_2_BetWrapsThroughItsSmallSteps_AndTheTotalBetFollows()
	{
		GameServer server = Enter(5, "");
		try {
			// From the entry bet of 100, betPlus wraps round to 1: 1 x 30 = 30.
			Click("GamePlay_UIManager", "betPlus");
			Assert.Equal("1", Text("betText"));
			Assert.Equal("30", Text("totalbetText"));
			Click("GamePlay_UIManager", "betPlus");
			Assert.Equal("5", Text("betText"));
			Click("GamePlay_UIManager", "betPlus");
			Assert.Equal("100", Text("betText"));
			// betMinus goes from 100 back to 5; betMax returns to 100, so 100 x 30 = 3000.
			Click("GamePlay_UIManager", "betMinus");
			Assert.Equal("5", Text("betText"));
			Click("GamePlay_UIManager", "betMax");
			Assert.Equal("100", Text("betText"));
			Assert.Equal("3000", Text("totalbetText"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_2_LinesWrapAtTheirEnds_AndBetAndLinesHoldWhileTheReelsSpin()
	{
		GameServer server = Enter(6, "s6_bet");
		try {
			// At bet 200, linePlus from 30 wraps to 1: 200 x 1 = 200. lineMinus wraps back to 30,
			// then 29 gives 200 x 29 = 5800.
			Click("GamePlay_UIManager", "linePlus");
			Assert.Equal("1", Text("lineText"));
			Assert.Equal("200", Text("totalbetText"));
			Click("GamePlay_UIManager", "lineMinus");
			Assert.Equal("30", Text("lineText"));
			Click("GamePlay_UIManager", "lineMinus");
			Assert.Equal("5800", Text("totalbetText"));

			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Both presses come while the reels spin and change nothing: bet stays 200, lines stay
			// 29 and the request carries lineCount 29.
			Program.Click("GamePlay_UIManager", "betPlus", null);
			Program.Click("GamePlay_UIManager", "linePlus", null);
			Assert.Equal("200", Text("betText"));
			Assert.Equal("29", Text("lineText"));
			RunUntil(() => Shown("BT_Spin"));
			Assert.Equal("29", server.Requests.Last().Value["lineCount"]);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_3_Spin_Loses_ThenWinsOnTwoLines_OnTheAnswersSymbols()
	{
		GameServer server = Enter(5, "s5_spin");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Stop replaces Spin at once after the press.
			Assert.True(Shown("BT_Stop"));
			RunUntil(() => Shown("BT_Spin"));
			Assert.Equal("97,000", Text("num_chips_13chars"));
			Assert.Equal("0", Text("winText"));
			KeyValuePair<string, Dictionary<string, string>> spin = server.Requests.Last();
			Assert.Equal("SPIN", spin.Value["cmd"]);
			Assert.Equal("200", spin.Value["bet"]);
			Assert.Equal("30", spin.Value["lineCount"]);
			// Cells 0 to 14, in order, must show the losing answer's sprites.
			Assert.Equal(new[] { "64", "65", "66", "67", "68", "69", "72", "73", "74", "64", "65", "66", "67", "68", "69" }, Slot5.Symbol_Idx.Select(Sprite));

			Click("Reel_Set", "StartSlotSpin");
			RunUntil(() => Shown("BT_Spin"));
			Assert.Equal("98,500", Text("num_chips_13chars"));
			// The winning spin shows 4500 on winText, chips become 98,500, and cells 5, 6 and 7
			// all show the same symbol.
			Assert.Equal("4500", Text("winText"));
			Assert.Equal(new[] { "69", "69", "69" }, new[] { 5, 6, 7 }.Select(i => Sprite(Slot5.Symbol_Idx[i])));
			// win has two entries for the two winning lines, and playAnim is set.
			Assert.Equal(2, Slot5.gamePlay_EffectManager_5.win.Length);
			Assert.True(Slot5.gamePlay_EffectManager_5.playAnim);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_3_ASpinThatWins_ThenTooFewChipsForTheNext_OpensPopupNeedChips()
	{
		GameServer server = Enter(6, "s6_spin");
		try {
			Click("Reel_Set", "StartSlotSpin");
			RunUntil(() => Shown("BT_Spin"));
			Assert.Equal("4500", Text("winText"));
			// 2,500 chips cannot cover the 6000 total bet, so the next press sends nothing: one
			// spin request, the popup open and Spin still shown.
			Assert.Equal("2,500", Text("num_chips_13chars"));
			Assert.Equal(2, Slot6.gamePlay_EffectManager_6.win.Length);

			Click("Reel_Set", "StartSlotSpin");
			Assert.NotNull(GameObject.Find("Popup_NeedChips(Clone)"));
			Assert.Single(Spins(server, 6));
			Assert.True(Shown("BT_Spin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_4_StopLandsTheReelsAtOnce_AndAutoSpinChainsSpinsUntilTurnedOff()
	{
		GameServer server = Enter(5, "s5_auto");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			RunUntil(() => Slot5.isResponse);
			Program.Click("Reel_Set", "StopSlotSpin", null);
			// The 2.5 here is under the roughly 4 s an unstopped landing takes, so only the stop
			// can meet it.
			RunUntil(() => Slot5.isAllEnd, 2.5f);   // unstopped, the reels take about 4 s from the answer
			Assert.True(Shown("BT_Spin"));

			Program.Click("Reel_Set", "SwitchAutoSpin", null);
			// At least four spin requests show auto spin chaining spins without clicks.
			RunUntil(() => Spins(server, 5).Count >= 4);
			Assert.True(Slot5.isAutoSpin);
			Assert.True(Shown("BT_Auto"));
			RunUntil(() => Slot5.isResponse);
			Click("Reel_Set", "StopAutoSpin");
			// Counted right after auto spin is stopped; ten seconds later the count must not have
			// grown.
			int spins = Spins(server, 5).Count;
			EngineHost.RunFor(10f);
			Assert.False(Slot5.isAutoSpin);
			Assert.Equal(spins, Spins(server, 5).Count);
			Assert.True(Shown("BT_Spin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_4_AutoSpinNeedsTheButtonHeld_AndGoesOnPastAWin()
	{
		GameServer server = Enter(6, "s6_auto");
		try {
			// Releasing the button after 0.5 s through destroySwitchAutoSpin leaves auto spin off,
			// so nothing is requested in the next two seconds.
			Program.Click("Reel_Set", "SwitchAutoSpin", null);
			EngineHost.RunFor(0.5f);
			Program.Click("Reel_Set", "destroySwitchAutoSpin", null);
			EngineHost.RunFor(2f);
			Assert.Empty(Spins(server, 6));

			Program.Click("Reel_Set", "SwitchAutoSpin", null);
			// Held this time, it chains at least three spins, going on past a winning one.
			RunUntil(() => Spins(server, 6).Count >= 3);
			Assert.True(Slot6.isAutoSpin);
			RunUntil(() => Slot6.isResponse);
			Click("Reel_Set", "StopAutoSpin");
			RunUntil(() => Shown("BT_Spin"));
			Assert.False(Slot6.isAutoSpin);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_5_BonusSpins_ThenTheFreeSpinWonInTheLast_ThenTheirTotalWin()
	{
		GameServer server = Enter(5, "s5_free");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// The SPIN raises the bonus scatter popup with its count at x3.
			RunUntil(() => Up("Popup_BonusScatter"));
			Assert.Equal("x3", Text("bonus_Count_txt"));
			RunUntil(() => Up("Popup_TotalWin"), 60f);
			// The last bonus spin wins a free spin, so FREESPIN follows the two BONUSFREESPIN
			// before one total win of 3,900.
			Assert.Equal(new[] { "SPIN", "BONUSFREESPIN", "BONUSFREESPIN", "FREESPIN" }, Spins(server, 5));
			Assert.Equal("3,900", Text("totalwin_txt"));
			RunUntil(() => Shown("BT_Spin"));
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot5.SlotMode);
			Assert.Equal("100,900", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_5_ScatterFreeSpins_ThenTheirTotalWin_ThenNormalSpins()
	{
		GameServer server = Enter(6, "s6_free");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			RunUntil(() => Up("Popup_BonusScatter"));
			Assert.Equal("x3", Text("scatter_Count_txt"));
			RunUntil(() => Shown("BT_FreeSpin"));
			Assert.Equal(GamePlayDatas.STATE_SCATTER, Slot6.SlotMode);
			RunUntil(() => Up("Popup_TotalWin"), 60f);
			// One SPIN, then two FREESPIN, before the 2,400 total.
			Assert.Equal(new[] { "SPIN", "FREESPIN", "FREESPIN" }, Spins(server, 6));
			Assert.Equal("2,400", Text("totalwin_txt"));
			RunUntil(() => Shown("BT_Spin"));
			Assert.False(Shown("BT_FreeSpin"));
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot6.SlotMode);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_6_SlotLevelUp_ShowsTheNewLevelsRewards()
	{
		GameServer server = Enter(5, "s5_levelup");
		try {
			Click("Reel_Set", "StartSlotSpin");
			// The level-up popup shows level 2 with its rewards, and the slot's level label moves
			// to 2.
			RunUntil(() => Up("Popup_LevelUp"));
			Assert.Equal("2", Text("level_txt"));
			Assert.Equal("+2 Lucky Bonus", Text("reward_spin_txt"));
			Assert.Equal("2000 Bonus Chips", Text("reward_chip_txt"));
			Assert.Equal("2", Text("num_slot_info"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_6_SlotLevelUpWithABonus_ThenALevelReachedInTheBonusRound_ShownAfterItsTotalWin()
	{
		GameServer server = Enter(6, "s6_levelup");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// The level-2 popup comes first; the bonus popup rises and the level popup goes down
			// before the bonus round runs.
			RunUntil(() => Up("Popup_LevelUp"));
			Assert.Equal("2", Text("level_txt"));
			RunUntil(() => Up("Popup_BonusScatter"));
			RunUntil(() => !Up("Popup_LevelUp"));
			RunUntil(() => Up("Popup_TotalWin"), 60f);
			Assert.Equal(new[] { "SPIN", "BONUSFREESPIN", "BONUSFREESPIN" }, Spins(server, 6));
			Assert.Equal("1,500", Text("totalwin_txt"));
			// Right at the total win the level popup is still down; the level 3 reached during the
			// bonus shows only afterwards, in normal mode, with 3000 Bonus Chips.
			Assert.False(Up("Popup_LevelUp"));
			RunUntil(() => Up("Popup_LevelUp"));
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot6.SlotMode);
			Assert.Equal("3", Text("level_txt"));
			Assert.Equal("3000 Bonus Chips", Text("reward_chip_txt"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_7_BackToTheLobby_WithTheChipsWon()
	{
		GameServer server = Enter(5, "s5_lobby");
		try {
			Click("Reel_Set", "StartSlotSpin");
			Click("GamePlay_UIManager", "MoveToLobby");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			Assert.Equal(2, c_gv.iGameState);
			// The chips won in the slot show on the lobby's own chip label.
			Assert.Equal("101,500", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_7_BackToTheLobby_AndInAgain_AtTheSlotLevelReached()
	{
		GameServer server = Enter(6, "s6_lobby");
		try {
			Click("Reel_Set", "StartSlotSpin");
			Click("GamePlay_UIManager", "MoveToLobby");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			// Points the server back at the top slot56 data before re-entering, so the second
			// entry reads those answers.
			server.DataDir = Data("slot56");
			Program.Click("SLOT_list", "touchBtnSlot", "6");
			// Touching the lobby's slot 6 button loads GamePlay_Slot6, and one more frame lets its
			// labels fill.
			RunUntil(() => Application.loadedLevelName == "GamePlay_Slot6");
			EngineHost.Frame();
			// The slot level 2 reached before leaving is kept, along with bet 200 and its 6000
			// total.
			Assert.Equal("2", Text("num_slot_info"));
			Assert.Equal("200", Text("betText"));
			Assert.Equal("6000", Text("totalbetText"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_LongWild_ThreeWildsOnAReelBecomeALongWild_ThatSlidesDownAndLeavesAfterThreeSpins()
	{
		GameServer server = Enter(5, "s5_longwild");
		try {
			Click("Reel_Set", "StartSlotSpin");
			RunUntil(() => Shown("BT_Spin"));
			GameObject longWild = Reel5(3).longsymbol;
			Assert.NotNull(longWild);
			// After the first spin, reel 3 holds a long wild at y 0.
			Assert.Equal(0f, longWild.transform.position.y, 1);
			Click("Reel_Set", "StartSlotSpin");
			RunUntil(() => Shown("BT_Spin"));
			// After the second spin the same object sits one step lower, at -150.
			Assert.Equal(-150f, longWild.transform.position.y, 1);
			Click("Reel_Set", "StartSlotSpin");
			RunUntil(() => Shown("BT_Spin"));
			// After the third spin the reel still references the same object.
			Assert.Same(longWild, Reel5(3).longsymbol);
			Click("Reel_Set", "StartSlotSpin");
			// After the fourth spin the reel drops the reference and the object is deactivated; no
			// other reel has one.
			RunUntil(() => Shown("BT_Spin") && Reel5(3).longsymbol == null);
			Assert.False(longWild.activeSelf);
			Assert.All(new[] { 1, 2, 4, 5 }, n => Assert.Null(Reel5(n).longsymbol));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_LongWild_TheReelMakesItsOwnLongWild_AndItLightsInTheWins()
	{
		GameServer server = Enter(6, "s6_longwild");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Waits until reel 2 has a long wild whose sprite is raised to sorting order 3 for the
			// win.
			RunUntil(() => Reel6(2).longsymbol != null && Reel6(2).longsymbol.GetComponent<tk2dSprite>().SortingOrder == 3);
			Assert.Equal("2000", Text("winText"));
			// The long wild's own win effect is the object the reel keeps in longsymbol_Effect.
			Assert.Same(Reel6(2).longsymbol.GetComponent<GamePlay_LongWildSymbol_6>().symbol_win_effect, Reel6(2).longsymbol_Effect);
			RunUntil(() => Shown("BT_Spin"));
			Click("Reel_Set", "StartSlotSpin");
			RunUntil(() => Shown("BT_Spin"));
			// The next spin slides it down to -150.
			Assert.Equal(-150f, Reel6(2).longsymbol.transform.position.y, 1);
			Assert.Equal("98,000", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S5_StunWild_ATriggerStartsAReSpinThatKeepsTheWilds()
	{
		GameServer server = Enter(5, "s5_stun");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// stunWild_Count reaches 2 while stunWildArray holds a single symbol, the one at
			// Symbol_Idx_sub[13].
			RunUntil(() => Slot5.stunWild_Count == 2);
			Assert.Single(Slot5.stunWildArray);
			Assert.Equal("70", Sprite(Slot5.Symbol_Idx_sub[13]));
			Assert.Same(Slot5.stunWildArray[0], Slot5.Symbol_Idx_sub[13]);
			RunUntil(() => Shown("BT_Spin") && Slot5.isAllEnd);
			// One click sends two SPIN requests: the trigger's re-spin goes out as a second SPIN.
			Assert.Equal(new[] { "SPIN", "SPIN" }, Spins(server, 5));
			Assert.Equal("6000", Text("winText"));
			Assert.Equal("103,000", Text("num_chips_13chars"));
			// After the re-spin, cell 10 is the same object in Symbol_Idx and in Symbol_Idx_sub.
			Assert.Same(Slot5.Symbol_Idx[10], Slot5.Symbol_Idx_sub[10]);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S6_StunWild_ATriggerFlashes_ThenTheReelsSpinAgainByThemselves()
	{
		GameServer server = Enter(6, "s6_stun");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			RunUntil(() => Slot6.stunWildSymbol != null);
			Assert.Equal("80", Sprite(Slot6.stunWildSymbol));
			RunUntil(() => Spins(server, 6).Count == 2);
			// The second spin request clears stunWildSymbol.
			Assert.Null(Slot6.stunWildSymbol);
			RunUntil(() => Shown("BT_Spin") && Slot6.isAllEnd);
			// The re-spin ends with 3000 on winText and chips at 100,000.
			Assert.Equal("3000", Text("winText"));
			Assert.Equal("100,000", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}
}

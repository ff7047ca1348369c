/*
 * Drives slot machine 3 through its scene as a player would, checking labels, symbol sprites,
 * machine flags and the spin requests the GameServer records. Each test enters the machine with
 * its own answer folder, acts through Click or Program.Click on named objects, advances the engine
 * by frames or seconds until a condition holds, then asserts on what is left. Machine, Reel and
 * Sprite look their objects up by name at every call, so they always read the live scene. Commands
 * reduces the recorded requests to the spin commands in the order sent. Every test stops its
 * server in finally, so a failed assertion does not leave it running.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// Slot machine 3 as the Player runs it: guest start, the lobby's slot choice, then the machine's buttons, each with
// the server's spin answers of its own folder in tests/data/slot3/.
public class Slot3Tests
{
	/// <summary>
	/// Set by Enter and read by Commands and every finally block, so Enter must run before either
	/// of them.
	/// </summary>
	GameServer server;

	GameServer Enter(string folder)
	{
		server = EnterSlot(3, "slot3", folder);
		// Cell 14 is the highest of the 15 cells (0 to 14) the tests read; waiting until it holds
		// a symbol keeps Sprite from reading an empty cell right after the scene loads.
		FramesUntil(() => Machine.Symbol_Idx[14] != null);
		return server;
	}

	/// <summary>
	/// Found anew on each read rather than cached, so after a scene change it reflects the scene
	/// then loaded.
	/// </summary>
	static GamePlay_SlotManager_3 Machine { get { return GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_3>(); } }
	static GamePlay_ReelManager_3 Reel(int n) { return GameObject.Find("Reel_" + n).GetComponent<GamePlay_ReelManager_3>(); }
	/// <summary>
	/// Sprite names are compared as strings and, in S3_1, parsed as integers, so a renamed sprite
	/// breaks both kinds of check.
	/// </summary>
	static string Sprite(int cell) { return Machine.Symbol_Idx[cell].GetComponent<tk2dSprite>().CurrentSprite.name; }
	/// <summary>
	/// Keeps only the spin endpoint's requests, in the order the server recorded them, and returns
	/// their cmd values such as SPIN, FREESPIN or BONUSFREESPIN.
	/// </summary>
	List<string> Commands() { return server.Requests.Where(r => r.Key == "m_xml_reel_spin_3_nf").Select(r => r.Value["cmd"]).ToList(); }

	[Fact]
	public void S3_1_Enter_FillsTheReels_AndResumesTheSavedBonusSpinWithItsWild()
	{
		Enter("resume");
		try {
			Assert.Equal(3, GamePlayDatas.machineID);
			// All 15 cells must show a sprite whose name parses as an integer from 29 to 42
			// inclusive; a non-numeric name makes int.Parse throw and fails the test.
			Assert.All(Enumerable.Range(0, 15), cell => Assert.InRange(int.Parse(Sprite(cell)), 29, 42));
			// the wild saved on cell 14 (reel 5, bottom row) comes back there and moves one reel left with the resumed spin
			FramesUntil(() => Reel(4).wildsymbol_3 != null);
			GameObject wild = Reel(4).wildsymbol_3;
			// The float overload compares to one decimal place, so the wild must sit on cell 14's
			// x position within that rounding.
			Assert.Equal(Machine.Symbol_Idx[14].transform.position.x, wild.transform.position.x, 1);
			Assert.Equal(GamePlayDatas.STATE_BONUS, Machine.SlotMode);
			Assert.True(Machine.BonusMode_Set.activeSelf);

			// isAllEnd marks every reel of the resumed spin as stopped; only then has the wild
			// finished its move.
			FramesUntil(() => Machine.isAllEnd);
			Assert.Equal("32", Sprite(13));
			// The move keeps the same GameObject: it now lines up with reel 4's x, and reel 4's
			// wildsymbol_3 references that very instance.
			Assert.Equal(Reel(4).transform.position.x, wild.transform.position.x, 1);
			Assert.Same(wild, Reel(4).wildsymbol_3);

			EngineHost.RunUntilIdle();
			// A single BONUSFREESPIN is sent, so the resumed spin was the last one pending and the
			// machine returns to normal mode after its total win.
			Assert.Equal(new[] { "BONUSFREESPIN" }, Commands());
			Assert.Equal("3,000", Text("totalwin_txt"));
			Assert.Equal("103,000", Text("num_chips_13chars"));
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Machine.SlotMode);
			// The wild is deactivated rather than destroyed, so the reference taken earlier can
			// still be asked for activeSelf.
			Assert.False(wild.activeSelf);
			Assert.NotNull(GameObject.Find("BT_Spin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S3_2_BetAndLines_SetTheTotalBet_AndTheJackpotReadOutFollowsTheBet()
	{
		Enter("spin");
		try {
			EngineHost.RunUntilIdle();
			// The machine opens at bet 100 on 30 lines, a total bet of 100 x 30 = 3,000.
			Assert.Equal("100", Text("betText"));
			Assert.Equal("3,000", Text("totalbetText"));

			// betPlus from the top step, 100, wraps round to the lowest, 1.
			Click("GamePlay_UIManager", "betPlus");
			Assert.Equal("1", Text("betText"));
			// Program.Click is paired here with an explicit EngineHost.Frame before the label is
			// read.
			Program.Click("GamePlay_UIManager", "betPlus", null);
			EngineHost.Frame();
			Assert.Equal("5", Text("betText"));
			// 5 x 30 lines = 150.
			Assert.Equal("150", Text("totalbetText"));
			Assert.Equal("2,500", GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().JackPot_amount.text);   // 500 x 5, restarted
			Click("GamePlay_UIManager", "betMinus");
			Assert.Equal("1", Text("betText"));
			// lineMinus from 30 gives 29, and at bet 1 the total is 1 x 29 = 29.
			Click("GamePlay_UIManager", "lineMinus");
			Assert.Equal("29", Text("lineText"));
			Assert.Equal("29", Text("totalbetText"));
			// Two linePlus presses go from 29 to 30 and then wrap round to 1.
			Click("GamePlay_UIManager", "linePlus");
			Click("GamePlay_UIManager", "linePlus");
			Assert.Equal("1", Text("lineText"));
			// betMax sets the top bet and also puts the lines back to 30, whatever they were
			// before: 100 x 30 = 3,000.
			Click("GamePlay_UIManager", "betMax");
			Assert.Equal("100", Text("betText"));
			Assert.Equal("30", Text("lineText"));
			Assert.Equal("3,000", Text("totalbetText"));
			Assert.Equal(100, GamePlayDatas.betPrice);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S3_3_Spin_StopsOnTheAnswer_ShowsTheWin_AndAsksForChipsWhenShort()
	{
		Enter("spin");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Read right after the press, before the answer is processed: chips still show 3,000
			// and Stop has replaced Spin.
			Assert.Equal("3,000", Text("num_chips_13chars"));
			Assert.NotNull(GameObject.Find("BT_Stop"));
			EngineHost.RunUntilIdle();
			// The 15 sprites are read in cell order 0 to 14 and must match the first answer
			// exactly.
			Assert.Equal("38 39 40 41 42 30 41 39 42 38 40 42 30 38 39", string.Join(" ", Enumerable.Range(0, 15).Select(Sprite)));
			Assert.Equal("0", Text("winText"));
			// The request carries the bet and line count that the panel shows.
			Assert.Equal("100", server.Requests.Last().Value["bet"]);
			Assert.Equal("30", server.Requests.Last().Value["lineCount"]);

			Program.Click("Reel_Set", "StartSlotSpin", null);
			FramesUntil(() => Machine.isAllEnd);
			// Two seconds after the reels stop, the win has been shown and the pay line drawn.
			EngineHost.RunFor(2f);
			Assert.Equal("38", Sprite(5));
			Assert.Equal("1,500", Text("winText"));
			Assert.Equal("1,500", Text("num_chips_13chars"));
			Assert.NotNull(GameObject.Find("1(Clone)"));   // the pay line
			// The winning symbol's animation object is parented to the symbol at cell 5 itself.
			Assert.Same(Machine.Symbol_Idx[5].transform, Machine.Symbol_Idx[5].GetComponent<GamePlay_Symbol_3>().symbol_Anim.transform.parent);
			EngineHost.RunFor(3f);
			// After three more seconds total_amount also shows the 1,500.
			Assert.Equal("1,500", Text("total_amount"));

			// With 1,500 chips left against a total bet of 3,000, the press sends no request, so
			// Commands stays at 2, the need-chips popup opens and Spin stays available.
			Click("Reel_Set", "StartSlotSpin");
			Assert.Equal(2, Commands().Count);
			Assert.NotNull(GameObject.Find("Popup_NeedChips(Clone)"));
			Assert.NotNull(GameObject.Find("BT_Spin"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S3_4_StopAndAutoSpin()
	{
		Enter("auto");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// The machine's isResponse turns on when the answer arrives, while every reel keeps
			// its own isResponse off until it is told to stop.
			FramesUntil(() => Machine.isResponse);
			Assert.DoesNotContain(Machine.Reel_Item, reel => reel.isResponse);
			Program.Click("Reel_Set", "StopSlotSpin", null);
			Assert.All(Machine.Reel_Item, reel => Assert.True(reel.isResponse));   // every reel stops at once
			FramesUntil(() => Machine.isAllEnd);
			Assert.NotNull(GameObject.Find("BT_Spin"));

			Program.Click("Reel_Set", "SwitchAutoSpin", null);
			// 1.2 s of engine time after SwitchAutoSpin is enough to count as holding the button.
			EngineHost.RunFor(1.2f);
			Assert.True(Machine.isAutoSpin);
			Assert.NotNull(GameObject.Find("BT_Auto"));
			FramesUntil(() => Commands().Count >= 3);   // the manual spin and two auto spins, no click between

			FramesUntil(() => Machine.isResponse);
			// Taken while a spin's answer is in, so any request counted after the stop would mean
			// auto spin carried on.
			int atStop = Commands().Count;
			Program.Click("Reel_Set", "StopAutoSpin", null);
			EngineHost.RunUntilIdle();
			Assert.False(Machine.isAutoSpin);
			Assert.NotNull(GameObject.Find("BT_Spin"));
			Assert.Equal(atStop, Commands().Count);   // no spin after the stop
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S3_5_ScatterAndBonusFreeSpins_RunToTheTotalWin_WithTheMovingWild()
	{
		Enter("freespins");
		try {
			// a winning spin with three scatters: the popup, three free spins, the total win, normal mode again
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// The bonus scatter popup must read x3 before the round's total win of 2,400 appears.
			FramesUntil(() => Machine.popup_BonusScatter.scatter_Count_txt.text == "x3");
			FramesUntil(() => Machine.popup_TotalWin.totalwin_txt.text == "2,400");
			// One SPIN followed by three FREESPIN: the three scatters give three free spins with
			// no further click.
			Assert.Equal(new[] { "SPIN", "FREESPIN", "FREESPIN", "FREESPIN" }, Commands());
			// Eight seconds let the total-win popup finish and the mode return to normal before
			// the next click.
			EngineHost.RunFor(8f);
			Assert.Equal(GamePlayDatas.STATE_NORMAL, Machine.SlotMode);

			// three bonus symbols: bonus spins; the wild that lands on reel 5 moves a reel left each spin
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// The wild first appears on reel 5, then the same GameObject is referenced from reel 4
			// and from reel 3 in turn.
			FramesUntil(() => Reel(5).wildsymbol_1 != null);
			GameObject wild = Reel(5).wildsymbol_1;
			Assert.True(Machine.BonusMode_Set.activeSelf);
			FramesUntil(() => Reel(4).wildsymbol_1 == wild);
			FramesUntil(() => Reel(3).wildsymbol_1 == wild);
			FramesUntil(() => Machine.popup_TotalWin.totalwin_txt.text == "3,000");
			EngineHost.RunFor(8f);
			// Skip(5) passes over the four commands of the first round and this click's SPIN,
			// leaving exactly the three bonus spins.
			Assert.Equal(new[] { "BONUSFREESPIN", "BONUSFREESPIN", "BONUSFREESPIN" }, Commands().Skip(5));
			// After the total win of 3,000 the wild is deactivated and the bonus set is hidden.
			Assert.False(wild.activeSelf);
			Assert.False(Machine.BonusMode_Set.activeSelf);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S3_6_LevelUp_ShowsTheMachineLevelPopup_AndThePlayerLevel()
	{
		Enter("levelup");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			// Waits for the Bigwin effect, then runs to idle so the win and both level-up popups
			// have been filled.
			FramesUntil(() => Machine.gamePlay_EffectManager_3.Bigwin.activeSelf);
			EngineHost.RunUntilIdle();
			Assert.Equal("36,000", Machine.gamePlay_EffectManager_3.total_amount.text);
			// level_txt, reward_spin_txt and reward_chip_txt hold the machine's level-2 rewards.
			Assert.Equal("2", Text("level_txt"));
			Assert.Equal("+2 Lucky Bonus", Text("reward_spin_txt"));
			Assert.Equal("2000 Bonus Chips", Text("reward_chip_txt"));
			Assert.Equal("4000 Chips Bonus", Text("rewardChip"));   // the player's level-2 reward
			Assert.Equal("2", Text("txt_user_info"));
			Assert.Equal("2", Text("num_slot_info"));
			Assert.Equal("126,400", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void S3_7_BackToTheLobby()
	{
		Enter("spin");
		try {
			Click("GamePlay_UIManager", "MoveToLobby");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			// iGameState reads 2 in the lobby, against 3 inside a slot as L13 in Slot56Tests
			// asserts.
			Assert.Equal(2, c_gv.iGameState);
			// The slot scene's objects are gone once the lobby has loaded.
			Assert.Null(GameObject.Find("Reel_Set"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void ChangedWild_FliesFromThe33ToEachTarget_AndItsAnimationEventPausesIt()
	{
		Enter("changedwild");
		try {
			Program.Click("Reel_Set", "StartSlotSpin", null);
			GamePlay_EffectManager_3 effect = GameObject.Find("GamePlay_EffectManager").GetComponent<GamePlay_EffectManager_3>();
			// Waits until the effect manager holds a list of fliers, then one more second for them
			// to reach their targets.
			FramesUntil(() => effect.changeWild_List != null);
			EngineHost.RunFor(1f);
			// Cell 7 holds the symbol the wilds fly from.
			Assert.Equal(7, Machine.ChangedSymbol_Idx);
			int[] targets = { 0, 4, 11 };   // the 34, 36 and 35
			for (int k = 0; k < 3; k++) {
				Transform flier = effect.changeWild_List[k].transform;
				Transform target = Machine.Symbol_Idx[targets[k]].transform;
				Assert.Same(target, flier.parent);
				// Flier k is parented to cell targets[k] and sits 41 units to the right of it on
				// x, compared to one decimal place.
				Assert.Equal(target.position.x + 41, flier.position.x, 1);
			}
			GamePlay_Symbol_3 source = effect.gamePlay_ChangeWildSymbol;
			Assert.Same(Machine.Symbol_Idx[7], source.gameObject);
			Assert.True(source.symbol_Anim.gameObject.activeSelf);

			source.symbol_Anim.gameObject.SendMessage("SetAnimState");   // the clip's animation event
			// That one message turns off both the source's animation and its win effect.
			Assert.False(source.symbol_Anim.gameObject.activeSelf);
			Assert.False(source.symbol_win_effect.gameObject.activeSelf);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void JackpotWheel_SpinsUntilTheWonSegmentMeetsThePointer_AndPaysTheReceipt()
	{
		Enter("jackpot");
		try {
			Click("Reel_Set", "StartSlotSpin");
			// The spin opens the jackpot wheel showing the 50,000 prize.
			Assert.Equal("50,000", Text("jackpot_amount_1"));
			Assert.NotNull(GameObject.Find("JackPot_Wheel"));

			Click("Popup_Jackpot_Slot3", "StartSpin");
			// StartSpin asks for the jackpot receipt, naming machine 3 as mid.
			Assert.Equal("m_xml_receipt_jackpot", server.Requests.Last().Key);
			Assert.Equal("3", server.Requests.Last().Value["mid"]);
			Program.Contact("SpinPoint", "2");
			Assert.True(GameObject.Find("Popup_Jackpot_Slot3").GetComponent<JackPotSpin>().isResponse);   // not the won segment

			// Contact at segment 1, the won one, ends the wheel's spin and pays the receipt.
			Program.Contact("SpinPoint", "1");
			EngineHost.RunUntilIdle();
			Assert.Equal("173,400", Text("num_chips_13chars"));
			Assert.Equal("50,000", Text("totalwin_txt"));
			// Ten more seconds close the popups: the win shows on winText, isJackPot is off and
			// the wheel popup is parked at y -1500.
			EngineHost.RunFor(10f);
			Assert.Equal("50,000", Text("winText"));
			Assert.False(Machine.isJackPot);
			Assert.Equal(-1500f, GameObject.Find("Popup_Jackpot_Slot3").transform.position.y);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void PayTable_OpensItsTwoPages_AndCloses()
	{
		Enter("spin");
		try {
			// StartPayTableAnimation brings the pay table to y 0 with its first page showing.
			Click("Popup_PayTable", "StartPayTableAnimation");
			GameObject payTable = GameObject.Find("Popup_PayTable");
			Assert.Equal(0f, payTable.transform.position.y);
			Assert.NotNull(GameObject.Find("table1"));
			Click("Popup_PayTable", "OpenTable2");
			// GameObject.Find returns only active objects, so a null here means table1 is hidden.
			Assert.Null(GameObject.Find("table1"));
			Assert.NotNull(GameObject.Find("table2"));
			Click("Popup_PayTable", "DownPayTableAnimation");
			// DownPayTableAnimation parks the table back at -1500.
			Assert.Equal(-1500f, payTable.transform.position.y);
		} finally {
			server.Stop();
		}
	}
}

/*
 * Enters slot machine 2 with a per-test case and presses its buttons through Program.Click. It
 * runs the engine until the Reel_Set's GamePlay_SlotManager_2 reports that every reel ended, then
 * checks texts, sprites, popup positions and the recorded spin forms. Popups count as shown when
 * placed at y 0, and objects as active when GameObject.Find sees them. Chip texts trace the
 * totals: the Player enters with 100,000, and a paid spin at bet 200 on 30 lines takes 6,000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// Slot machine 2 as the Player runs it: guest start, the lobby's slot choice, then the slot's buttons. The spin answers
// come from tests/data/slot2/<case>/m_xml_reel_spin_2_nf/, one file a spin.
public class Slot2Tests : IDisposable
{
	/// <summary>
	/// Set by Enter and stopped in Dispose. It stays null if a test fails before entering.
	/// </summary>
	GameServer server;

	static GamePlay_SlotManager_2 Slot { get { return GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_2>(); } }

	// Boots, starts as a guest and enters slot 2 from the lobby, the slot's pages served from the case's folder.
	void Enter(string spins)
	{
		server = EnterSlot(2, "slot2", spins);
		EngineHost.Frame();
	}

	/// <summary>
	/// xUnit disposes each test's own instance after the test, so the server is stopped even when
	/// an assert throws, without a finally in the tests.
	/// </summary>
	public void Dispose() { if (server != null) server.Stop(); }

	/// <summary>
	/// Presses start, then waits for isAllEnd, the point when every reel has stopped.
	/// </summary>
	static void Spin()
	{
		Program.Click("Reel_Set", "StartSlotSpin", null);
		RunUntil(() => Slot.isAllEnd);
	}

	/// <summary>
	/// Takes the lock on server.Requests while the matching forms are copied into a new list, so
	/// callers read a fixed snapshot.
	/// </summary>
	List<Dictionary<string, string>> Spins() { lock (server.Requests) return server.Requests.Where(r => r.Key == "m_xml_reel_spin_2_nf").Select(r => r.Value).ToList(); }

	/// <summary>
	/// Declared in this class, it takes precedence over a Text brought in by using static Game. It
	/// reads the tk2dTextMesh of the object that FindObject returns.
	/// </summary>
	static string Text(string name) { return Program.FindObject(name).GetComponent<tk2dTextMesh>().text; }

	/// <summary>
	/// GameObject.Find returns only active objects, so this is true just when an active object has
	/// this name.
	/// </summary>
	static bool Active(string name) { GameObject go = GameObject.Find(name); return go != null; }

	// The symbols in view, row 0 (top) to 2, reels 1 to 5.
	static string Row(int row) { return string.Join(" ", Enumerable.Range(0, 5).Select(r => Slot.Symbol_Idx[row * 5 + r].GetComponent<tk2dSprite>().CurrentSprite.name)); }

	/// <summary>
	/// The reel manager's longsymbol, which is null when the reel holds no long wild.
	/// </summary>
	static GameObject LongWild(int reel) { return GameObject.Find("Reel_" + reel).GetComponent<GamePlay_ReelManager_2>().longsymbol; }

	/// <summary>
	/// The comparison is exact, so a popup parked anywhere else, such as y −1500, counts as hidden.
	/// </summary>
	static bool Shown(string popup) { return Program.FindObject(popup).transform.position.y == 0f; }

	[Fact]
	public void S2_1_Enter_FillsTheReels_ShowsBetAndLines_AndResumesTheSavedBonusSpinsWithTheirLongWild()
	{
		Enter("resume");

		Assert.Equal("30", Text("lineText"));
		Assert.Equal("200", Text("betText"));
		// Total bet is 200 × 30 = 6,000, and the jackpot shown is 500 × 200 = 100,000.
		Assert.Equal("6,000", Text("totalbetText"));
		Assert.Equal("100,000", Text("JackPot_amount_2"));
		Assert.Equal("3", Text("num_slot_info"));
		// Every one of the 15 cells must show a sprite named with a number from 15 to 28.
		for (int i = 0; i < 15; i++)
			Assert.InRange(int.Parse(Slot.Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name), 15, 28);
		Assert.InRange(LongWild(3).transform.localPosition.y, -5f, 0f);   // restored on the middle row, moving down with the first spin
		Assert.True(Active("BonusMode_Set"));
		Assert.True(Active("BT_FreeSpin"));
		Assert.False(Active("BT_Spin"));
		Assert.Equal("1", Text("BT_FreeSpin_Count"));

		// The first resumed bonus spin is answered within 5 s, and four more seconds let the long
		// wild move down one row to y −150.
		RunUntil(() => Slot.isResponse, 5f);
		EngineHost.RunFor(4f);
		Assert.Equal(-150f, LongWild(3).transform.localPosition.y, 0);
		// Both saved bonus spins go out with the saved bet of 200 and the 800 total win is shown.
		// The long wild leaves together with bonus mode.
		RunUntil(() => Spins().Count == 2 && Slot.isAllEnd && Slot.SlotMode == GamePlayDatas.STATE_NORMAL, 40f);
		Assert.Equal(new[] { "BONUSFREESPIN", "BONUSFREESPIN" }, Spins().Select(s => s["cmd"]));
		Assert.Equal("200", Spins()[0]["bet"]);
		Assert.Equal("800", Text("totalwin_txt"));
		Assert.Null(LongWild(3));
		Assert.False(Active("BonusMode_Set"));
		Assert.True(Active("BT_Spin"));
	}

	[Fact]
	public void S2_2_BetAndLines_CycleThroughTheLevelsBets_AndTheTotalBetAndJackpotFollow()
	{
		Enter("auto");

		// One step up from 200 reaches 500, giving 500 × 30 = 15,000 and a jackpot of 500 × 500 =
		// 250,000. One more step wraps to 1.
		Program.Click("GamePlay_UIManager", "betPlus", null);
		Assert.Equal("500", Text("betText"));
		Assert.Equal("15,000", Text("totalbetText"));
		Assert.Equal("250,000", Text("JackPot_amount_2"));
		Program.Click("GamePlay_UIManager", "betPlus", null);
		Assert.Equal("1", Text("betText"));
		Program.Click("GamePlay_UIManager", "betMinus", null);
		Assert.Equal("500", Text("betText"));
		// 500 × 29 = 14,500.
		Program.Click("GamePlay_UIManager", "lineMinus", null);
		Assert.Equal("29", Text("lineText"));
		Assert.Equal("14,500", Text("totalbetText"));
		Program.Click("GamePlay_UIManager", "linePlus", null);
		// From 29 lines, two steps pass 30 and wrap to 1.
		Program.Click("GamePlay_UIManager", "linePlus", null);
		Assert.Equal("1", Text("lineText"));
		Program.Click("GamePlay_UIManager", "betMax", null);
		Assert.Equal("500", Text("betText"));
		Assert.Equal("30", Text("lineText"));
		Assert.Equal("15,000", Text("totalbetText"));

		// The form sent with the spin carries the bet and line count that betMax set.
		Spin();
		Assert.Equal("500", Spins()[0]["bet"]);
		Assert.Equal("30", Spins()[0]["lineCount"]);
	}

	[Fact]
	public void S2_3_Spin_TakesTheChips_StopsOnTheAnswer_ShowsABigWinAndItsLines_ThenTooFewChipsOpenPopupNeedChips()
	{
		Enter("spin");

		Program.Click("Reel_Set", "StartSlotSpin", null);
		// The chips drop as soon as start is pressed: 100,000 − 6,000 = 94,000.
		Assert.Equal("94,000", Text("num_chips_13chars"));
		RunUntil(() => Slot.isAllEnd);

		Dictionary<string, string> form = Spins().Single();
		Assert.Equal("SPIN", form["cmd"]);
		Assert.Equal("2", form["mid"]);
		Assert.Equal("guest-0002", form["cid"]);
		// Row(n) reads Symbol_Idx cells n × 5 to n × 5 + 4, reels 1 to 5 of that row, so these
		// three rows cover all 15 cells.
		Assert.Equal("21 21 21 24 25", Row(0));
		Assert.Equal("20 20 20 27 28", Row(1));
		Assert.Equal("22 23 24 25 26", Row(2));
		Assert.Equal("75,000", Text("winText"));
		// Once the answer is in, the chips read 5,500. That is below the 6,000 total bet, so the
		// next start opens Popup_NeedChips and sends no form.
		Assert.Equal("5,500", Text("num_chips_13chars"));

		EngineHost.RunFor(1f);
		Assert.True(Active("Bigwin"));   // 75,000 on a 6,000 total bet: a big win (over 10 times)
		RunUntil(() => Text("total_amount") == "75,000", 10f);
		Assert.NotNull(Program.FindObject("1(Clone)"));
		Assert.NotNull(Program.FindObject("2(Clone)"));
		// Symbol_Idx[5] is row 1, reel 1, one of the cells showing 20 in the middle row.
		Assert.NotNull(Slot.Symbol_Idx[5].GetComponent<GamePlay_Symbol_2>().symbol_Anim);

		Program.Click("Reel_Set", "StartSlotSpin", null);
		EngineHost.RunFor(1f);
		Assert.NotNull(GameObject.Find("Popup_NeedChips(Clone)"));
		Assert.Single(Spins());
		Assert.True(Active("BT_Spin"));
	}

	[Fact]
	public void S2_4_AutoSpin_StartsAfterAHeldSecond_KeepsSpinning_AndTheAutoButtonStopsIt()
	{
		Enter("auto");

		// Released after half a second, short of the held second, so auto spin never starts and no
		// form is sent.
		Program.Click("Reel_Set", "SwitchAutoSpin", null);
		EngineHost.RunFor(0.5f);
		Program.Click("Reel_Set", "destroySwitchAutoSpin", null);
		EngineHost.RunFor(1f);
		Assert.Empty(Spins());

		Program.Click("Reel_Set", "SwitchAutoSpin", null);
		// Held for 1.1 s, auto spin starts and BT_Auto replaces BT_Spin.
		EngineHost.RunFor(1.1f);
		Assert.True(Active("BT_Auto"));
		Assert.False(Active("BT_Spin"));
		// Stop is pressed once the third spin's answer is in.
		RunUntil(() => Spins().Count == 3 && Slot.isResponse);

		Program.Click("Reel_Set", "StopAutoSpin", null);
		RunUntil(() => Slot.isAllEnd, 2f);   // at once: without the stop the last reel is told its symbols only after 2.25 s
		EngineHost.RunFor(3f);
		// No fourth spin follows, and the top row shows the third answer.
		Assert.Equal(3, Spins().Count);
		Assert.True(Active("BT_Spin"));
		Assert.False(Active("BT_Auto"));
		Assert.Equal("20 21 22 23 24", Row(0));
	}

	[Fact]
	public void S2_5_ScatterAndBonusFreeSpins_RunTheirRounds_ThenShowTheTotalWin()
	{
		Enter("free");

		Spin();   // a scatter win: the win is shown, then the scatter popup
		// The scatter popup shows x3, and the free spins it gave go out as FREESPIN after the
		// first SPIN.
		RunUntil(() => Shown("Popup_BonusScatter"), 10f);
		Assert.Equal("x3", Text("scatter_Count_txt"));
		RunUntil(() => Shown("Popup_TotalWin"), 30f);
		Assert.Equal(new[] { "SPIN", "FREESPIN", "FREESPIN" }, Spins().Select(s => s["cmd"]));
		Assert.Equal("1,200", Text("totalwin_txt"));
		EngineHost.RunFor(1f);
		Program.Click("Popup_TotalWin", "Close_Popup", null);   // closed by hand: its own close, 5 s on, does not come too
		RunUntil(() => Slot.isAvailableSpin && !Shown("Popup_TotalWin"), 2f);
		Assert.Equal(GamePlayDatas.STATE_NORMAL, Slot.SlotMode);
		Assert.True(Active("BT_Spin"));
		EngineHost.RunFor(3.5f);

		Program.Click("Reel_Set", "StartSlotSpin", null);   // three bonus symbols: the bonus popup, then bonus spins in bonus mode
		EngineHost.RunFor(1.6f);
		Assert.True(Active("BT_Stop"));
		RunUntil(() => Slot.isAllEnd);
		RunUntil(() => Active("BonusMode_Set"), 10f);
		Assert.Equal("x3", Text("bonus_Count_txt"));
		RunUntil(() => Shown("Popup_TotalWin"), 30f);
		// Skip(3) drops the first round's three forms, leaving the bonus round's own.
		Assert.Equal(new[] { "SPIN", "BONUSFREESPIN", "BONUSFREESPIN" }, Spins().Skip(3).Select(s => s["cmd"]));
		Assert.Equal("2,400", Text("totalwin_txt"));
		Assert.Null(LongWild(2));
		Assert.Equal("94,600", Text("num_chips_13chars"));
		RunUntil(() => Slot.isAvailableSpin && !Shown("Popup_TotalWin"), 10f);
		Assert.False(Active("BonusMode_Set"));
		Assert.True(Active("BT_Spin"));
	}

	[Fact]
	public void S2_3_ASpinDuringAMegaWin_HidesEveryTierShown()
	{
		Enter("megawin");
		// A new start must hide Superwin and its particles within the click itself, with no frame
		// run in between.
		GamePlay_EffectManager_2 effect = Slot.gamePlay_EffectManager_2;
		Spin();
		RunUntil(() => effect.Superwin.activeSelf, 10f);
		Program.Click("Reel_Set", "StartSlotSpin", null);
		Assert.False(effect.Superwin.activeSelf);
		Assert.False(effect.Superwin_Particle.activeSelf);
	}

	[Fact]
	public void S2_6_LevelUp_ShowsTheNewSlotLevelsRewards_AndThePlayersLevelUp()
	{
		Enter("levelup");

		Spin();
		// Slot and player level texts are already updated when the reels end, before the level-up
		// popup is shown.
		Assert.Equal("4", Text("num_slot_info"));
		Assert.Equal("2", Text("txt_user_info"));
		RunUntil(() => Shown("Popup_LevelUp"), 10f);
		Assert.Equal("4", Text("level_txt"));
		Assert.Equal("+4 Lucky Bonus", Text("reward_spin_txt"));
		Assert.Equal("4000 Bonus Chips", Text("reward_chip_txt"));
		// Waits until the player level-up toast reaches x 8 before reading its reward.
		RunUntil(() => GameObject.Find("Popup_UserLevelUp").transform.position.x == 8f, 5f);
		Assert.Equal("4000 Chips Bonus", Text("rewardChip"));

		// Eight seconds later both are gone: the slot popup is off y 0 and the toast is back at x
		// −400.
		EngineHost.RunFor(8f);
		Assert.False(Shown("Popup_LevelUp"));
		Assert.Equal(-400f, GameObject.Find("Popup_UserLevelUp").transform.position.x, 0);
	}

	[Fact]
	public void S2_7_BackToTheLobby()
	{
		Enter("auto");

		Program.Click("GamePlay_UIManager", "MoveToLobby", null);
		EngineHost.RunUntilIdle();

		Assert.Equal("LobbyScene", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Reel_Set"));
		// No spin was made, so the lobby shows the 100,000 the Player entered with.
		Assert.Equal("100,000", Text("num_chips_13chars"));
	}

	[Fact]
	public void LongWild_LandsOnAFullColumn_MovesDownARowEachSpin_AndLeavesAfterThree()
	{
		Enter("longwild");

		Spin();
		GameObject longWild = LongWild(3);
		// The long wild lands at local y 0 with an x scale of 1.34 over reel 3.
		Assert.Equal(0f, longWild.transform.localPosition.y, 0);
		Assert.Equal(1.34f, longWild.GetComponent<tk2dSprite>().scale.x);
		// Cells 2, 7 and 12 are reel 3 in rows 0, 1 and 2. They keep symbol 18 but have x scale 0,
		// so only the long wild shows there.
		foreach (int cell in new[] { 2, 7, 12 }) {
			Assert.Equal("18", Slot.Symbol_Idx[cell].GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal(0f, Slot.Symbol_Idx[cell].GetComponent<tk2dSprite>().scale.x);
		}
		EngineHost.RunFor(1f);
		Assert.NotNull(longWild.GetComponent<GamePlay_LongWildSymbol_2>().symbol_Anim);   // part of the win line

		// Each further spin moves it down 150, from 0 to −150 to −300, and the same object stays
		// the reel's longsymbol.
		Spin();
		EngineHost.RunFor(2f);
		Assert.Equal(-150f, longWild.transform.localPosition.y, 0);
		Spin();
		EngineHost.RunFor(2f);
		Assert.Equal(-300f, longWild.transform.localPosition.y, 0);
		Assert.Same(longWild, LongWild(3));
		// After the third spin following its landing, the reel's longsymbol is null and the object
		// inactive.
		Spin();
		EngineHost.RunFor(2f);
		Assert.Null(LongWild(3));
		Assert.False(longWild.activeSelf);
	}

	[Fact]
	public void StunWild_KeepsTheWildsOver_AndRespinsWithoutTakingChips()
	{
		Enter("stun");

		Spin();
		// The stun spin leaves two wild overlays with sprite 16, the highest placed over cell 3
		// (row 0, reel 4), and a stun wild symbol with sprite 19.
		Assert.Equal(2, Slot.stunWildArray.Length);
		Assert.All(Slot.stunWildArray, o => Assert.Equal("16", o.GetComponent<tk2dSprite>().CurrentSprite.name));
		Assert.Equal(Slot.Symbol_Idx[3].transform.position, Slot.stunWildArray.OrderBy(o => o.transform.position.y).Last().transform.position);
		Assert.Equal("19", Slot.stunWildSymbol.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("94,000", Text("num_chips_13chars"));

		// The respin is sent without a click within 3 s. It leaves the chips at 94,000, and the
		// overlays still show while its reels turn.
		RunUntil(() => Spins().Count == 2 && !Slot.isAllEnd, 3f);
		Assert.Equal("94,000", Text("num_chips_13chars"));
		Assert.True(Slot.stunWildArray[0].activeSelf);
		RunUntil(() => Slot.isAllEnd);
		Assert.Equal("SPIN", Spins()[1]["cmd"]);
		Assert.Null(Slot.stunWildArray);
		Assert.Equal("4,800", Text("winText"));
		// After the respin's answer the overlays are cleared and its 4,800 win is paid: 94,000 +
		// 4,800 = 98,800.
		Assert.Equal("98,800", Text("num_chips_13chars"));
	}

	[Fact]
	public void JackpotWithoutWheel_AsksTheReceipt_CountsUp_AndPaysThroughTheTotalWin()
	{
		Enter("jackpot");

		Spin();
		// The jackpot popup shows within 2 s. Three seconds later the receipt form with mid 2 has
		// been sent and the amount is no longer "$ 0".
		RunUntil(() => Shown("Popup_Jackpot_Slot2"), 2f);
		EngineHost.RunFor(3f);
		Assert.Equal("2", server.Requests.Last(r => r.Key == "m_xml_receipt_jackpot").Value["mid"]);
		Assert.NotEqual("$ 0", Text("jackpot_amount"));

		RunUntil(() => Shown("Popup_TotalWin"), 20f);
		Assert.Equal("300,000", Text("totalwin_txt"));
		// The jackpot is paid through the total win popup, 94,000 + 300,000 = 394,000, and by then
		// the jackpot popup is gone.
		Assert.Equal("394,000", Text("num_chips_13chars"));
		Assert.False(Shown("Popup_Jackpot_Slot2"));
		// winText shows the jackpot once isJackPot is cleared.
		RunUntil(() => !Slot.isJackPot, 10f);
		Assert.Equal("300,000", Text("winText"));
	}

	[Fact]
	public void PayTable_OpensOnlyWhileTheReelsRest_TurnsThePages_AndCloses()
	{
		Enter("spin");
		Transform payTable = GameObject.Find("Popup_PayTable").transform;
		// Pressed while the reels turn, the pay table stays at y −1500.
		Program.Click("Reel_Set", "StartSlotSpin", null);
		Program.Click("Popup_PayTable", "StartPayTableAnimation", null);
		Assert.Equal(-1500f, payTable.position.y);
		RunUntil(() => Slot.isAllEnd);

		Click("Popup_PayTable", "StartPayTableAnimation");
		Assert.NotEqual(-1500f, payTable.position.y);
		Assert.True(Active("table1"));
		Click("Popup_PayTable", "OpenTable2");
		Assert.False(Active("table1"));
		Assert.True(Active("table2"));
		// Each page button shows its own table and hides the other.
		Click("Popup_PayTable", "OpenTable1");
		Assert.True(Active("table1"));
		Assert.False(Active("table2"));
		Click("Popup_PayTable", "DownPayTableAnimation");
		Assert.Equal(-1500f, payTable.position.y);
	}
}

// Stands in for Unity's scene "GamePlay_Slot1" (King Kong) and the prefabs it loads: the top bar, the bet and line
// read-outs, the spin buttons, the five reels with their symbol pools, the win effects, the bonus / scatter, level-up,
// total-win, user level-up and pay-table popups and the jackpot wheel "Popup_Jackpot_Slot1". Art is blank; a tier
// banner (Big Win...) carries its words as a text mesh so that `show` tells it.
using PathologicalGames;
using UnityEngine;

public static class Slot1Scene
{
	public static void Build()
	{
		RegisterPrefabs();
		Scenes scene = new Scenes();

		GameObject top = scene.TopBar();
		top.GetComponent<sc_TopUI>().JackPot_amount = scene.Text("num_jackpot", top);

		// The bet / line read-outs and buttons. The UI manager starts before the slot manager, so that the bet is set
		// when a pending free spin is resumed at entry.
		GameObject ui = scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_1));
		GamePlay_UIManager_1 uiManager = ui.GetComponent<GamePlay_UIManager_1>();
		uiManager.betText = scene.Text("num_bet", ui);
		uiManager.lineText = scene.Text("num_line", ui);
		uiManager.totalbetText = scene.Text("num_totalbet", ui);
		uiManager.winText = scene.Text("num_win", ui);

		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_1));
		GamePlay_EffectManager_1 effect = effects.GetComponent<GamePlay_EffectManager_1>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Text("total_amount", effect.BigWin_Set);
		effect.WinBlack_BG = scene.Make("WinBlack_BG", effect.BigWin_Set);
		scene.WinTiers(effect, effect.BigWin_Set, true);
		effect.Win_BG = scene.Make("Win_BG", effects, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();

		// "Reel_Set" holds only the reels: the slot manager reads every child's name as "Reel_N".
		GameObject reelSet = scene.Make("Reel_Set", null, typeof(GamePlay_SlotManager_1));
		GamePlay_SlotManager_1 slot = reelSet.GetComponent<GamePlay_SlotManager_1>();
		Transform symbol = ((GameObject)Resources.Load("GamePlay/Slot_1/Symbol_1", typeof(GameObject))).transform;
		GamePlay_ReelManager_1[] reels = new GamePlay_ReelManager_1[5];
		for (int i = 0; i < 5; i++) {
			GameObject reel = scene.Make("Reel_" + (i + 1), reelSet, typeof(SpawnPool), typeof(GamePlay_ReelManager_1));
			reel.transform.localPosition = new Vector3((i - 2) * 150f, 0f, 0f);
			PrefabPool pool = new PrefabPool();
			pool.prefab = symbol;
			reel.GetComponent<SpawnPool>()._perPrefabPoolOptions.Add(pool);
			reels[i] = reel.GetComponent<GamePlay_ReelManager_1>();
			reels[i].LongWild = reel;   // set at run time; kept from the scene's wiring, emptied below
		}

		GameObject buttons = scene.Make("BUTTON_Set", null);
		slot.BT_Spin = scene.Button("btn_spin", buttons, false);
		slot.BT_Stop = scene.Button("btn_stop", buttons, true);
		slot.BT_Auto = scene.Button("btn_auto", buttons, true);
		slot.BT_FreeSpin = scene.MakeHidden("btn_freespin", buttons);
		slot.BT_FreeSpin_Count = scene.Text("num_freespin", slot.BT_FreeSpin);
		slot.BT_SpinState = scene.UpDown("btn_spin_state", buttons);
		slot.BT_LineDownstate = scene.UpDown("btn_line_minus", buttons);
		slot.BT_LineUpstate = scene.UpDown("btn_line_plus", buttons);
		slot.BT_BetDownstate = scene.UpDown("btn_bet_minus", buttons);
		slot.BT_BetUpstate = scene.UpDown("btn_bet_plus", buttons);
		slot.BT_MaxBetDownstate = scene.UpDown("btn_max_bet", buttons);
		slot.BT_PayTable = scene.UpDown("btn_paytable", buttons);
		slot.BonusMode_Set = scene.MakeHidden("BonusMode_Set", buttons);
		slot.Black_BG = scene.Make("Black_BG", buttons, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		slot.reelEffect_Anim = scene.MakeHidden("ReelEffect", buttons, typeof(Animator)).GetComponent<Animator>();

		// The popups wait below the screen (y -1500) and slide in; their panels are shown on first use.
		scene.BonusScatter(scene.Popup("Popup_BonusScatter", typeof(Popup_BonusScatter)), false);
		GameObject levelUp = scene.LevelUp(scene.Popup("Popup_LevelUp", typeof(Popup_LevelUp)), false, "btn_levelup_share");
		scene.Button("btn_levelup_close", levelUp, false);
		GameObject totalWin = scene.TotalWin(scene.Popup("Popup_TotalWin", typeof(Popup_TotalWin)), false, "btn_totalwin_feed");
		scene.Button("btn_totalwin_close", totalWin, false);

		GameObject userLevelUp = scene.Make("Popup_UserLevelUp", null, typeof(Popup_UserLevelUp));
		userLevelUp.transform.position = new Vector3(-400f, 0f, -10f);
		userLevelUp.GetComponent<Popup_UserLevelUp>().rewardChip = scene.Text("rewardChip", userLevelUp);
		userLevelUp.GetComponent<Popup_UserLevelUp>().rewardLuckyBonus = scene.Text("rewardLuckyBonus", userLevelUp);

		GameObject payTable = scene.Popup("Popup_PayTable", typeof(Popup_PayTable));
		Popup_PayTable payTablePopup = payTable.GetComponent<Popup_PayTable>();
		GameObject table1 = scene.MakeHidden("table1", payTable);
		scene.Button("btn_paytable_next", table1, false);
		scene.Button("btn_paytable_close", table1, false);
		GameObject table2 = scene.MakeHidden("table2", payTable);
		scene.Button("btn_paytable_prev", table2, false);
		scene.Button("btn_paytable_close_2", table2, false);
		payTablePopup.table1 = table1.transform;
		payTablePopup.table2 = table2.transform;

		// The jackpot wheel: its panel holds the wheel, the pointer, the four amounts and their highlights.
		GameObject jackpot = scene.Popup("Popup_Jackpot_Slot1", typeof(JackPotSpin));
		JackPotSpin wheel = jackpot.GetComponent<JackPotSpin>();
		wheel.Bonus = scene.MakeHidden("Bonus", jackpot).transform;
		wheel.Frame_BG = scene.Make("Frame_BG", jackpot).transform;
		GameObject panel = scene.MakeHidden("JackPot", jackpot);
		panel.transform.localPosition = new Vector3(-42.7f, 0f, 0f);
		wheel.JackPot = panel.transform;
		wheel.JackPot_Wheel = scene.JackPotWheel(panel);
		wheel.spinpoint = scene.Make("SpinPoint", panel, typeof(SpinPoint)).GetComponent<SpinPoint>();
		wheel.jackpot_amount_1 = scene.Text("jackpot_amount_1", panel);
		wheel.jackpot_amount_2 = scene.Text("jackpot_amount_2", panel);
		wheel.jackpot_amount_3 = scene.Text("jackpot_amount_3", panel);
		wheel.jackpot_amount_4 = scene.Text("jackpot_amount_4", panel);
		wheel.jackpot_1 = scene.MakeHidden("jackpot_1", panel);
		wheel.jackpot_2 = scene.MakeHidden("jackpot_2", panel);
		wheel.jackpot_3 = scene.MakeHidden("jackpot_3", panel);
		wheel.jackpot_4 = scene.MakeHidden("jackpot_4", panel);
		wheel.JackPot_amount = scene.Text("JackPot_amount", panel);
		scene.Button("btn_jackpot_spin", panel, false);

		scene.Finish();
		foreach (GamePlay_ReelManager_1 reel in reels) reel.LongWild = null;
	}

	// The prefabs the slot's code loads or pools: the symbol, its win animations and the pay-line sprites.
	static void RegisterPrefabs()
	{
		EngineHost.Prefabs["GamePlay/Slot_1/Symbol_1"] = () => {
			GameObject symbol = new GameObject("Symbol_1");
			GamePlay_Symbol_1 s = symbol.AddComponent<GamePlay_Symbol_1>();
			s.symbol_img = symbol.AddComponent<tk2dSprite>();
			s.symbol_MeshRenderer = symbol.AddComponent<MeshRenderer>();
			s.symbol_win_effect = Scenes.WinEffect(symbol);
			return symbol;
		};
		Scenes.SymbolAnimationsAndPayLines(1, 2, 14);
	}
}

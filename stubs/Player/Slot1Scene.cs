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

		GameObject top = scene.Make("TOP_bar", null, typeof(sc_TopUI));
		scene.Make("txt_user_info", top, typeof(tk2dTextMesh));
		scene.Make("info_gauge", top, typeof(tk2dSlicedSprite));
		scene.Make("num_chips_13chars", top, typeof(tk2dTextMesh));
		scene.Make("num_slot_info", top, typeof(tk2dTextMesh));
		scene.Make("slotinfo_gauge", top, typeof(tk2dSlicedSprite));
		sc_TopUI topUI = top.GetComponent<sc_TopUI>();
		topUI.JackPot_amount = scene.Make("num_jackpot", top, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();

		// The bet / line read-outs and buttons. The UI manager starts before the slot manager, so that the bet is set
		// when a pending free spin is resumed at entry.
		GameObject ui = scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_1));
		GamePlay_UIManager_1 uiManager = ui.GetComponent<GamePlay_UIManager_1>();
		uiManager.betText = Text(scene, "num_bet", ui);
		uiManager.lineText = Text(scene, "num_line", ui);
		uiManager.totalbetText = Text(scene, "num_totalbet", ui);
		uiManager.winText = Text(scene, "num_win", ui);

		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_1));
		GamePlay_EffectManager_1 effect = effects.GetComponent<GamePlay_EffectManager_1>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = Text(scene, "total_amount", effect.BigWin_Set);
		effect.WinBlack_BG = scene.Make("WinBlack_BG", effect.BigWin_Set);
		effect.Bigwin = Banner(scene, "Bigwin", effect.BigWin_Set, "BIG WIN");
		effect.Superwin = Banner(scene, "Superwin", effect.BigWin_Set, "SUPER WIN");
		effect.Megawin = Banner(scene, "Megawin", effect.BigWin_Set, "MEGA WIN");
		effect.Ultrawin = Banner(scene, "Ultrawin", effect.BigWin_Set, "ULTRA WIN");
		effect.Crazywin = Banner(scene, "Crazywin", effect.BigWin_Set, "CRAZY WIN");
		effect.Bigwin_Particle = scene.MakeHidden("Bigwin_Particle", effect.BigWin_Set);
		effect.Superwin_Particle = scene.MakeHidden("Superwin_Particle", effect.BigWin_Set);
		effect.Megawin_Particle = scene.MakeHidden("Megawin_Particle", effect.BigWin_Set);
		effect.Ultrawin_Particle = scene.MakeHidden("Ultrawin_Particle", effect.BigWin_Set);
		effect.Crazywin_Particle = scene.MakeHidden("Crazywin_Particle", effect.BigWin_Set);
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
		slot.BT_Spin = Button(scene, "btn_spin", buttons, false);
		slot.BT_Stop = Button(scene, "btn_stop", buttons, true);
		slot.BT_Auto = Button(scene, "btn_auto", buttons, true);
		slot.BT_FreeSpin = scene.MakeHidden("btn_freespin", buttons);
		slot.BT_FreeSpin_Count = Text(scene, "num_freespin", slot.BT_FreeSpin);
		slot.BT_SpinState = UpDown(scene, "btn_spin_state", buttons);
		slot.BT_LineDownstate = UpDown(scene, "btn_line_minus", buttons);
		slot.BT_LineUpstate = UpDown(scene, "btn_line_plus", buttons);
		slot.BT_BetDownstate = UpDown(scene, "btn_bet_minus", buttons);
		slot.BT_BetUpstate = UpDown(scene, "btn_bet_plus", buttons);
		slot.BT_MaxBetDownstate = UpDown(scene, "btn_max_bet", buttons);
		slot.BT_PayTable = UpDown(scene, "btn_paytable", buttons);
		slot.BonusMode_Set = scene.MakeHidden("BonusMode_Set", buttons);
		slot.Black_BG = scene.Make("Black_BG", buttons, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		slot.reelEffect_Anim = scene.MakeHidden("ReelEffect", buttons, typeof(Animator)).GetComponent<Animator>();

		// The popups wait below the screen (y -1500) and slide in; their panels are shown on first use.
		GameObject bonusScatter = Popup(scene, "Popup_BonusScatter", typeof(Popup_BonusScatter));
		Popup_BonusScatter bonusScatterPopup = bonusScatter.GetComponent<Popup_BonusScatter>();
		bonusScatterPopup.BonusPopup = scene.MakeHidden("BonusPopup", bonusScatter);
		bonusScatterPopup.bonus_Count_txt = Text(scene, "bonus_Count_txt", bonusScatterPopup.BonusPopup);
		bonusScatterPopup.ScatterPopup = scene.MakeHidden("ScatterPopup", bonusScatter);
		bonusScatterPopup.scatter_Count_txt = Text(scene, "scatter_Count_txt", bonusScatterPopup.ScatterPopup);
		bonusScatterPopup.scatter_Message_txt = Text(scene, "scatter_Message_txt", bonusScatterPopup.ScatterPopup);

		GameObject levelUp = Popup(scene, "Popup_LevelUp", typeof(Popup_LevelUp));
		Popup_LevelUp levelUpPopup = levelUp.GetComponent<Popup_LevelUp>();
		levelUpPopup.LevelUpPopup = scene.MakeHidden("LevelUpPopup", levelUp);
		levelUpPopup.level_txt = Text(scene, "level_txt", levelUpPopup.LevelUpPopup);
		levelUpPopup.reward_spin_txt = Text(scene, "reward_spin_txt", levelUpPopup.LevelUpPopup);
		levelUpPopup.reward_chip_txt = Text(scene, "reward_chip_txt", levelUpPopup.LevelUpPopup);
		levelUpPopup.maxBet_txt = Text(scene, "maxBet_txt", levelUpPopup.LevelUpPopup);
		levelUpPopup.Share_Btn = Button(scene, "btn_levelup_share", levelUpPopup.LevelUpPopup, false).gameObject;
		Button(scene, "btn_levelup_close", levelUpPopup.LevelUpPopup, false);

		GameObject totalWin = Popup(scene, "Popup_TotalWin", typeof(Popup_TotalWin));
		Popup_TotalWin totalWinPopup = totalWin.GetComponent<Popup_TotalWin>();
		totalWinPopup.TotalWinPopup = scene.MakeHidden("TotalWinPopup", totalWin);
		totalWinPopup.totalwin_txt = Text(scene, "totalwin_txt", totalWinPopup.TotalWinPopup);
		totalWinPopup.Check_Btn = Button(scene, "btn_totalwin_feed", totalWinPopup.TotalWinPopup, false).gameObject;
		totalWinPopup.FeedCheckObj = scene.Make("FeedCheckObj", totalWinPopup.Check_Btn);
		Button(scene, "btn_totalwin_close", totalWinPopup.TotalWinPopup, false);

		GameObject userLevelUp = scene.Make("Popup_UserLevelUp", null, typeof(Popup_UserLevelUp));
		userLevelUp.transform.position = new Vector3(-400f, 0f, -10f);
		userLevelUp.GetComponent<Popup_UserLevelUp>().rewardChip = Text(scene, "rewardChip", userLevelUp);
		userLevelUp.GetComponent<Popup_UserLevelUp>().rewardLuckyBonus = Text(scene, "rewardLuckyBonus", userLevelUp);

		GameObject payTable = Popup(scene, "Popup_PayTable", typeof(Popup_PayTable));
		Popup_PayTable payTablePopup = payTable.GetComponent<Popup_PayTable>();
		GameObject table1 = scene.MakeHidden("table1", payTable);
		Button(scene, "btn_paytable_next", table1, false);
		Button(scene, "btn_paytable_close", table1, false);
		GameObject table2 = scene.MakeHidden("table2", payTable);
		Button(scene, "btn_paytable_prev", table2, false);
		Button(scene, "btn_paytable_close_2", table2, false);
		payTablePopup.table1 = table1.transform;
		payTablePopup.table2 = table2.transform;

		// The jackpot wheel: four segments and eight pins, each a trigger that the pointer meets as the wheel turns.
		GameObject jackpot = Popup(scene, "Popup_Jackpot_Slot1", typeof(JackPotSpin));
		JackPotSpin wheel = jackpot.GetComponent<JackPotSpin>();
		wheel.Bonus = scene.MakeHidden("Bonus", jackpot).transform;
		wheel.Frame_BG = scene.Make("Frame_BG", jackpot).transform;
		GameObject panel = scene.MakeHidden("JackPot", jackpot);
		panel.transform.localPosition = new Vector3(-42.7f, 0f, 0f);
		wheel.JackPot = panel.transform;
		wheel.JackPot_Wheel = scene.Make("JackPot_Wheel", panel).transform;
		for (int i = 1; i <= 4; i++) scene.Make(i.ToString(), wheel.JackPot_Wheel.gameObject, typeof(Collider));
		for (int i = 1; i <= 8; i++) scene.Make("p" + i, wheel.JackPot_Wheel.gameObject, typeof(Collider));
		wheel.spinpoint = scene.Make("SpinPoint", panel, typeof(SpinPoint)).GetComponent<SpinPoint>();
		wheel.jackpot_amount_1 = Text(scene, "jackpot_amount_1", panel);
		wheel.jackpot_amount_2 = Text(scene, "jackpot_amount_2", panel);
		wheel.jackpot_amount_3 = Text(scene, "jackpot_amount_3", panel);
		wheel.jackpot_amount_4 = Text(scene, "jackpot_amount_4", panel);
		wheel.jackpot_1 = scene.MakeHidden("jackpot_1", panel);
		wheel.jackpot_2 = scene.MakeHidden("jackpot_2", panel);
		wheel.jackpot_3 = scene.MakeHidden("jackpot_3", panel);
		wheel.jackpot_4 = scene.MakeHidden("jackpot_4", panel);
		wheel.JackPot_amount = Text(scene, "JackPot_amount", panel);
		Button(scene, "btn_jackpot_spin", panel, false);

		scene.Finish();
		foreach (GamePlay_ReelManager_1 reel in reels) reel.LongWild = null;
	}

	// The prefabs the slot's code loads or pools: the symbol, its win animations (with the animation-event relay) and
	// the pay-line sprites.
	static void RegisterPrefabs()
	{
		EngineHost.Prefabs["GamePlay/Slot_1/Symbol_1"] = () => {
			GameObject symbol = new GameObject("Symbol_1");
			GamePlay_Symbol_1 s = symbol.AddComponent<GamePlay_Symbol_1>();
			s.symbol_img = symbol.AddComponent<tk2dSprite>();
			s.symbol_MeshRenderer = symbol.AddComponent<MeshRenderer>();
			GameObject winEffect = new GameObject("symbol_win_effect");
			winEffect.transform.parent = symbol.transform;
			winEffect.SetActive(false);
			s.symbol_win_effect = winEffect.AddComponent<Animator>();
			return symbol;
		};
		for (int n = 2; n <= 14; n++) {
			string name = "slot01_symbol_" + n;
			EngineHost.Prefabs["Symbol_Animation/Slot_1/" + name] = () => {
				GameObject anim = new GameObject(name);
				anim.AddComponent<Animator>();
				anim.AddComponent<GamePlay_SymbolAnim>();
				return anim;
			};
		}
		for (int line = 1; line <= 30; line++) {
			string name = line.ToString();
			EngineHost.Prefabs["PayLine/" + name] = () => {
				GameObject payLine = new GameObject(name);
				payLine.AddComponent<SpriteRenderer>();
				return payLine;
			};
		}
	}

	static tk2dTextMesh Text(Scenes scene, string name, GameObject parent)
	{
		return scene.Make(name, parent, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
	}

	static GameObject Banner(Scenes scene, string name, GameObject parent, string words)
	{
		GameObject banner = scene.MakeHidden(name, parent, typeof(tk2dTextMesh));
		banner.GetComponent<tk2dTextMesh>().text = words;
		return banner;
	}

	static tk2dUIItem Button(Scenes scene, string name, GameObject parent, bool hidden)
	{
		GameObject button = hidden ? scene.MakeHidden(name, parent, typeof(tk2dUIItem)) : scene.Make(name, parent, typeof(tk2dUIItem));
		return button.GetComponent<tk2dUIItem>();
	}

	static tk2dUIUpDownButton UpDown(Scenes scene, string name, GameObject parent)
	{
		tk2dUIUpDownButton button = scene.Make(name, parent, typeof(tk2dUIUpDownButton)).GetComponent<tk2dUIUpDownButton>();
		button.upStateGO = scene.Make("up", button.gameObject);
		button.downStateGO = scene.MakeHidden("down", button.gameObject);
		return button;
	}

	static GameObject Popup(Scenes scene, string name, System.Type script)
	{
		GameObject popup = scene.Make(name, null, script);
		popup.transform.position = new Vector3(0f, -1500f, -20f);
		return popup;
	}
}

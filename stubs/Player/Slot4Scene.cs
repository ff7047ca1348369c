// Stands in for Unity's scene "GamePlay_Slot4" (slot machine 4) and its Resources prefabs: the reel set with its five
// pooled reels, the top bar, the bet panel, the win effects, the buttons and the slot's popups (bonus/scatter, level-up,
// user level-up, total win, jackpot without a wheel, pay table). Buttons are tk2dUIItems whose clicks the Player sends:
//   click Reel_Set StartSlotSpin | StopSlotSpin | SwitchAutoSpin | destroySwitchAutoSpin | StopAutoSpin
//   click GamePlay_UIManager betPlus | betMinus | betMax | linePlus | lineMinus | MoveToLobby
//   click Popup_PayTable StartPayTableAnimation | OpenTable1 | OpenTable2 | DownPayTableAnimation
//   click Popup_TotalWin Close_Popup, click Popup_LevelUp Close_Popup, click Popup_Jackpot_Slot4 JackPotEnd
//   click TOP_bar Click_Option
// The end of a symbol's win animation (an animation event) is `click slot04_symbol_NN(Clone) SetAnimState`.
using PathologicalGames;
using UnityEngine;

public static class Slot4Scene
{
	public static void Build()
	{
		RegisterPrefabs();
		Scenes scene = new Scenes();

		// The reel set first: the popups look it up when they wake.
		GameObject symbol = SymbolPrefab();
		GameObject reelSet = scene.Make("Reel_Set", null, typeof(GamePlay_SlotManager_4));
		GamePlay_SlotManager_4 manager = reelSet.GetComponent<GamePlay_SlotManager_4>();
		GamePlay_ReelManager_4[] reels = new GamePlay_ReelManager_4[5];
		for (int i = 1; i <= 5; i++) {
			GameObject reel = scene.Make("Reel_" + i, reelSet, typeof(SpawnPool), typeof(GamePlay_ReelManager_4));
			reel.transform.localPosition = new Vector3((i - 3) * GamePlayDatas.SYMBOL_SIZE_X, 0f, 0f);
			reel.GetComponent<SpawnPool>()._perPrefabPoolOptions.Add(new PrefabPool { prefab = symbol.transform });
			reels[i - 1] = reel.GetComponent<GamePlay_ReelManager_4>();
		}

		GameObject bonusScatter = scene.Make("Popup_BonusScatter", null, typeof(Popup_BonusScatter));
		Popup_BonusScatter popupBonusScatter = bonusScatter.GetComponent<Popup_BonusScatter>();
		popupBonusScatter.BonusPopup = scene.MakeHidden("BonusPopup", bonusScatter);
		popupBonusScatter.bonus_Count_txt = scene.Make("bonus_Count_txt", popupBonusScatter.BonusPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupBonusScatter.ScatterPopup = scene.MakeHidden("ScatterPopup", bonusScatter);
		popupBonusScatter.scatter_Count_txt = scene.Make("scatter_Count_txt", popupBonusScatter.ScatterPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupBonusScatter.scatter_Message_txt = scene.Make("scatter_Message_txt", popupBonusScatter.ScatterPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();

		GameObject totalWin = scene.Make("Popup_TotalWin", null, typeof(Popup_TotalWin));
		Popup_TotalWin popupTotalWin = totalWin.GetComponent<Popup_TotalWin>();
		popupTotalWin.TotalWinPopup = scene.MakeHidden("TotalWinPopup", totalWin);
		popupTotalWin.totalwin_txt = scene.Make("totalwin_txt", popupTotalWin.TotalWinPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupTotalWin.Check_Btn = scene.Make("Check_Btn", popupTotalWin.TotalWinPopup, typeof(tk2dUIItem));
		popupTotalWin.FeedCheckObj = scene.Make("FeedCheckObj", popupTotalWin.Check_Btn);

		GameObject levelUp = scene.Make("Popup_LevelUp", null, typeof(Popup_LevelUp));
		Popup_LevelUp popupLevelUp = levelUp.GetComponent<Popup_LevelUp>();
		popupLevelUp.LevelUpPopup = scene.MakeHidden("LevelUpPopup", levelUp);
		popupLevelUp.level_txt = scene.Make("level_txt", popupLevelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupLevelUp.reward_spin_txt = scene.Make("reward_spin_txt", popupLevelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupLevelUp.reward_chip_txt = scene.Make("reward_chip_txt", popupLevelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupLevelUp.maxBet_txt = scene.Make("maxBet_txt", popupLevelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		popupLevelUp.Share_Btn = scene.Make("Share_Btn", popupLevelUp.LevelUpPopup, typeof(tk2dUIItem));

		GameObject jackpot = scene.Make("Popup_Jackpot_Slot4", null, typeof(JackPotNotSpin));
		JackPotNotSpin jackPotNotSpin = jackpot.GetComponent<JackPotNotSpin>();
		GameObject jackpotPanel = scene.MakeHidden("JackPot", jackpot);
		jackpotPanel.transform.localPosition = new Vector3(0f, -800f, -20f);
		jackPotNotSpin.JackPot = jackpotPanel.transform;
		jackPotNotSpin.total_amount = scene.Make("total_amount", jackpotPanel, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		jackPotNotSpin.particle_effect = scene.MakeHidden("particle_effect", jackpotPanel);

		GameObject userLevelUp = scene.Make("Popup_UserLevelUp", null, typeof(Popup_UserLevelUp));
		userLevelUp.transform.position = new Vector3(-400f, 0f, -10f);

		GameObject payTable = scene.Make("Popup_PayTable", null, typeof(Popup_PayTable));
		payTable.transform.position = new Vector3(0f, -1500f, 0f);
		payTable.GetComponent<Popup_PayTable>().table1 = scene.MakeHidden("table1", payTable).transform;
		payTable.GetComponent<Popup_PayTable>().table2 = scene.MakeHidden("table2", payTable).transform;

		// The top bar of a slot: player level, chips, slot level and the jackpot read-out.
		GameObject top = scene.Make("TOP_bar", null, typeof(sc_TopUI));
		scene.Make("txt_user_info", top, typeof(tk2dTextMesh));
		scene.Make("info_gauge", top, typeof(tk2dSlicedSprite));
		scene.Make("num_chips_13chars", top, typeof(tk2dTextMesh));
		scene.Make("num_slot_info", top, typeof(tk2dTextMesh));
		scene.Make("slotinfo_gauge", top, typeof(tk2dSlicedSprite));
		scene.Make("btn_option", top, typeof(tk2dUIItem));

		// The bet panel (its texts are wired by field name) and the buttons.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_4));
		GameObject buttons = scene.Make("GamePlay_Buttons", null);
		manager.BT_Spin = scene.Make("BT_Spin", buttons, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		manager.BT_Stop = scene.MakeHidden("BT_Stop", buttons, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		manager.BT_Auto = scene.MakeHidden("BT_Auto", buttons, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		manager.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", buttons, typeof(tk2dUIItem));
		manager.BT_FreeSpin_Count = scene.Make("BT_FreeSpin_Count", manager.BT_FreeSpin, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		manager.BT_SpinState = UpDown(scene, "BT_SpinState", buttons, false);
		manager.BT_LineDownstate = UpDown(scene, "BT_LineDown", buttons, true);
		manager.BT_LineUpstate = UpDown(scene, "BT_LineUp", buttons, true);
		manager.BT_BetDownstate = UpDown(scene, "BT_BetDown", buttons, true);
		manager.BT_BetUpstate = UpDown(scene, "BT_BetUp", buttons, true);
		manager.BT_MaxBetDownstate = UpDown(scene, "BT_MaxBet", buttons, true);
		manager.BT_PayTable = UpDown(scene, "BT_PayTable", buttons, true);
		manager.Black_BG = scene.Make("Black_BG", buttons, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		manager.BonusMode_Set = scene.MakeHidden("BonusMode_Set", null);
		manager.reelEffect_Anim = scene.MakeHidden("reelEffect", null, typeof(Animator)).GetComponent<Animator>();

		// The win presentation: banners and the count-up under BigWin_Set, shown while a win is presented.
		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_4));
		GamePlay_EffectManager_4 effect = effects.GetComponent<GamePlay_EffectManager_4>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Make("total_amount", effect.BigWin_Set, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		effect.WinBlack_BG = scene.Make("WinBlack_BG", effect.BigWin_Set);
		effect.Win_BG = scene.Make("Win_BG", effects, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		effect.Bigwin = scene.MakeHidden("Bigwin", effect.BigWin_Set);
		effect.Superwin = scene.MakeHidden("Superwin", effect.BigWin_Set);
		effect.Megawin = scene.MakeHidden("Megawin", effect.BigWin_Set);
		effect.Ultrawin = scene.MakeHidden("Ultrawin", effect.BigWin_Set);
		effect.Crazywin = scene.MakeHidden("Crazywin", effect.BigWin_Set);
		effect.Bigwin_Particle = scene.MakeHidden("Bigwin_Particle", effect.BigWin_Set);
		effect.Superwin_Particle = scene.MakeHidden("Superwin_Particle", effect.BigWin_Set);
		effect.Megawin_Particle = scene.MakeHidden("Megawin_Particle", effect.BigWin_Set);
		effect.Ultrawin_Particle = scene.MakeHidden("Ultrawin_Particle", effect.BigWin_Set);
		effect.Crazywin_Particle = scene.MakeHidden("Crazywin_Particle", effect.BigWin_Set);

		scene.Finish();

		// Set at run time, empty in the scene: the long wild of each reel.
		foreach (GamePlay_ReelManager_4 reel in reels) {
			Object.Destroy(reel.LongWild);
			Object.Destroy(reel.LongWild_effect.gameObject);
			reel.LongWild = null;
			reel.LongWild_effect = null;
		}
	}

	// A bet-panel button: its tk2dUIItem and its up/down state pictures (up shown while it may be pressed).
	static tk2dUIUpDownButton UpDown(Scenes scene, string name, GameObject parent, bool item)
	{
		GameObject go = item ? scene.Make(name, parent, typeof(tk2dUIItem), typeof(tk2dUIUpDownButton)) : scene.Make(name, parent, typeof(tk2dUIUpDownButton));
		tk2dUIUpDownButton button = go.GetComponent<tk2dUIUpDownButton>();
		button.upStateGO = scene.Make("up", go);
		button.downStateGO = scene.MakeHidden("down", go);
		return button;
	}

	// The reel symbol prefab of the pools: sprite, renderer, symbol script and its win-effect animator. It stays
	// inactive (a prefab); the pools make its copies.
	static GameObject SymbolPrefab()
	{
		GameObject symbol = new GameObject("Symbol_4");
		symbol.SetActive(false);
		tk2dSprite sprite = symbol.AddComponent<tk2dSprite>();
		MeshRenderer renderer = symbol.AddComponent<MeshRenderer>();
		GamePlay_Symbol_4 script = symbol.AddComponent<GamePlay_Symbol_4>();
		script.symbol_img = sprite;
		script.symbol_MeshRenderer = renderer;
		GameObject winEffect = new GameObject("symbol_win_effect");
		winEffect.transform.parent = symbol.transform;
		winEffect.SetActive(false);
		script.symbol_win_effect = winEffect.AddComponent<Animator>();
		return symbol;
	}

	// Resources that slot 4 loads: the symbol win animations (an Animator whose clip ends with the event
	// GamePlay_SymbolAnim.SetAnimState) and the pay lines 1..30 (a SpriteRenderer).
	static void RegisterPrefabs()
	{
		for (int id = 47; id <= 60; id++) {
			string name = "slot04_symbol_" + id;
			EngineHost.Prefabs["Symbol_Animation/Slot_4/" + name] = () => {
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
}

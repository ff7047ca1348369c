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

		// Woken before Reel_Set: its Start sets the bet that a resumed free spin asks with.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_4));

		// The reel set before the popups: they look it up when they wake.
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

		scene.BonusScatter(scene.Make("Popup_BonusScatter", null, typeof(Popup_BonusScatter)), false);
		scene.TotalWin(scene.Make("Popup_TotalWin", null, typeof(Popup_TotalWin)), false);
		scene.LevelUp(scene.Make("Popup_LevelUp", null, typeof(Popup_LevelUp)), false);

		GameObject jackpot = scene.Make("Popup_Jackpot_Slot4", null, typeof(JackPotNotSpin));
		JackPotNotSpin jackPotNotSpin = jackpot.GetComponent<JackPotNotSpin>();
		GameObject jackpotPanel = scene.MakeHidden("JackPot", jackpot);
		jackpotPanel.transform.localPosition = new Vector3(0f, -800f, -20f);
		jackPotNotSpin.JackPot = jackpotPanel.transform;
		jackPotNotSpin.total_amount = scene.Text("total_amount", jackpotPanel);
		jackPotNotSpin.particle_effect = scene.MakeHidden("particle_effect", jackpotPanel);

		GameObject userLevelUp = scene.Make("Popup_UserLevelUp", null, typeof(Popup_UserLevelUp));
		userLevelUp.transform.position = new Vector3(-400f, 0f, -10f);

		GameObject payTable = scene.Make("Popup_PayTable", null, typeof(Popup_PayTable));
		payTable.transform.position = new Vector3(0f, -1500f, 0f);
		payTable.GetComponent<Popup_PayTable>().table1 = scene.MakeHidden("table1", payTable).transform;
		payTable.GetComponent<Popup_PayTable>().table2 = scene.MakeHidden("table2", payTable).transform;

		// The top bar of a slot, with the option button.
		scene.Make("btn_option", scene.TopBar(), typeof(tk2dUIItem));

		// The buttons (the bet panel's texts are wired by field name).
		GameObject buttons = scene.Make("GamePlay_Buttons", null);
		manager.BT_Spin = scene.Button("BT_Spin", buttons, false);
		manager.BT_Stop = scene.Button("BT_Stop", buttons, true);
		manager.BT_Auto = scene.Button("BT_Auto", buttons, true);
		manager.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", buttons, typeof(tk2dUIItem));
		manager.BT_FreeSpin_Count = scene.Text("BT_FreeSpin_Count", manager.BT_FreeSpin);
		manager.BT_SpinState = scene.UpDown("BT_SpinState", buttons);
		manager.BT_LineDownstate = scene.UpDown("BT_LineDown", buttons, true);
		manager.BT_LineUpstate = scene.UpDown("BT_LineUp", buttons, true);
		manager.BT_BetDownstate = scene.UpDown("BT_BetDown", buttons, true);
		manager.BT_BetUpstate = scene.UpDown("BT_BetUp", buttons, true);
		manager.BT_MaxBetDownstate = scene.UpDown("BT_MaxBet", buttons, true);
		manager.BT_PayTable = scene.UpDown("BT_PayTable", buttons, true);
		manager.Black_BG = scene.Make("Black_BG", buttons, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		manager.BonusMode_Set = scene.MakeHidden("BonusMode_Set", null);
		manager.reelEffect_Anim = scene.MakeHidden("reelEffect", null, typeof(Animator)).GetComponent<Animator>();

		// The win presentation: banners and the count-up under BigWin_Set, shown while a win is presented.
		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_4));
		GamePlay_EffectManager_4 effect = effects.GetComponent<GamePlay_EffectManager_4>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Text("total_amount", effect.BigWin_Set);
		effect.WinBlack_BG = scene.Make("WinBlack_BG", effect.BigWin_Set);
		effect.Win_BG = scene.Make("Win_BG", effects, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		scene.WinTiers(effect, effect.BigWin_Set, false);

		scene.Finish();

		// Set at run time, empty in the scene: the long wild of each reel.
		foreach (GamePlay_ReelManager_4 reel in reels) {
			Object.Destroy(reel.LongWild);
			Object.Destroy(reel.LongWild_effect.gameObject);
			reel.LongWild = null;
			reel.LongWild_effect = null;
		}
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
		script.symbol_win_effect = Scenes.WinEffect(symbol);
		return symbol;
	}

	// Resources that slot 4 loads: the symbol win animations and the pay lines.
	static void RegisterPrefabs()
	{
		Scenes.SymbolAnimationsAndPayLines(4, 47, 60);
	}
}

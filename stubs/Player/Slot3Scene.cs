// Stands in for Unity's scene "GamePlay_Slot3" (slot machine 3) and for the prefabs its scripts spawn and load: the top
// bar, "Reel_Set" (GamePlay_SlotManager_3 and the "LongWild" pool) with its five reels (GamePlay_ReelManager_3 and a
// symbol pool each), the bet/line panel, "GamePlay_EffectManager", the popups (bonus/scatter, level-ups, total win,
// jackpot wheel, pay table), and the Resources prefabs: the symbol win animations (whose animation event is
// GamePlay_SymbolAnim.SetAnimState) and the pay lines.
using UnityEngine;
using PathologicalGames;

public static class Slot3Scene
{
	const string SymbolPrefab = "Slot_3/Symbol_Slot_3";       // the reels' pool prefab (a project asset, kept in the prefab store)
	const string LongWildPrefab = "Slot_3/LongWild_Slot_3";   // the "LongWild" pool prefab

	public static void Build()
	{
		RegisterPrefabs();
		Scenes scene = new Scenes();

		scene.TopBar();

		// Reel_Set's active children must be the reels only (StartInit reads the reel number from each child's name).
		GameObject reelSet = scene.Make("Reel_Set", null, typeof(GamePlay_SlotManager_3), typeof(SpawnPool));
		Pool(reelSet, "LongWild", LongWildPrefab);
		for (int i = 1; i <= 5; i++) {
			GameObject reel = scene.Make("Reel_" + i, reelSet, typeof(GamePlay_ReelManager_3), typeof(SpawnPool));
			reel.transform.localPosition = new Vector3((i - 3) * 166.5f, 0f, 0f);   // rows at world y 150, 0, -150; the wild moves 166.5 a reel
			Pool(reel, "", SymbolPrefab);
		}

		// The bet/line panel and the machine's buttons (a button sends its message to Reel_Set or to this panel).
		GameObject ui = scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_3));
		GamePlay_UIManager_3 panel = ui.GetComponent<GamePlay_UIManager_3>();
		panel.betText = scene.Text("betText", ui);
		panel.lineText = scene.Text("lineText", ui);
		panel.totalbetText = scene.Text("totalbetText", ui);
		panel.winText = scene.Text("winText", ui);
		GamePlay_SlotManager_3 machine = reelSet.GetComponent<GamePlay_SlotManager_3>();
		machine.BT_Spin = scene.Button("BT_Spin", ui, false);
		machine.BT_Auto = scene.Button("BT_Auto", ui, true);
		machine.BT_Stop = scene.Button("BT_Stop", ui, true);
		machine.BT_SpinState = scene.UpDown("BT_SpinState", ui);
		machine.BT_LineDownstate = scene.UpDown("BT_LineDown", ui);
		machine.BT_LineUpstate = scene.UpDown("BT_LineUp", ui);
		machine.BT_BetDownstate = scene.UpDown("BT_BetDown", ui);
		machine.BT_BetUpstate = scene.UpDown("BT_BetUp", ui);
		machine.BT_MaxBetDownstate = scene.UpDown("BT_MaxBet", ui);
		machine.BT_PayTable = scene.UpDown("BT_PayTable", ui);
		machine.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui);
		machine.BT_FreeSpin_Count = scene.Text("BT_FreeSpin_Count", machine.BT_FreeSpin);
		machine.Black_BG = scene.Make("Black_BG", ui, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		machine.BonusMode_Set = scene.MakeHidden("BonusMode_Set", ui);
		machine.reelEffect_Anim = scene.MakeHidden("reelEffect", ui, typeof(Animator)).GetComponent<Animator>();

		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_3));
		GamePlay_EffectManager_3 effect = effects.GetComponent<GamePlay_EffectManager_3>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Text("total_amount", effect.BigWin_Set);
		scene.WinTiers(effect, effect.BigWin_Set, false);

		// The popups wait below the screen (y -1500). These three set GamePlayDatas.machineID in their Awake, so they
		// wake before the jackpot wheel and the pay table, which pick their slot manager by it.
		scene.BonusScatter(scene.Popup("Popup_BonusScatter", typeof(Popup_BonusScatter)), false);
		scene.LevelUp(scene.Popup("Popup_LevelUp", typeof(Popup_LevelUp)), false);
		scene.TotalWin(scene.Popup("Popup_TotalWin", typeof(Popup_TotalWin)), false);

		// The jackpot wheel and its pointer (SpinPoint).
		GameObject jackpotObject = scene.Popup("Popup_Jackpot_Slot3", typeof(JackPotSpin));
		JackPotSpin jackpot = jackpotObject.GetComponent<JackPotSpin>();
		jackpot.Bonus = scene.MakeHidden("Bonus", jackpotObject).transform;
		jackpot.Frame_BG = scene.Make("Frame_BG", jackpotObject).transform;
		jackpot.JackPot = scene.MakeHidden("JackPot", jackpotObject).transform;
		jackpot.JackPot_Wheel = scene.JackPotWheel(jackpot.JackPot.gameObject);
		jackpot.JackPot_amount = scene.Text("JackPot_amount", jackpot.JackPot.gameObject);
		jackpot.jackpot_amount_1 = scene.Text("jackpot_amount_1", jackpot.JackPot.gameObject);
		jackpot.jackpot_amount_2 = scene.Text("jackpot_amount_2", jackpot.JackPot.gameObject);
		jackpot.jackpot_amount_3 = scene.Text("jackpot_amount_3", jackpot.JackPot.gameObject);
		jackpot.jackpot_amount_4 = scene.Text("jackpot_amount_4", jackpot.JackPot.gameObject);
		scene.Make("SpinPoint", jackpot.JackPot.gameObject, typeof(SpinPoint));
		jackpot.jackpot_1 = scene.MakeHidden("jackpot_1", jackpot.JackPot.gameObject);
		jackpot.jackpot_2 = scene.MakeHidden("jackpot_2", jackpot.JackPot.gameObject);
		jackpot.jackpot_3 = scene.MakeHidden("jackpot_3", jackpot.JackPot.gameObject);
		jackpot.jackpot_4 = scene.MakeHidden("jackpot_4", jackpot.JackPot.gameObject);

		GameObject payTableObject = scene.Popup("Popup_PayTable", typeof(Popup_PayTable));
		Popup_PayTable payTable = payTableObject.GetComponent<Popup_PayTable>();
		payTable.table1 = scene.MakeHidden("table1", payTableObject).transform;
		payTable.table2 = scene.MakeHidden("table2", payTableObject).transform;

		scene.Popup("Popup_UserLevelUp", typeof(Popup_UserLevelUp)).transform.position = new Vector3(-400f, 0f, -10f);

		scene.Finish();

		// Fields the scene file leaves empty, which the scripts fill as they play: no placeholder may stand in them.
		machine.changedWildSymbol = Scenes.Unset(machine.changedWildSymbol);
		foreach (GamePlay_ReelManager_3 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_3>()) {
			reel.wildsymbol_1 = Scenes.Unset(reel.wildsymbol_1);
			reel.wildsymbol_2 = Scenes.Unset(reel.wildsymbol_2);
			reel.wildsymbol_3 = Scenes.Unset(reel.wildsymbol_3);
			reel.wildsymbol_1_Effect = Scenes.Unset(reel.wildsymbol_1_Effect);
			reel.wildsymbol_2_Effect = Scenes.Unset(reel.wildsymbol_2_Effect);
			reel.wildsymbol_3_Effect = Scenes.Unset(reel.wildsymbol_3_Effect);
		}
	}

	static void RegisterPrefabs()
	{
		Scenes.SymbolAnimationsAndPayLines(3, 29, 42);
		EngineHost.Prefabs[SymbolPrefab] = () => {
			GameObject symbol = new GameObject("Symbol_Slot_3");
			GamePlay_Symbol_3 script = symbol.AddComponent<GamePlay_Symbol_3>();
			script.symbol_img = symbol.AddComponent<tk2dSprite>();
			script.symbol_MeshRenderer = symbol.AddComponent<MeshRenderer>();
			script.symbol_win_effect = Scenes.WinEffect(symbol);
			return symbol;
		};
		EngineHost.Prefabs[LongWildPrefab] = () => {
			GameObject wild = new GameObject("LongWild_Slot_3");
			GamePlay_BonusWildSymbol_3 script = wild.AddComponent<GamePlay_BonusWildSymbol_3>();
			wild.AddComponent<tk2dSprite>().SetSprite("32");
			script.symbol_MeshRenderer = wild.AddComponent<MeshRenderer>();
			script.symbol_win_effect = Scenes.WinEffect(wild);
			return wild;
		};
	}

	static void Pool(GameObject owner, string poolName, string prefabPath)
	{
		SpawnPool pool = owner.GetComponent<SpawnPool>();
		pool.poolName = poolName;
		pool._perPrefabPoolOptions.Add(new PrefabPool { prefab = ((GameObject)Resources.Load(prefabPath, typeof(GameObject))).transform });
	}
}

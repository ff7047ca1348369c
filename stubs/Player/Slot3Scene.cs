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

		GameObject top = scene.Make("TOP_bar", null, typeof(sc_TopUI));
		scene.Make("txt_user_info", top, typeof(tk2dTextMesh));
		scene.Make("info_gauge", top, typeof(tk2dSlicedSprite));
		scene.Make("num_chips_13chars", top, typeof(tk2dTextMesh));
		scene.Make("num_slot_info", top, typeof(tk2dTextMesh));
		scene.Make("slotinfo_gauge", top, typeof(tk2dSlicedSprite));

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
		panel.betText = scene.Make("betText", ui, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		panel.lineText = scene.Make("lineText", ui, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		panel.totalbetText = scene.Make("totalbetText", ui, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		panel.winText = scene.Make("winText", ui, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		GamePlay_SlotManager_3 machine = reelSet.GetComponent<GamePlay_SlotManager_3>();
		machine.BT_Spin = scene.Make("BT_Spin", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		machine.BT_Auto = scene.MakeHidden("BT_Auto", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		machine.BT_Stop = scene.MakeHidden("BT_Stop", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		machine.BT_SpinState = UpDown(scene, ui, "BT_SpinState");
		machine.BT_LineDownstate = UpDown(scene, ui, "BT_LineDown");
		machine.BT_LineUpstate = UpDown(scene, ui, "BT_LineUp");
		machine.BT_BetDownstate = UpDown(scene, ui, "BT_BetDown");
		machine.BT_BetUpstate = UpDown(scene, ui, "BT_BetUp");
		machine.BT_MaxBetDownstate = UpDown(scene, ui, "BT_MaxBet");
		machine.BT_PayTable = UpDown(scene, ui, "BT_PayTable");
		machine.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui);
		machine.BT_FreeSpin_Count = scene.Make("BT_FreeSpin_Count", machine.BT_FreeSpin, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		machine.Black_BG = scene.Make("Black_BG", ui, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		machine.BonusMode_Set = scene.MakeHidden("BonusMode_Set", ui);
		machine.reelEffect_Anim = scene.MakeHidden("reelEffect", ui, typeof(Animator)).GetComponent<Animator>();

		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_3));
		GamePlay_EffectManager_3 effect = effects.GetComponent<GamePlay_EffectManager_3>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Make("total_amount", effect.BigWin_Set, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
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

		// The popups wait below the screen (y -1500). These three set GamePlayDatas.machineID in their Awake, so they
		// wake before the jackpot wheel and the pay table, which pick their slot manager by it.
		GameObject bonusScatter = Popup(scene, "Popup_BonusScatter", typeof(Popup_BonusScatter));
		Popup_BonusScatter bonus = bonusScatter.GetComponent<Popup_BonusScatter>();
		bonus.BonusPopup = scene.MakeHidden("BonusPopup", bonusScatter);
		bonus.bonus_Count_txt = scene.Make("bonus_Count_txt", bonus.BonusPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		bonus.ScatterPopup = scene.MakeHidden("ScatterPopup", bonusScatter);
		bonus.scatter_Count_txt = scene.Make("scatter_Count_txt", bonus.ScatterPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		bonus.scatter_Message_txt = scene.Make("scatter_Message_txt", bonus.ScatterPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();

		GameObject levelUpObject = Popup(scene, "Popup_LevelUp", typeof(Popup_LevelUp));
		Popup_LevelUp levelUp = levelUpObject.GetComponent<Popup_LevelUp>();
		levelUp.LevelUpPopup = scene.MakeHidden("LevelUpPopup", levelUpObject);
		levelUp.level_txt = scene.Make("level_txt", levelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUp.reward_spin_txt = scene.Make("reward_spin_txt", levelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUp.reward_chip_txt = scene.Make("reward_chip_txt", levelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUp.maxBet_txt = scene.Make("maxBet_txt", levelUp.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUp.Share_Btn = scene.Make("Share_Btn", levelUp.LevelUpPopup, typeof(tk2dUIItem));

		GameObject totalWinObject = Popup(scene, "Popup_TotalWin", typeof(Popup_TotalWin));
		Popup_TotalWin totalWin = totalWinObject.GetComponent<Popup_TotalWin>();
		totalWin.TotalWinPopup = scene.MakeHidden("TotalWinPopup", totalWinObject);
		totalWin.totalwin_txt = scene.Make("totalwin_txt", totalWin.TotalWinPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		totalWin.Check_Btn = scene.Make("Check_Btn", totalWin.TotalWinPopup, typeof(tk2dUIItem));
		totalWin.FeedCheckObj = scene.Make("FeedCheckObj", totalWin.Check_Btn);

		// The jackpot wheel: segments "1".."4" and pins "p1".."p8" are the colliders the pointer (SpinPoint) meets.
		GameObject jackpotObject = Popup(scene, "Popup_Jackpot_Slot3", typeof(JackPotSpin));
		JackPotSpin jackpot = jackpotObject.GetComponent<JackPotSpin>();
		jackpot.Bonus = scene.MakeHidden("Bonus", jackpotObject).transform;
		jackpot.Frame_BG = scene.Make("Frame_BG", jackpotObject).transform;
		jackpot.JackPot = scene.MakeHidden("JackPot", jackpotObject).transform;
		jackpot.JackPot_Wheel = scene.Make("JackPot_Wheel", jackpot.JackPot.gameObject).transform;
		for (int i = 1; i <= 4; i++) scene.Make(i.ToString(), jackpot.JackPot_Wheel.gameObject, typeof(Collider));
		for (int i = 1; i <= 8; i++) scene.Make("p" + i, jackpot.JackPot_Wheel.gameObject, typeof(Collider));
		jackpot.JackPot_amount = scene.Make("JackPot_amount", jackpot.JackPot.gameObject, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		jackpot.jackpot_amount_1 = scene.Make("jackpot_amount_1", jackpot.JackPot.gameObject, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		jackpot.jackpot_amount_2 = scene.Make("jackpot_amount_2", jackpot.JackPot.gameObject, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		jackpot.jackpot_amount_3 = scene.Make("jackpot_amount_3", jackpot.JackPot.gameObject, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		jackpot.jackpot_amount_4 = scene.Make("jackpot_amount_4", jackpot.JackPot.gameObject, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		scene.Make("SpinPoint", jackpot.JackPot.gameObject, typeof(SpinPoint));
		jackpot.jackpot_1 = scene.MakeHidden("jackpot_1", jackpot.JackPot.gameObject);
		jackpot.jackpot_2 = scene.MakeHidden("jackpot_2", jackpot.JackPot.gameObject);
		jackpot.jackpot_3 = scene.MakeHidden("jackpot_3", jackpot.JackPot.gameObject);
		jackpot.jackpot_4 = scene.MakeHidden("jackpot_4", jackpot.JackPot.gameObject);

		GameObject payTableObject = Popup(scene, "Popup_PayTable", typeof(Popup_PayTable));
		Popup_PayTable payTable = payTableObject.GetComponent<Popup_PayTable>();
		payTable.table1 = scene.MakeHidden("table1", payTableObject).transform;
		payTable.table2 = scene.MakeHidden("table2", payTableObject).transform;

		Popup(scene, "Popup_UserLevelUp", typeof(Popup_UserLevelUp)).transform.position = new Vector3(-400f, 0f, -10f);

		scene.Finish();

		// Fields the scene file leaves empty, which the scripts fill as they play: no placeholder may stand in them.
		machine.changedWildSymbol = Unset(machine.changedWildSymbol);
		foreach (GamePlay_ReelManager_3 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_3>()) {
			reel.wildsymbol_1 = Unset(reel.wildsymbol_1);
			reel.wildsymbol_2 = Unset(reel.wildsymbol_2);
			reel.wildsymbol_3 = Unset(reel.wildsymbol_3);
			reel.wildsymbol_1_Effect = Unset(reel.wildsymbol_1_Effect);
			reel.wildsymbol_2_Effect = Unset(reel.wildsymbol_2_Effect);
			reel.wildsymbol_3_Effect = Unset(reel.wildsymbol_3_Effect);
		}
	}

	static void RegisterPrefabs()
	{
		for (int n = 29; n <= 42; n++) {
			string name = "slot03_symbol_" + n;
			EngineHost.Prefabs["Symbol_Animation/Slot_3/" + name] = () => {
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
		EngineHost.Prefabs[SymbolPrefab] = () => {
			GameObject symbol = new GameObject("Symbol_Slot_3");
			GamePlay_Symbol_3 script = symbol.AddComponent<GamePlay_Symbol_3>();
			script.symbol_img = symbol.AddComponent<tk2dSprite>();
			script.symbol_MeshRenderer = symbol.AddComponent<MeshRenderer>();
			script.symbol_win_effect = WinEffect(symbol);
			return symbol;
		};
		EngineHost.Prefabs[LongWildPrefab] = () => {
			GameObject wild = new GameObject("LongWild_Slot_3");
			GamePlay_BonusWildSymbol_3 script = wild.AddComponent<GamePlay_BonusWildSymbol_3>();
			wild.AddComponent<tk2dSprite>().SetSprite("32");
			script.symbol_MeshRenderer = wild.AddComponent<MeshRenderer>();
			script.symbol_win_effect = WinEffect(wild);
			return wild;
		};
	}

	static Animator WinEffect(GameObject symbol)
	{
		GameObject effect = new GameObject("symbol_win_effect");
		effect.transform.parent = symbol.transform;
		effect.SetActive(false);
		return effect.AddComponent<Animator>();
	}

	static void Pool(GameObject owner, string poolName, string prefabPath)
	{
		SpawnPool pool = owner.GetComponent<SpawnPool>();
		pool.poolName = poolName;
		pool._perPrefabPoolOptions.Add(new PrefabPool { prefab = ((GameObject)Resources.Load(prefabPath, typeof(GameObject))).transform });
	}

	static tk2dUIUpDownButton UpDown(Scenes scene, GameObject parent, string name)
	{
		GameObject button = scene.Make(name, parent, typeof(tk2dUIUpDownButton));
		tk2dUIUpDownButton upDown = button.GetComponent<tk2dUIUpDownButton>();
		upDown.upStateGO = scene.Make("up", button);
		upDown.downStateGO = scene.MakeHidden("down", button);
		return upDown;
	}

	static GameObject Popup(Scenes scene, string name, System.Type script)
	{
		GameObject popup = scene.Make(name, null, script);
		popup.transform.position = new Vector3(0f, -1500f, -20f);
		return popup;
	}

	static T Unset<T>(T placeholder) where T : Object
	{
		GameObject blank = placeholder as GameObject ?? (placeholder as Component)?.gameObject;
		if (blank != null) { blank.SetActive(false); Object.Destroy(blank); }
		return null;
	}
}

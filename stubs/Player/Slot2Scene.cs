// Stands in for Unity's scene "GamePlay_Slot2" and the prefabs it uses: the top bar, "Reel_Set" (GamePlay_SlotManager_2
// with its "LongWild" pool) holding the reels "Reel_1".."Reel_5" (GamePlay_ReelManager_2, each with its symbol pool), the
// UI and effect managers, the buttons, the popups and "Popup_Jackpot_Slot2" (JackPotNotSpin). The prefabs (symbols, long
// wild, short overlay, win animations, pay lines) are Resources placeholders carrying what the scripts read.
using PathologicalGames;
using UnityEngine;

public static class Slot2Scene
{
	const string Symbol = "Prefabs/Slot_2/Symbol_Slot_2";
	const string LongWild = "Prefabs/Slot_2/Symbol_Slot_2_Long";
	const string Short = "Prefabs/Slot_2/Symbol_Slot_2_Short";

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

		// Woken before Reel_Set: its Start sets the bet that a resumed free spin asks with. The bet and line buttons send
		// betPlus/betMinus/betMax/linePlus/lineMinus/MoveToLobby to this object.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_2));
		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_2));
		GamePlay_EffectManager_2 effect = effects.GetComponent<GamePlay_EffectManager_2>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Make("total_amount", effect.BigWin_Set, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		effect.WinBlack_BG = scene.Make("WinBlack_BG", effect.BigWin_Set);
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

		// The spin, stop and auto buttons send StartSlotSpin/StopSlotSpin/SwitchAutoSpin/destroySwitchAutoSpin/StopAutoSpin to Reel_Set.
		GameObject reelSet = scene.Make("Reel_Set", null, typeof(GamePlay_SlotManager_2), typeof(SpawnPool));
		GamePlay_SlotManager_2 slot = reelSet.GetComponent<GamePlay_SlotManager_2>();
		SpawnPool longWilds = reelSet.GetComponent<SpawnPool>();
		longWilds.poolName = "LongWild";
		longWilds._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(LongWild).transform });
		longWilds._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(Short).transform });
		for (int i = 1; i <= 5; i++) {
			GameObject reel = scene.Make("Reel_" + i, reelSet, typeof(GamePlay_ReelManager_2), typeof(SpawnPool));
			reel.transform.localPosition = new Vector3((i - 3) * 150f, 0f, 0f);
			reel.GetComponent<SpawnPool>()._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(Symbol).transform });
		}

		// Reel_Set's children are its reels only: the slot manager's other objects sit under "UI".
		GameObject ui = scene.Make("UI", null);
		slot.Black_BG = scene.Make("Black_BG", ui, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		slot.BonusMode_Set = scene.MakeHidden("BonusMode_Set", ui);
		slot.BT_Spin = scene.Make("BT_Spin", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		slot.BT_Stop = scene.MakeHidden("BT_Stop", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		slot.BT_Auto = scene.MakeHidden("BT_Auto", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		slot.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui, typeof(tk2dUIItem));
		slot.BT_FreeSpin_Count = scene.Make("BT_FreeSpin_Count", slot.BT_FreeSpin, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		slot.BT_SpinState = UpDown(scene, "BT_SpinState", ui);
		slot.BT_LineDownstate = UpDown(scene, "BT_LineDownstate", ui);
		slot.BT_LineUpstate = UpDown(scene, "BT_LineUpstate", ui);
		slot.BT_BetDownstate = UpDown(scene, "BT_BetDownstate", ui);
		slot.BT_BetUpstate = UpDown(scene, "BT_BetUpstate", ui);
		slot.BT_MaxBetDownstate = UpDown(scene, "BT_MaxBetDownstate", ui);
		slot.BT_PayTable = UpDown(scene, "BT_PayTable", ui);
		slot.reelEffect_Anim = scene.MakeHidden("reelEffect_Anim", ui, typeof(Animator)).GetComponent<Animator>();

		// The popups wake after Reel_Set (their Awake finds its slot manager); hidden below the screen until called.
		GameObject bonusScatter = scene.Make("Popup_BonusScatter", null, typeof(Popup_BonusScatter));
		Popup_BonusScatter bonusScatterPopup = bonusScatter.GetComponent<Popup_BonusScatter>();
		bonusScatterPopup.BonusPopup = Panel(scene, "BonusPopup", bonusScatter);
		bonusScatterPopup.bonus_Count_txt = scene.Make("bonus_Count_txt", bonusScatterPopup.BonusPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		bonusScatterPopup.ScatterPopup = Panel(scene, "ScatterPopup", bonusScatter);
		bonusScatterPopup.scatter_Count_txt = scene.Make("scatter_Count_txt", bonusScatterPopup.ScatterPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		bonusScatterPopup.scatter_Message_txt = scene.Make("scatter_Message_txt", bonusScatterPopup.ScatterPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();

		GameObject levelUp = scene.Make("Popup_LevelUp", null, typeof(Popup_LevelUp));
		Popup_LevelUp levelUpPopup = levelUp.GetComponent<Popup_LevelUp>();
		levelUpPopup.LevelUpPopup = Panel(scene, "LevelUpPopup", levelUp);
		levelUpPopup.level_txt = scene.Make("level_txt", levelUpPopup.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUpPopup.reward_spin_txt = scene.Make("reward_spin_txt", levelUpPopup.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUpPopup.reward_chip_txt = scene.Make("reward_chip_txt", levelUpPopup.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUpPopup.maxBet_txt = scene.Make("maxBet_txt", levelUpPopup.LevelUpPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		levelUpPopup.Share_Btn = scene.Make("Share_Btn", levelUpPopup.LevelUpPopup, typeof(tk2dUIItem));

		GameObject totalWin = scene.Make("Popup_TotalWin", null, typeof(Popup_TotalWin));
		Popup_TotalWin totalWinPopup = totalWin.GetComponent<Popup_TotalWin>();
		totalWinPopup.TotalWinPopup = Panel(scene, "TotalWinPopup", totalWin);
		totalWinPopup.totalwin_txt = scene.Make("totalwin_txt", totalWinPopup.TotalWinPopup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		totalWinPopup.Check_Btn = scene.Make("Check_Btn", totalWinPopup.TotalWinPopup, typeof(tk2dUIItem));
		totalWinPopup.FeedCheckObj = scene.Make("FeedCheckObj", totalWinPopup.Check_Btn);

		GameObject userLevelUp = scene.Make("Popup_UserLevelUp", null, typeof(Popup_UserLevelUp));
		userLevelUp.transform.position = new Vector3(-400f, 0f, -10f);

		GameObject jackpot = scene.Make("Popup_Jackpot_Slot2", null, typeof(JackPotNotSpin));
		JackPotNotSpin jackpotPopup = jackpot.GetComponent<JackPotNotSpin>();
		jackpotPopup.JackPot = scene.MakeHidden("JackPot", jackpot).transform;
		jackpotPopup.JackPot.localPosition = new Vector3(0f, -800f, -20f);
		jackpotPopup.total_amount = scene.Make("jackpot_amount", jackpotPopup.JackPot.gameObject, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		jackpotPopup.particle_effect = scene.MakeHidden("particle_effect", jackpot);
		foreach (GameObject popup in new[] { bonusScatter, levelUp, totalWin, jackpot })
			popup.transform.position = new Vector3(0f, -1500f, -20f);

		scene.Finish();

		// Held empty in the scene (filled at run time); wire-by-type gave them blanks.
		None(slot.stunWildSymbol);
		slot.stunWildSymbol = null;
		foreach (GamePlay_ReelManager_2 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_2>()) {
			None(reel.longsymbol);
			reel.longsymbol = null;
		}
	}

	static void None(GameObject blank)
	{
		if (blank == null) return;
		blank.SetActive(false);
		Object.Destroy(blank);
	}

	static tk2dUIUpDownButton UpDown(Scenes scene, string name, GameObject parent)
	{
		GameObject go = scene.Make(name, parent, typeof(tk2dUIUpDownButton));
		tk2dUIUpDownButton button = go.GetComponent<tk2dUIUpDownButton>();
		button.upStateGO = scene.Make("up", go);
		button.downStateGO = scene.MakeHidden("down", go);
		return button;
	}

	// A popup's panel: hidden below the screen until the popup tweens it in.
	static GameObject Panel(Scenes scene, string name, GameObject popup)
	{
		GameObject panel = scene.MakeHidden(name, popup);
		panel.transform.localPosition = new Vector3(0f, -650f, 0f);
		return panel;
	}

	static void RegisterPrefabs()
	{
		// A reel cell: the sprite names the symbol ("15".."28"); its win effect is a hidden child.
		EngineHost.Prefabs[Symbol] = () => {
			GameObject go = new GameObject("Symbol_Slot_2");
			GamePlay_Symbol_2 symbol = go.AddComponent<GamePlay_Symbol_2>();
			symbol.symbol_img = go.AddComponent<tk2dSprite>();
			symbol.symbol_MeshRenderer = go.AddComponent<MeshRenderer>();
			GameObject effect = new GameObject("symbol_win_effect");
			effect.transform.parent = go.transform;
			effect.SetActive(false);
			symbol.symbol_win_effect = effect.AddComponent<Animator>();
			return go;
		};
		EngineHost.Prefabs[LongWild] = () => {
			GameObject go = new GameObject("Symbol_Slot_2_Long");
			go.AddComponent<tk2dSprite>().SetSprite("18");
			GamePlay_LongWildSymbol_2 longWild = go.AddComponent<GamePlay_LongWildSymbol_2>();
			longWild.symbol_MeshRenderer = go.AddComponent<MeshRenderer>();
			return go;
		};
		EngineHost.Prefabs[Short] = () => {
			GameObject go = new GameObject("Symbol_Slot_2_Short");
			go.AddComponent<tk2dSprite>();
			return go;
		};
		// A symbol's win animation: its clip's last event calls GamePlay_SymbolAnim.SetAnimState (the Player's
		// "click slot02_symbol_NN(Clone) SetAnimState" delivers it).
		for (int id = 15; id <= 28; id++) {
			string name = "slot02_symbol_" + id;
			EngineHost.Prefabs["Symbol_Animation/Slot_2/" + name] = () => {
				GameObject go = new GameObject(name);
				go.AddComponent<Animator>();
				go.AddComponent<GamePlay_SymbolAnim>();
				return go;
			};
		}
		for (int line = 1; line <= 30; line++) {
			string name = line.ToString();
			EngineHost.Prefabs["PayLine/" + name] = () => {
				GameObject go = new GameObject(name);
				go.AddComponent<SpriteRenderer>();
				return go;
			};
		}
	}
}

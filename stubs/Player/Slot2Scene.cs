// Stands in for Unity's scene "GamePlay_Slot2" and the prefabs it uses: the top bar, "Reel_Set" (GamePlay_SlotManager_2
// with its "LongWild" pool) holding the reels "Reel_1".."Reel_5" (GamePlay_ReelManager_2, each with its symbol pool), the
// UI and effect managers, the buttons, the popups, "Popup_Jackpot_Slot2" (JackPotNotSpin) and "Popup_PayTable". The
// prefabs (symbols, long wild, short overlay, win animations, pay lines) are Resources placeholders carrying what the
// scripts read.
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

		scene.TopBar();

		// Woken before Reel_Set: its Start sets the bet that a resumed free spin asks with. The bet and line buttons send
		// betPlus/betMinus/betMax/linePlus/lineMinus/MoveToLobby to this object.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_2));
		GameObject effects = scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_2));
		GamePlay_EffectManager_2 effect = effects.GetComponent<GamePlay_EffectManager_2>();
		effect.BigWin_Set = scene.MakeHidden("BigWin_Set", effects);
		effect.total_amount = scene.Text("total_amount", effect.BigWin_Set);
		effect.WinBlack_BG = scene.Make("WinBlack_BG", effect.BigWin_Set);
		scene.WinTiers(effect, effect.BigWin_Set, false);

		// The spin, stop and auto buttons send StartSlotSpin/StopSlotSpin/SwitchAutoSpin/destroySwitchAutoSpin/StopAutoSpin to Reel_Set.
		GameObject reelSet = scene.Reels(typeof(GamePlay_SlotManager_2), typeof(GamePlay_ReelManager_2), Symbol, LongWild, Short);
		GamePlay_SlotManager_2 slot = reelSet.GetComponent<GamePlay_SlotManager_2>();

		// Reel_Set's children are its reels only: the slot manager's other objects sit under "UI".
		GameObject ui = scene.Make("UI", null);
		slot.Black_BG = scene.Make("Black_BG", ui, typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>();
		slot.BonusMode_Set = scene.MakeHidden("BonusMode_Set", ui);
		slot.BT_Spin = scene.Button("BT_Spin", ui, false);
		slot.BT_Stop = scene.Button("BT_Stop", ui, true);
		slot.BT_Auto = scene.Button("BT_Auto", ui, true);
		slot.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui, typeof(tk2dUIItem));
		slot.BT_FreeSpin_Count = scene.Text("BT_FreeSpin_Count", slot.BT_FreeSpin);
		slot.BT_SpinState = scene.UpDown("BT_SpinState", ui);
		slot.BT_LineDownstate = scene.UpDown("BT_LineDownstate", ui);
		slot.BT_LineUpstate = scene.UpDown("BT_LineUpstate", ui);
		slot.BT_BetDownstate = scene.UpDown("BT_BetDownstate", ui);
		slot.BT_BetUpstate = scene.UpDown("BT_BetUpstate", ui);
		slot.BT_MaxBetDownstate = scene.UpDown("BT_MaxBetDownstate", ui);
		slot.BT_PayTable = scene.UpDown("BT_PayTable", ui);
		slot.reelEffect_Anim = scene.MakeHidden("reelEffect_Anim", ui, typeof(Animator)).GetComponent<Animator>();

		// The popups wake after Reel_Set (their Awake finds its slot manager); hidden below the screen until called.
		scene.LoweredPopups();

		GameObject userLevelUp = scene.Make("Popup_UserLevelUp", null, typeof(Popup_UserLevelUp));
		userLevelUp.transform.position = new Vector3(-400f, 0f, -10f);

		GameObject jackpot = scene.Make("Popup_Jackpot_Slot2", null, typeof(JackPotNotSpin));
		JackPotNotSpin jackpotPopup = jackpot.GetComponent<JackPotNotSpin>();
		jackpotPopup.JackPot = scene.MakeHidden("JackPot", jackpot).transform;
		jackpotPopup.JackPot.localPosition = new Vector3(0f, -800f, -20f);
		jackpotPopup.total_amount = scene.Text("jackpot_amount", jackpotPopup.JackPot.gameObject);
		jackpotPopup.particle_effect = scene.MakeHidden("particle_effect", jackpot);
		jackpot.transform.position = new Vector3(0f, -1500f, -20f);

		GameObject payTableObject = scene.Popup("Popup_PayTable", typeof(Popup_PayTable));
		Popup_PayTable payTable = payTableObject.GetComponent<Popup_PayTable>();
		payTable.table1 = scene.MakeHidden("table1", payTableObject).transform;
		payTable.table2 = scene.MakeHidden("table2", payTableObject).transform;

		scene.Finish();

		// Held empty in the scene (filled at run time); wire-by-type gave them blanks.
		slot.stunWildSymbol = Scenes.Unset(slot.stunWildSymbol);
		foreach (GamePlay_ReelManager_2 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_2>())
			reel.longsymbol = Scenes.Unset(reel.longsymbol);
	}

	static void RegisterPrefabs()
	{
		// A reel cell: the sprite names the symbol ("15".."28"); its win effect is a hidden child.
		EngineHost.Prefabs[Symbol] = () => {
			GameObject go = new GameObject("Symbol_Slot_2");
			GamePlay_Symbol_2 symbol = go.AddComponent<GamePlay_Symbol_2>();
			symbol.symbol_img = go.AddComponent<tk2dSprite>();
			symbol.symbol_MeshRenderer = go.AddComponent<MeshRenderer>();
			symbol.symbol_win_effect = Scenes.WinEffect(go);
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
		// The symbols' win animations (their clip's last event, GamePlay_SymbolAnim.SetAnimState, is delivered by the
		// Player's "click slot02_symbol_NN(Clone) SetAnimState") and the pay lines.
		Scenes.SymbolAnimationsAndPayLines(2, 15, 28);
	}
}

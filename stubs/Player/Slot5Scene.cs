// Stands in for Unity's scene "GamePlay_Slot5" and the prefabs it uses: the top bar, "Reel_Set" (GamePlay_SlotManager_5
// with its "LongWild" pool) holding the reels "Reel_1".."Reel_5" (GamePlay_ReelManager_5, each with its symbol pool), the
// UI and effect managers, the spin buttons and the bonus/scatter, level-up and total-win popups. The prefabs (symbol,
// long wild, short overlay) are Resources placeholders carrying what the scripts read. Slot6Scene shares the helpers.
using PathologicalGames;
using UnityEngine;

public static class Slot5Scene
{
	const string Symbol = "Prefabs/Slot_5/Symbol_Slot_5";
	const string LongWild = "Prefabs/Slot_5/Symbol_Slot_5_Long";
	const string Short = "Prefabs/Slot_5/Symbol_Slot_5_Short";

	public static void Build()
	{
		EngineHost.Prefabs[Symbol] = () => Cell("Symbol_Slot_5");
		EngineHost.Prefabs[LongWild] = () => {
			GameObject go = new GameObject("Symbol_Slot_5_Long");
			go.AddComponent<tk2dSprite>().SetSprite("70");
			go.AddComponent<GamePlay_LongWildSymbol_5>().symbol_win_effect = WinEffect(go);
			return go;
		};
		// The stun wild and its trigger sit on the reels as symbols of their own (GamePlay_EffectManager_5 lights them).
		EngineHost.Prefabs[Short] = () => Cell("Symbol_Slot_5_Short");

		Scenes scene = new Scenes();
		TopBar(scene);
		// The bet and line buttons send betPlus/betMinus/betMax/linePlus/lineMinus/MoveToLobby to this object.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_5));
		scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_5));

		// The spin, stop and auto buttons send StartSlotSpin/StopSlotSpin/SwitchAutoSpin/destroySwitchAutoSpin/StopAutoSpin to Reel_Set.
		GameObject reelSet = Reels(scene, typeof(GamePlay_SlotManager_5), typeof(GamePlay_ReelManager_5), Symbol, LongWild, Short);
		GamePlay_SlotManager_5 slot = reelSet.GetComponent<GamePlay_SlotManager_5>();
		GameObject ui = scene.Make("UI", null);
		slot.BT_Spin = scene.Make("BT_Spin", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		slot.BT_Stop = scene.MakeHidden("BT_Stop", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		slot.BT_Auto = scene.MakeHidden("BT_Auto", ui, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		slot.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui);
		slot.BT_FreeSpin_Count = scene.Make("BT_FreeSpin_Count", slot.BT_FreeSpin, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		slot.reelEffect = ReelEffect(scene, ui);
		Popups(scene);
		scene.Finish();

		// Held empty in the scene (filled at run time); wire-by-type gave them blanks.
		slot.stunWildSymbol = None(slot.stunWildSymbol);
		foreach (GamePlay_ReelManager_5 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_5>()) {
			reel.longsymbol = None(reel.longsymbol);
			if (reel.longsymbol_Effect != null) None(reel.longsymbol_Effect.gameObject);
			reel.longsymbol_Effect = null;
		}
	}

	// The top bar of a slot: player level and chips, the slot's level and gauge.
	public static void TopBar(Scenes scene)
	{
		GameObject top = scene.Make("TOP_bar", null, typeof(sc_TopUI));
		scene.Make("txt_user_info", top, typeof(tk2dTextMesh));
		scene.Make("info_gauge", top, typeof(tk2dSlicedSprite));
		scene.Make("num_chips_13chars", top, typeof(tk2dTextMesh));
		scene.Make("num_slot_info", top, typeof(tk2dTextMesh));
		scene.Make("slotinfo_gauge", top, typeof(tk2dSlicedSprite));
	}

	// "Reel_Set" with the "LongWild" pool ([0] long wild, [1] short overlay) and the reels at world y 0, each with its pool.
	public static GameObject Reels(Scenes scene, System.Type slotManager, System.Type reelManager, string symbol, string longWild, string shortOverlay)
	{
		GameObject reelSet = scene.Make("Reel_Set", null, slotManager, typeof(SpawnPool));
		SpawnPool longWilds = reelSet.GetComponent<SpawnPool>();
		longWilds.poolName = "LongWild";
		longWilds._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(longWild).transform });
		longWilds._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(shortOverlay).transform });
		for (int i = 1; i <= 5; i++) {
			GameObject reel = scene.Make("Reel_" + i, reelSet, reelManager, typeof(SpawnPool));
			reel.transform.localPosition = new Vector3((i - 3) * 150f, 0f, 0f);
			reel.GetComponent<SpawnPool>()._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(symbol).transform });
		}
		return reelSet;
	}

	// The bonus/scatter anticipation overlay: a tk2d sprite with its animator, parked off screen.
	public static tk2dSprite ReelEffect(Scenes scene, GameObject parent)
	{
		GameObject go = scene.Make("reelEffect", parent, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		go.transform.position = new Vector3(0f, 1000f, 10f);
		return go.GetComponent<tk2dSprite>();
	}

	// Popup_BonusScatter, Popup_LevelUp and Popup_TotalWin, parked below the screen until they tween in.
	public static void Popups(Scenes scene)
	{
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

		foreach (GameObject popup in new[] { bonusScatter, levelUp, totalWin })
			popup.transform.position = new Vector3(0f, -1500f, -20f);
	}

	// A popup's panel: hidden below the screen until the popup tweens it in.
	static GameObject Panel(Scenes scene, string name, GameObject popup)
	{
		GameObject panel = scene.MakeHidden(name, popup);
		panel.transform.localPosition = new Vector3(0f, -650f, 0f);
		return panel;
	}

	// A reel cell: its own sprite names the symbol ("61".."75"); the win effect is a child animator with a sprite.
	static GameObject Cell(string name)
	{
		GameObject go = new GameObject(name);
		GamePlay_Symbol_5 symbol = go.AddComponent<GamePlay_Symbol_5>();
		symbol.symbol_img = go.AddComponent<tk2dSprite>();
		symbol.symbol_win_effect = WinEffect(go);
		return go;
	}

	public static tk2dSpriteAnimator WinEffect(GameObject owner)
	{
		GameObject effect = new GameObject("symbol_win_effect");
		effect.transform.parent = owner.transform;
		effect.AddComponent<tk2dSprite>();
		return effect.AddComponent<tk2dSpriteAnimator>();
	}

	public static GameObject None(GameObject blank)
	{
		if (blank == null) return null;
		blank.SetActive(false);
		Object.Destroy(blank);
		return null;
	}
}

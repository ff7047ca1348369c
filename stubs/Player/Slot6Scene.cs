// Stands in for Unity's scene "GamePlay_Slot6" and the prefabs it uses: as "GamePlay_Slot5" (Slot5Scene's helpers) with
// slot 6's scripts: GamePlay_SlotManager_6 on "Reel_Set", the reels GamePlay_ReelManager_6 (a reel landing 77/77/77
// spawns the long wild itself), GamePlay_UIManager_6 and GamePlay_EffectManager_6.
using UnityEngine;

public static class Slot6Scene
{
	const string Symbol = "Prefabs/Slot_6/Symbol_Slot_6";
	const string LongWild = "Prefabs/Slot_6/Symbol_Slot_6_Long";
	const string Short = "Prefabs/Slot_6/Symbol_Slot_6_Short";

	public static void Build()
	{
		// A reel cell: its own sprite names the symbol ("76".."89"); the win effect is a child animator with a sprite.
		EngineHost.Prefabs[Symbol] = () => {
			GameObject go = new GameObject("Symbol_Slot_6");
			GamePlay_Symbol_6 symbol = go.AddComponent<GamePlay_Symbol_6>();
			symbol.symbol_img = go.AddComponent<tk2dSprite>();
			symbol.symbol_win_effect = Slot5Scene.WinEffect(go);
			return go;
		};
		EngineHost.Prefabs[LongWild] = () => {
			GameObject go = new GameObject("Symbol_Slot_6_Long");
			go.AddComponent<tk2dSprite>().SetSprite("77");
			go.AddComponent<GamePlay_LongWildSymbol_6>().symbol_win_effect = Slot5Scene.WinEffect(go);
			return go;
		};
		// The stun-wild trigger's overlay (GamePlay_SlotManager_6.SpawnShortSymbol sets its sprite).
		EngineHost.Prefabs[Short] = () => {
			GameObject go = new GameObject("Symbol_Slot_6_Short");
			go.AddComponent<tk2dSprite>();
			return go;
		};

		Scenes scene = new Scenes();
		scene.TopBar();
		// The bet and line buttons send betPlus/betMinus/betMax/linePlus/lineMinus/MoveToLobby to this object.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_6));
		scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_6));

		// The spin, stop and auto buttons send StartSlotSpin/StopSlotSpin/SwitchAutoSpin/destroySwitchAutoSpin/StopAutoSpin to Reel_Set.
		GameObject reelSet = scene.Reels(typeof(GamePlay_SlotManager_6), typeof(GamePlay_ReelManager_6), Symbol, LongWild, Short);
		GamePlay_SlotManager_6 slot = reelSet.GetComponent<GamePlay_SlotManager_6>();
		GameObject ui = scene.Make("UI", null);
		slot.BT_Spin = scene.Button("BT_Spin", ui, false);
		slot.BT_Stop = scene.Button("BT_Stop", ui, true);
		slot.BT_Auto = scene.Button("BT_Auto", ui, true);
		slot.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui);
		slot.BT_FreeSpin_Count = scene.Text("BT_FreeSpin_Count", slot.BT_FreeSpin);
		slot.reelEffect = Slot5Scene.ReelEffect(scene, ui);
		scene.LoweredPopups();
		scene.Finish();

		// Held empty in the scene (filled at run time); wire-by-type gave them blanks.
		slot.stunWildSymbol = Scenes.Unset(slot.stunWildSymbol);
		foreach (GamePlay_ReelManager_6 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_6>()) {
			reel.longsymbol = Scenes.Unset(reel.longsymbol);
			reel.longsymbol_Effect = Scenes.Unset(reel.longsymbol_Effect);
		}
	}
}

// Stands in for Unity's scene "GamePlay_Slot5" and the prefabs it uses: the top bar, "Reel_Set" (GamePlay_SlotManager_5
// with its "LongWild" pool) holding the reels "Reel_1".."Reel_5" (GamePlay_ReelManager_5, each with its symbol pool), the
// UI and effect managers, the spin buttons and the bonus/scatter, level-up and total-win popups. The prefabs (symbol,
// long wild, short overlay) are Resources placeholders carrying what the scripts read. Slot6Scene shares the helpers.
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
		scene.TopBar();
		// The bet and line buttons send betPlus/betMinus/betMax/linePlus/lineMinus/MoveToLobby to this object.
		scene.Make("GamePlay_UIManager", null, typeof(GamePlay_UIManager_5));
		scene.Make("GamePlay_EffectManager", null, typeof(GamePlay_EffectManager_5));

		// The spin, stop and auto buttons send StartSlotSpin/StopSlotSpin/SwitchAutoSpin/destroySwitchAutoSpin/StopAutoSpin to Reel_Set.
		GameObject reelSet = scene.Reels(typeof(GamePlay_SlotManager_5), typeof(GamePlay_ReelManager_5), Symbol, LongWild, Short);
		GamePlay_SlotManager_5 slot = reelSet.GetComponent<GamePlay_SlotManager_5>();
		GameObject ui = scene.Make("UI", null);
		slot.BT_Spin = scene.Button("BT_Spin", ui, false);
		slot.BT_Stop = scene.Button("BT_Stop", ui, true);
		slot.BT_Auto = scene.Button("BT_Auto", ui, true);
		slot.BT_FreeSpin = scene.MakeHidden("BT_FreeSpin", ui);
		slot.BT_FreeSpin_Count = scene.Text("BT_FreeSpin_Count", slot.BT_FreeSpin);
		slot.reelEffect = ReelEffect(scene, ui);
		scene.LoweredPopups();
		scene.Finish();

		// Held empty in the scene (filled at run time); wire-by-type gave them blanks.
		slot.stunWildSymbol = Scenes.Unset(slot.stunWildSymbol);
		foreach (GamePlay_ReelManager_5 reel in reelSet.GetComponentsInChildren<GamePlay_ReelManager_5>()) {
			reel.longsymbol = Scenes.Unset(reel.longsymbol);
			reel.longsymbol_Effect = Scenes.Unset(reel.longsymbol_Effect);
		}
	}

	// The bonus/scatter anticipation overlay: a tk2d sprite with its animator, parked off screen.
	public static tk2dSprite ReelEffect(Scenes scene, GameObject parent)
	{
		GameObject go = scene.Make("reelEffect", parent, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		go.transform.position = new Vector3(0f, 1000f, 10f);
		return go.GetComponent<tk2dSprite>();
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
}

// Stands in for the lobby popup prefab whose parts its script needs wired to each other: Resources
// "Popup/Popup_LuckyBonus" (Lucky_Bonus with three reels of three Lucky_Bonus_Symbol, the lever LuckyBonus_Handle,
// the win text and effect). The other lobby popups (Popup_Option, Popup_Shop, Popup_NeedChips) are Resources.Load's
// blank placeholders.
using System;
using UnityEngine;

public static class LobbyPopups
{
	public static void RegisterPrefabs()
	{
		EngineHost.Prefabs["Popup/Popup_LuckyBonus"] = LuckyBonus;
	}

	// The reels' x (as Lucky_Bonus.Init sets them) and the rows' y (top, middle, bottom).
	static readonly float[] reelX = { -150f, -13f, 108f };
	static readonly float[] rowY = { 150f, 0f, -150f };

	static GameObject LuckyBonus()
	{
		GameObject popup = new GameObject("Popup_LuckyBonus");
		Lucky_Bonus bonus = popup.AddComponent<Lucky_Bonus>();
		GameObject[][] reels = { bonus.SymbolPos_1, bonus.SymbolPos_2, bonus.SymbolPos_3 };
		string[] rows = { "top", "middle", "bottom" };
		for (int reel = 0; reel < 3; reel++) {
			for (int row = 0; row < 3; row++) {
				// Lucky_Bonus.InsertSymbol tells a symbol's reel by the digit in its name.
				GameObject symbol = Child("Reel" + (reel + 1) + "_Symbol_" + rows[row], popup, typeof(tk2dSprite), typeof(Lucky_Bonus_Symbol));
				symbol.transform.localPosition = new Vector3(reelX[reel], rowY[row], -1f);
				Lucky_Bonus_Symbol cell = symbol.GetComponent<Lucky_Bonus_Symbol>();
				cell.x_Pos = reelX[reel];
				cell.lucky_Bonus = bonus;
				cell.symbol_img = symbol.GetComponent<tk2dSprite>();
				cell.symbol_img.SetSprite((44 + row).ToString());
				reels[reel][row] = symbol;
			}
		}
		bonus.luckybonus_get_effect = Child("luckybonus_get_effect", popup);
		bonus.luckybonus_get_effect.SetActive(false);
		GameObject handle = Child("handle", popup, typeof(Animator), typeof(LuckyBonus_Handle));
		handle.GetComponent<Animator>().enabled = false;
		bonus.luckyBonus_Handle = handle.GetComponent<LuckyBonus_Handle>();
		bonus.luckyBonus_Handle.handleAnim = handle.GetComponent<Animator>();
		bonus.get_Amount = Child("get_Amount", popup, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		Child("btn_spin", popup, typeof(tk2dUIItem));
		Child("btn_close", popup, typeof(tk2dUIItem));
		return popup;
	}

	static GameObject Child(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}

// Stands in for the symbol win-animation prefabs of Resources/Symbol_Animation/Slot_1..4, which are art: each is an
// Animator whose clip ends with an animation event on the relay GamePlay_SymbolAnim. There are no clips here, so the
// host delivers the event on a typed command (`click slot01_symbol_5(Clone) SetAnimState`).
using UnityEngine;

public static class SymbolAnimations
{
	// The animations the symbols load by name: slot01_symbol_2..14, slot02_symbol_15..28, slot03_symbol_29..42 and 47,
	// slot04_symbol_47..60.
	public static void Register()
	{
		Add(1, 2, 14);
		Add(2, 15, 28);
		Add(3, 29, 42);
		Add(3, 47, 47);
		Add(4, 47, 60);
	}

	static void Add(int slot, int first, int last)
	{
		for (int n = first; n <= last; n++) {
			string name = "slot0" + slot + "_symbol_" + n;
			EngineHost.Prefabs["Symbol_Animation/Slot_" + slot + "/" + name] = () => {
				GameObject anim = new GameObject(name);
				anim.AddComponent<Animator>();
				anim.AddComponent<GamePlay_SymbolAnim>();
				return anim;
			};
		}
	}
}

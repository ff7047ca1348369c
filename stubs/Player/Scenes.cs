// Stands in for Unity's scene files, which the project does not hold: the helpers the scene builders share and the
// list of builders. A builder makes the objects a scene's scripts look up by name or are wired to; Finish then wires
// the fields left unset, as the scene file would, and wakes the objects in the order they were made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

public class Scenes
{
	// The scenes the code loads by name (Application.LoadLevel), each with its builder, and the prefabs they load.
	public static void RegisterAll()
	{
		EngineHost.RegisterScene("MainScene", MainScene.Build);
		EngineHost.RegisterScene("LobbyScene", LobbyScene.Build);
		EngineHost.RegisterScene("GamePlay_Slot1", Slot1Scene.Build);
		EngineHost.RegisterScene("GamePlay_Slot2", Slot2Scene.Build);
		EngineHost.RegisterScene("GamePlay_Slot3", Slot3Scene.Build);
		EngineHost.RegisterScene("GamePlay_Slot4", Slot4Scene.Build);
		EngineHost.RegisterScene("GamePlay_Slot5", Slot5Scene.Build);
		EngineHost.RegisterScene("GamePlay_Slot6", Slot6Scene.Build);
		LobbyScene.RegisterPrefabs();
		EngineHost.RegisterScene("TestScene2", TestScene2.Build);
	}

	// The first scene (build index 0): it has no name the code loads.
	public static void BuildBoot()
	{
		BootScene.Build();
	}

	// The folder that holds src/ and stubs/, found above the running program.
	public static string Root
	{
		get
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "stubs")) && Directory.Exists(Path.Combine(dir.FullName, "src"))) return dir.FullName;
			throw new DirectoryNotFoundException("no folder holding stubs/ and src/ above " + AppContext.BaseDirectory);
		}
	}

	readonly List<GameObject> made = new List<GameObject>();
	readonly HashSet<GameObject> hidden = new HashSet<GameObject>();

	// An object of the scene, under parent (null: a root), with these components. It sleeps until Finish.
	public GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		else go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		made.Add(go);
		return go;
	}

	// An object that the scene holds inactive (a popup, an effect shown later).
	public GameObject MakeHidden(string name, GameObject parent, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		if (parent != null) go.SetActive(false);
		hidden.Add(go);
		return go;
	}

	// Wires the unset fields, then wakes the scene's root objects in the order they were made.
	public void Finish()
	{
		Wire();
		foreach (GameObject go in made.ToArray())
			if (go.transform.parent == null && !hidden.Contains(go)) go.SetActive(true);
	}

	// The pieces the slot scenes (Slot1Scene..Slot6Scene) share.

	// The top bar of a slot: player level and chips, the slot's level and gauge.
	public GameObject TopBar()
	{
		GameObject top = Make("TOP_bar", null, typeof(sc_TopUI));
		Make("txt_user_info", top, typeof(tk2dTextMesh));
		Make("info_gauge", top, typeof(tk2dSlicedSprite));
		Make("num_chips_13chars", top, typeof(tk2dTextMesh));
		Make("num_slot_info", top, typeof(tk2dTextMesh));
		Make("slotinfo_gauge", top, typeof(tk2dSlicedSprite));
		return top;
	}

	// A text read-out.
	public tk2dTextMesh Text(string name, GameObject parent)
	{
		return Make(name, parent, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
	}

	// A button (hidden: held inactive until the game shows it).
	public tk2dUIItem Button(string name, GameObject parent, bool hidden)
	{
		GameObject button = hidden ? MakeHidden(name, parent, typeof(tk2dUIItem)) : Make(name, parent, typeof(tk2dUIItem));
		return button.GetComponent<tk2dUIItem>();
	}

	// A bet-panel button with its up/down state pictures (up shown while it may be pressed); item: it is a tk2dUIItem too.
	public tk2dUIUpDownButton UpDown(string name, GameObject parent, bool item = false)
	{
		GameObject go = item ? Make(name, parent, typeof(tk2dUIItem), typeof(tk2dUIUpDownButton)) : Make(name, parent, typeof(tk2dUIUpDownButton));
		tk2dUIUpDownButton button = go.GetComponent<tk2dUIUpDownButton>();
		button.upStateGO = Make("up", go);
		button.downStateGO = MakeHidden("down", go);
		return button;
	}

	// A popup parked below the screen (y -1500) before its parts are made; it slides in when called.
	public GameObject Popup(string name, Type script)
	{
		GameObject popup = Make(name, null, script);
		popup.transform.position = new Vector3(0f, -1500f, -20f);
		return popup;
	}

	// A popup's panel, hidden; lowered: below the screen (-650) until the popup tweens it in.
	GameObject Panel(string name, GameObject popup, bool lowered)
	{
		GameObject panel = MakeHidden(name, popup);
		if (lowered) panel.transform.localPosition = new Vector3(0f, -650f, 0f);
		return panel;
	}

	// Popup_BonusScatter's bonus and scatter panels with their counts.
	public void BonusScatter(GameObject popup, bool lowered)
	{
		Popup_BonusScatter bonusScatter = popup.GetComponent<Popup_BonusScatter>();
		bonusScatter.BonusPopup = Panel("BonusPopup", popup, lowered);
		bonusScatter.bonus_Count_txt = Text("bonus_Count_txt", bonusScatter.BonusPopup);
		bonusScatter.ScatterPopup = Panel("ScatterPopup", popup, lowered);
		bonusScatter.scatter_Count_txt = Text("scatter_Count_txt", bonusScatter.ScatterPopup);
		bonusScatter.scatter_Message_txt = Text("scatter_Message_txt", bonusScatter.ScatterPopup);
	}

	// Popup_LevelUp's panel: the level, the rewards, the max bet and the share button (named share).
	public GameObject LevelUp(GameObject popup, bool lowered, string share = "Share_Btn")
	{
		Popup_LevelUp levelUp = popup.GetComponent<Popup_LevelUp>();
		levelUp.LevelUpPopup = Panel("LevelUpPopup", popup, lowered);
		levelUp.level_txt = Text("level_txt", levelUp.LevelUpPopup);
		levelUp.reward_spin_txt = Text("reward_spin_txt", levelUp.LevelUpPopup);
		levelUp.reward_chip_txt = Text("reward_chip_txt", levelUp.LevelUpPopup);
		levelUp.maxBet_txt = Text("maxBet_txt", levelUp.LevelUpPopup);
		levelUp.Share_Btn = Make(share, levelUp.LevelUpPopup, typeof(tk2dUIItem));
		return levelUp.LevelUpPopup;
	}

	// Popup_TotalWin's panel: the total and the feed button (named check) with its check mark.
	public GameObject TotalWin(GameObject popup, bool lowered, string check = "Check_Btn")
	{
		Popup_TotalWin totalWin = popup.GetComponent<Popup_TotalWin>();
		totalWin.TotalWinPopup = Panel("TotalWinPopup", popup, lowered);
		totalWin.totalwin_txt = Text("totalwin_txt", totalWin.TotalWinPopup);
		totalWin.Check_Btn = Make(check, totalWin.TotalWinPopup, typeof(tk2dUIItem));
		totalWin.FeedCheckObj = Make("FeedCheckObj", totalWin.Check_Btn);
		return totalWin.TotalWinPopup;
	}

	// Popup_BonusScatter, Popup_LevelUp and Popup_TotalWin with lowered panels, parked below the screen once made.
	public void LoweredPopups()
	{
		GameObject bonusScatter = Make("Popup_BonusScatter", null, typeof(Popup_BonusScatter));
		BonusScatter(bonusScatter, true);
		GameObject levelUp = Make("Popup_LevelUp", null, typeof(Popup_LevelUp));
		LevelUp(levelUp, true);
		GameObject totalWin = Make("Popup_TotalWin", null, typeof(Popup_TotalWin));
		TotalWin(totalWin, true);
		foreach (GameObject popup in new[] { bonusScatter, levelUp, totalWin })
			popup.transform.position = new Vector3(0f, -1500f, -20f);
	}

	// The win tiers under BigWin_Set, hidden, each put in the effect manager's field of its name: the banners Bigwin..
	// Crazywin (words: with a text mesh saying "BIG WIN".., so that `show` tells it), then their particles.
	public void WinTiers(MonoBehaviour effect, GameObject set, bool words)
	{
		string[] tiers = { "Bigwin", "Superwin", "Megawin", "Ultrawin", "Crazywin" };
		foreach (string tier in tiers) {
			GameObject banner = words ? MakeHidden(tier, set, typeof(tk2dTextMesh)) : MakeHidden(tier, set);
			if (words) banner.GetComponent<tk2dTextMesh>().text = tier.Substring(0, tier.Length - 3).ToUpperInvariant() + " WIN";
			effect.GetType().GetField(tier).SetValue(effect, banner);
		}
		foreach (string tier in tiers) effect.GetType().GetField(tier + "_Particle").SetValue(effect, MakeHidden(tier + "_Particle", set));
	}

	// "Reel_Set" with the "LongWild" pool ([0] long wild, [1] short overlay) and the reels at world y 0, each with its pool.
	public GameObject Reels(Type slotManager, Type reelManager, string symbol, string longWild, string shortOverlay)
	{
		GameObject reelSet = Make("Reel_Set", null, slotManager, typeof(SpawnPool));
		SpawnPool longWilds = reelSet.GetComponent<SpawnPool>();
		longWilds.poolName = "LongWild";
		longWilds._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(longWild).transform });
		longWilds._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(shortOverlay).transform });
		for (int i = 1; i <= 5; i++) {
			GameObject reel = Make("Reel_" + i, reelSet, reelManager, typeof(SpawnPool));
			reel.transform.localPosition = new Vector3((i - 3) * 150f, 0f, 0f);
			reel.GetComponent<SpawnPool>()._perPrefabPoolOptions.Add(new PrefabPool { prefab = Resources.Load<GameObject>(symbol).transform });
		}
		return reelSet;
	}

	// The jackpot wheel under its panel: segments "1".."4" and pins "p1".."p8", the colliders the pointer meets as it turns.
	public Transform JackPotWheel(GameObject panel)
	{
		GameObject wheel = Make("JackPot_Wheel", panel);
		for (int i = 1; i <= 4; i++) Make(i.ToString(), wheel, typeof(Collider));
		for (int i = 1; i <= 8; i++) Make("p" + i, wheel, typeof(Collider));
		return wheel.transform;
	}

	// A reel symbol's win effect: a hidden child animator.
	public static Animator WinEffect(GameObject symbol)
	{
		GameObject effect = new GameObject("symbol_win_effect");
		effect.transform.parent = symbol.transform;
		effect.SetActive(false);
		return effect.AddComponent<Animator>();
	}

	// The Resources prefabs slots 1-4 load: the win animations "slot0N_symbol_K" for symbols first..last (an Animator
	// whose clip ends with the event GamePlay_SymbolAnim.SetAnimState) and the pay lines "PayLine/1".."30".
	public static void SymbolAnimationsAndPayLines(int slot, int first, int last)
	{
		for (int id = first; id <= last; id++) {
			string name = "slot" + slot.ToString("00") + "_symbol_" + id;
			EngineHost.Prefabs["Symbol_Animation/Slot_" + slot + "/" + name] = () => {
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
	}

	// A field the scene file leaves empty (the scripts fill it as they play): its wire-by-type placeholder goes; null.
	public static T Unset<T>(T placeholder) where T : UnityEngine.Object
	{
		GameObject blank = placeholder as GameObject ?? (placeholder as Component)?.gameObject;
		if (blank != null) { blank.SetActive(false); UnityEngine.Object.Destroy(blank); }
		return null;
	}

	// Wire by type: an unset public field whose type is a game script that the scene holds once gets that one; an array
	// of a game script gets all of them in name order. Art fields (GameObject, Transform, engine or plug-in components)
	// left unset get a blank child named after the field, carrying that component, as Resources.Load's placeholders do.
	void Wire()
	{
		Assembly game = typeof(WebClient).Assembly;
		List<Component> held = new List<Component>();
		foreach (GameObject go in made) held.AddRange(go.GetComponents<Component>().Where(c => !(c is Transform)));

		List<MonoBehaviour> todo = held.OfType<MonoBehaviour>().ToList();
		Dictionary<MonoBehaviour, int> depth = new Dictionary<MonoBehaviour, int>();
		for (int i = 0; i < todo.Count; i++) {
			MonoBehaviour owner = todo[i];
			depth.TryGetValue(owner, out int level);
			foreach (FieldInfo f in SceneFields(owner.GetType())) {
				if ((f.GetValue(owner) as UnityEngine.Object) != null) continue;
				Type t = f.FieldType;
				if (typeof(Component).IsAssignableFrom(t) && t.Assembly == game) {
					List<Component> found = held.Where(c => t.IsInstanceOfType(c)).ToList();
					if (found.Count == 1) f.SetValue(owner, found[0]);
				} else if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()) && t.GetElementType().Assembly == game) {
					Type e = t.GetElementType();
					List<Component> found = held.Where(c => e.IsInstanceOfType(c)).OrderBy(c => c.name, StringComparer.Ordinal).ToList();
					if (found.Count == 0) continue;
					Array all = Array.CreateInstance(e, found.Count);
					for (int k = 0; k < found.Count; k++) all.SetValue(found[k], k);
					f.SetValue(owner, all);
				} else if (t == typeof(GameObject) || t == typeof(Transform) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)) {
					if (level >= 2) continue;   // a placeholder's placeholders stay empty
					GameObject blank = new GameObject(f.Name);
					blank.transform.parent = owner.transform;
					made.Add(blank);
					if (t == typeof(GameObject)) f.SetValue(owner, blank);
					else if (t == typeof(Transform)) f.SetValue(owner, blank.transform);
					else {
						Component c = blank.AddComponent(t);
						held.Add(c);
						f.SetValue(owner, c);
						if (c is MonoBehaviour mb) { depth[mb] = level + 1; todo.Add(mb); }
					}
				}
			}
		}
	}

	// The fields a scene file sets: public instance fields of the script's own classes (not the engine's).
	static IEnumerable<FieldInfo> SceneFields(Type type)
	{
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) yield return f;
	}
}

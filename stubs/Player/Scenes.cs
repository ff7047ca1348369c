// Stands in for Unity's scene files, which the project does not hold: the helpers the scene builders share and the
// list of builders. A builder makes the objects a scene's scripts look up by name or are wired to; Finish then wires
// the fields left unset, as the scene file would, and wakes the objects in the order they were made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

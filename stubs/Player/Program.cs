// Stands in for the Unity player, the host of the game's scripts: it starts the game-server stand-in, builds the boot
// scene, runs the frames, and takes typed commands that do what a person's touches would:
//   click OBJECT METHOD [ARG]   what a button wired to OBJECT.METHOD does (SendMessage; ARG an int when it reads as one;
//                               OBJECT may end a path as GameObject.Find takes it: invitecontent/1 is the row "1" of that list)
//   wait SECONDS                let that much game time pass
//   show                        the text on screen (active text meshes by object name), open popups, active buttons,
//                               the offset of a scrolled list
//   contact OBJECT OTHER        what the physics engine delivers when OTHER's collider meets OBJECT's trigger
//   attach OBJECT COMPONENT, call NAME.METHOD [ARG...], event OBJECT METHOD   scripts no scene holds, animation
//                               events (see HostCommands.cs)
//   A; B                        commands on one line run one after another, with no idle run between them
//   quit                        (the Player also ends when the game calls Application.Quit, or on end of input)
// Usage: dotnet run --project stubs/Player [-- DATA_FOLDER]   (default: stubs/GameServer/data)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string root = Scenes.Root;
		string data = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(root, "stubs", "GameServer", "data");
		GameServer server = GameServer.Start(data);
		server.Log = Console.WriteLine;
		StaticSet.SERVER_URL = server.Url;
		EngineHost.UrlRewrites["https://graph.facebook.com/"] = server.Url; // profile pictures: none here (404), the game goes on without
		EngineHost.ResourcesRoot = Path.Combine(root, "src", "Assets", "Resources");
		EngineHost.Log = text => Console.WriteLine("log: " + text);
		EngineHost.SceneLoaded = name => Console.WriteLine("scene: " + name);
		Console.WriteLine("server: " + server.Url + " on " + data);
		GameServer assets = AssetHost.Start(Path.Combine(root, "stubs", "Player", "assets"));
		Console.WriteLine("assets: " + AssetHost.Address + " -> " + assets.Url);

		Scenes.RegisterAll();
		Console.WriteLine("scene: (boot)");
		Scenes.BuildBoot();
		EngineHost.RunUntilIdle();

		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try {
				// commands joined by ';' run one after another with no idle run between them (a press while the reels turn)
				foreach (string command in line.Split(';'))
					if (!Run(command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))) { server.Stop(); return 0; }
				EngineHost.RunUntilIdle();
				if (Application.quitRequested) { Console.WriteLine("(the game quit)"); break; }
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
		server.Stop();
		return 0;
	}

	// One command; false for quit.
	static bool Run(string[] words)
	{
		if (words.Length == 0) return true;
		if (words[0] == "quit") return false;
		else if (words[0] == "click" && words.Length >= 3) Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
		else if (words[0] == "wait" && words.Length == 2) EngineHost.RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "show") foreach (string shown in Show()) Console.WriteLine(shown);
		else if (words[0] == "contact" && words.Length == 3) Contact(words[1], words[2]);
		else if (words[0] == "attach" && words.Length == 3) HostCommands.Attach(words[1], words[2]);
		else if (words[0] == "call" && words.Length >= 2) HostCommands.Call(string.Join(" ", words.Skip(1)));
		else if (words[0] == "event" && words.Length == 3) HostCommands.Event(words[1], words[2]);
		else Console.WriteLine("commands: click OBJECT METHOD [ARG] | wait SECONDS | show | contact OBJECT OTHER | attach OBJECT COMPONENT | call NAME.METHOD [ARG...] | event OBJECT METHOD | quit (join them with ';')");
		return true;
	}

	// The object a command names: the active one GameObject.Find gives, else any live one of that name (an inactive
	// popup, or a copy made by Instantiate, "NAME(Clone)").
	public static GameObject FindObject(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		go = EngineHost.AllObjects.FirstOrDefault(o => o.name == name) ?? EngineHost.AllObjects.FirstOrDefault(o => o.name == name + "(Clone)");
		if (go != null) Console.WriteLine("(" + go.name + (go.activeInHierarchy ? "" : ", inactive") + ")");
		return go;
	}

	public static void Click(string objectName, string method, string arg)
	{
		GameObject go = FindObject(objectName);
		if (go == null) { Console.WriteLine("no object " + objectName); return; }
		int number;
		if (arg == null) go.SendMessage(method);
		else if (int.TryParse(arg, out number)) go.SendMessage(method, number);
		else go.SendMessage(method, arg);
	}

	// A trigger contact (no physics here): OnTriggerEnter(OTHER's collider) on OBJECT's scripts, as the host sends it.
	public static void Contact(string objectName, string otherName)
	{
		GameObject go = FindObject(objectName);
		Collider other = EngineHost.AllObjects.Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c != null && c.name == otherName);
		if (go == null || other == null) { Console.WriteLine("no object " + (go == null ? objectName : otherName + " with a collider")); return; }
		go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
	}

	// What the screen shows: "name: text" for each active text mesh with text, the open popups (with their active
	// parts), the loading overlay when it is on, the active buttons; not what the game has parked off screen (y -1500).
	public static List<string> Show()
	{
		List<string> lines = new List<string>();
		List<GameObject> shown = EngineHost.AllObjects.Where(o => o.activeInHierarchy && !Parked(o)).ToList();
		foreach (GameObject go in shown) {
			tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
			if (mesh != null && !string.IsNullOrEmpty(mesh.text)) lines.Add(go.name + ": " + mesh.text);
		}
		foreach (GameObject go in shown) {
			if (go.transform.parent != null || !go.name.StartsWith("Popup")) continue;
			List<string> parts = new List<string>();
			foreach (Transform child in go.transform) if (child.gameObject.activeSelf) parts.Add(child.name);
			if (parts.Count == 0 && go.transform.childCount > 0) continue; // all its panels are hidden: closed
			lines.Add("popup: " + go.name + (parts.Count > 0 ? " (" + string.Join(" ", parts) + ")" : ""));
		}
		if (shown.Any(o => o.name == "UI_Loading")) lines.Add("loading: on");
		foreach (GameObject go in shown) {
			tk2dUIScrollableArea area = go.GetComponent<tk2dUIScrollableArea>();
			if (area != null && area.contentContainer != null && area.contentContainer.transform.position.x != 0)
				lines.Add("scrolled: " + area.contentContainer.name + " x " + area.contentContainer.transform.position.x);
		}
		List<string> buttons = shown.Where(o => o.GetComponent<tk2dUIItem>() != null).Select(o => o.name).ToList();
		if (buttons.Count > 0) lines.Add("buttons: " + string.Join(" ", buttons));
		return lines;
	}

	// A popup that the game keeps in the scene and moves off screen when it closes (to y -1500, or x -400 for the
	// player's level-up), with all it holds.
	static bool Parked(GameObject go)
	{
		Transform root = go.transform;
		while (root.parent != null) root = root.parent;
		Vector3 at = root.position;
		return root.name.StartsWith("Popup") && (at.y <= -1000 || Math.Abs(at.x) >= 400);
	}
}

using System;
using System.IO;
using DorteRia.Networks;
using UnityEngine;
using Xunit;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// What every test file shares: a fresh engine and game state, the server stand-in on a tests/data folder, the boot
// scene, and the small helpers that drive the Player's objects.
public static class Game
{
	// The folder tests/data/<folder>.
	public static string Data(string folder) { return Path.Combine(Scenes.Root, "tests", "data", folder); }

	// Destroys every object and clears the game's static state; the engine's log goes to log (or nowhere).
	public static void Reset(Action<string> log = null)
	{
		// Static fields outlive a test in the same process, so without these lines a test would
		// start with the login, player info or scene name an earlier test left.
		EngineHost.Reset();
		// A no-op default keeps the engine from ever logging into a null delegate.
		EngineHost.Log = log ?? (text => { });
		EngineHost.ResourcesRoot = Path.Combine(Scenes.Root, "src", "Assets", "Resources");
		FB.Logout();
		c_facebook.s_userAccessToken = null;
		c_gv.bLogin = false;
		c_gv.bLoading = false;
		c_gv.myInfo = null;
		c_gv.bParsingEnd = false;
		StaticSet.CurrentSceneName = string.Empty;
	}

	// Starts the server stand-in on tests/data/<folder> and points the game at it.
	public static GameServer Serve(string folder)
	{
		GameServer server = GameServer.Start(Data(folder));
		server.Log = text => { };
		// Set before any scene runs, so the boot's first request already goes to this server.
		StaticSet.SERVER_URL = server.Url;
		EngineHost.UrlRewrites["https://graph.facebook.com/"] = server.Url; // profile pictures: none here (404), the game goes on without
		return server;
	}

	// Registers the Player's scenes and runs the boot scene until the game is idle (in MainScene).
	public static void BootScenes()
	{
		Scenes.RegisterAll();
		Scenes.BuildBoot();
		EngineHost.RunUntilIdle();
	}

	// Reset, Serve and BootScenes: the game booted against tests/data/<folder>; the caller stops the server.
	public static GameServer Boot(string folder, Action<string> log = null)
	{
		Reset(log);
		GameServer server = Serve(folder);
		BootScenes();
		return server;
	}

	// A click as the Player's `click` command makes it, then frames until the game is idle.
	public static void Click(string objectName, string method)
	{
		// A null argument matches a button with no parameter; slot buttons need theirs and go
		// through Program.Click directly.
		Program.Click(objectName, method, null);
		EngineHost.RunUntilIdle();
	}

	// Chooses slot n in the lobby and frames until its scene is loaded and has run one frame.
	public static void EnterSlot(int n)
	{
		Program.Click("SLOT_list", "touchBtnSlot", n.ToString());
		// The level name changes on load, before the new scene's objects have run a frame, hence
		// the extra frame after it.
		RunUntil(() => Application.loadedLevelName == "GamePlay_Slot" + n);
		EngineHost.Frame();
	}

	// Boots on tests/data/<group>, starts as a guest and enters slot n from the lobby; then the slot's pages come from
	// tests/data/<group>/<slotCase>. The game info and the slot's in-game info come from the case when it holds its own,
	// else from the group's folder, which the group's cases share.
	public static GameServer EnterSlot(int n, string group, string slotCase, Action<string> log = null)
	{
		GameServer server = Boot(group, log);
		string dir = Data(Path.Combine(group, slotCase));
		// The server reads DataDir when a request arrives, so each folder is chosen before the
		// click that asks for its page. A case holding only spin pages takes both info pages from
		// the group.
		server.DataDir = File.Exists(Path.Combine(dir, "m_game_info_nf.xml")) ? dir : Data(group);
		Click("MAIN_UI", "Click_GuestStart");
		server.DataDir = File.Exists(Path.Combine(dir, "m_ingame_info_nf.xml")) ? dir : Data(group);
		EnterSlot(n);
		// From here on, every page comes from the case, including the spin answers.
		server.DataDir = dir;
		return server;
	}

	// Frames until done, at most maxSeconds of simulated time; fails if it is not done.
	public static void RunUntil(Func<bool> done, float maxSeconds = 30f)
	{
		// The end time is taken once from simulated time. When done is already true, no frame
		// runs.
		for (float end = Time.time + maxSeconds; !done() && Time.time < end; ) EngineHost.Frame();
		// done is asked again so that a time-out fails here and not at a later, less clear
		// assertion.
		Assert.True(done());
	}

	// Frames until done, at most 3000 frames; fails if it is not done.
	public static void FramesUntil(Func<bool> done)
	{
		// Counts frames, not time, so it ends even when simulated time does not move.
		for (int i = 0; i < 3000 && !done(); i++) EngineHost.Frame();
		Assert.True(done());
	}

	// The text of the active tk2dTextMesh object named name.
	public static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

	// Whether an active object of that name exists.
	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	// The name of the sprite a symbol shows.
	public static string Sprite(GameObject symbol) { return symbol.GetComponent<tk2dSprite>().CurrentSprite.name; }
}

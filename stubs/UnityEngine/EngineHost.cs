// Stands in for Unity's UnityEngine player loop: EngineHost (what the Player and tests drive) and the frame loop behind it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static Action<string> Log = Console.WriteLine;
		public static Action<string> SceneLoaded;
		public static string ResourcesRoot;
		public static List<Func<bool>> PendingChecks = new List<Func<bool>>();
		public static Dictionary<string, string> UrlRewrites = new Dictionary<string, string>();
		// Builders of prefabs for Resources.Load(path): built once, kept in the hidden prefab store.
		public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

		public static IEnumerable<GameObject> AllObjects
		{
			get { return Engine.objects.Where(g => !g.destroyed && !g.transform.Root.gameObject.hiddenStore).ToArray(); }
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (!g.destroyed && g.transform.parent == null) Engine.DestroyTree(g);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.destroyQueue.Clear();
			Engine.pendingLevel = null;
			WWW.inFlight.Clear();
			Resources.Clear();
			scenes.Clear();
			Prefabs.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Application.Reset();
		}

		public static void Frame() { Engine.Frame(); }

		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f) Engine.Frame();
		}

		public static void RunUntilIdle(float maxSeconds = 30f)
		{
			float start = Time.time;
			while (Time.time - start < maxSeconds - 1e-4f)
			{
				if (Time.time - start >= 0.5f - 1e-4f && !Pending) break;
				Engine.Frame();
			}
		}

		// A WWW in flight, a LoadLevel asked, a plug-in busy, or a coroutine waiting on a WWW or on a WaitForSeconds ending within 3 s.
		internal static bool Pending
		{
			get
			{
				if (WWW.inFlight.Count > 0 || Engine.pendingLevel != null) return true;
				foreach (Func<bool> check in PendingChecks.ToArray()) if (check()) return true;
				foreach (Coroutine c in Engine.coroutines)
				{
					if (c.waitWww != null) return true;
					if (c.resumeTime >= 0 && c.resumeTime - Time.time <= 3f) return true;
				}
				return false;
			}
		}
	}

	// The scene and the frame loop.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingLevel;

		internal static void Register(GameObject g)
		{
			objects.Add(g);
			if (Resources.buildingPrefab > 0) g.tr.AttachRaw(Resources.Store.transform);
		}

		internal static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				Transform t = g.tr;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.go.name == parts[i]) { t = t.parentTr; i--; }
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}

		// --- life cycle ---

		static void Call(MonoBehaviour mb, string message)
		{
			try { Messages.CallMessage(mb, message); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// The behaviour's object became active (or it was added to an active object): Awake, then OnEnable.
		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabledFlag && !mb.onEnableCalled && mb.CanRun) { mb.onEnableCalled = true; Call(mb, "OnEnable"); }
		}

		static void Deactivate(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines.ToArray()) if ((object)c.owner == mb) c.Stop();
			if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.IsDead || !mb.go.activeInHierarchy) return;
			if (mb.enabledFlag) Activate(mb);
			else if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
		}

		static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform c in g.tr.children) Subtree(c.go, into);
		}

		// Runs a change of active state or parent, then the life cycle of every object whose activeInHierarchy changed.
		internal static void ChangeActive(GameObject g, Action change)
		{
			var sub = new List<GameObject>();
			Subtree(g, sub);
			bool[] before = sub.Select(x => x.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				GameObject x = sub[i];
				if (x.activeInHierarchy == before[i]) continue;
				foreach (Component c in x.comps.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.destroyed) continue;
					if (before[i]) Deactivate(mb);
					else if (x.activeInHierarchy) Activate(mb);
				}
			}
		}

		internal static void ActivateTree(GameObject g)
		{
			var sub = new List<GameObject>();
			Subtree(g, sub);
			foreach (GameObject x in sub)
				foreach (Component c in x.comps.ToArray())
					if (c is MonoBehaviour mb && !c.destroyed && x.activeInHierarchy) Activate(mb);
		}

		// --- destruction ---

		internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o.IsDead) return;
			if (o is GameObject g) DestroyTree(g);
			else if (o is Component c) DestroyComponent(c);
			else o.destroyed = true;
		}

		internal static void DestroyTree(GameObject g)
		{
			if (g.destroyed) return;
			var sub = new List<GameObject>();
			Subtree(g, sub);
			foreach (GameObject x in sub)
				foreach (Component c in x.comps.ToArray())
					if (c is MonoBehaviour mb && !c.destroyed) Deactivate(mb);
			foreach (GameObject x in sub)
				foreach (Component c in x.comps.ToArray())
					if (c is MonoBehaviour mb && !c.destroyed && mb.awoken) Call(mb, "OnDestroy");
			g.tr.AttachRaw(null);
			foreach (GameObject x in sub)
			{
				x.destroyed = true;
				foreach (Component c in x.comps) c.destroyed = true;
				objects.Remove(x);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Deactivate(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			c.go.comps.Remove(c);
		}

		// --- the frame ---

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour mb && !c.destroyed && mb.enabledFlag && g.activeInHierarchy) yield return mb;
			}
		}

		internal static void Frame()
		{
			if (WWW.inFlight.Count > 0) WWW.WaitAny(TimeSpan.FromSeconds(Time.frameDelta));
			Time.Advance();

			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (!mb.started && mb.awoken) { mb.started = true; any = true; Call(mb, "Start"); }
				if (!any) break;
			}
			// Only Start and Update are sent during a frame. Unity's player loop also sends
			// FixedUpdate, LateUpdate and other messages, which never run in this stub.
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.started && mb.enabledFlag && mb.CanRun) Call(mb, "Update");

			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.stopped || c.done) continue;
				if (!c.owner.CanRun) { c.Stop(); continue; }
				if (c.waitCo == null && c.Ready) c.Step();
			}

			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.tr.parent == null && !g.keepOnLoad && !g.hiddenStore) DestroyTree(g);
				Application.loadedLevelName = level;
				// A level is built by calling the Action registered under its name, and an
				// unregistered name throws KeyNotFoundException, which is only logged. Unity
				// instead loads the scene from the build.
				try { EngineHost.scenes[level](); }
				catch (Exception e) { Debug.LogException(e); }
				EngineHost.SceneLoaded?.Invoke(level);
			}
		}
	}
}

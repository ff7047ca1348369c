// Stands in for Unity's UnityEngine Application, Time, Debug, PlayerPrefs and the settings classes
// (Screen, Input, iPhoneSettings, Caching, SystemInfo, LayerMask), which store what is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string streamingAssetsPath { get { return "jar:file:///data/app/base.apk!/assets"; } }
		public static string lastOpenedURL { get; private set; }
		public static bool quitRequested { get; private set; }

		// Loads at the end of the frame: destroys what DontDestroyOnLoad does not keep, then runs the host's builder.
		public static void LoadLevel(string name)
		{
			if (!EngineHost.scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

		internal static void Reset()
		{
			loadedLevelName = "";
			lastOpenedURL = null;
			quitRequested = false;
			targetFrameRate = -1;
		}
	}

	// Simulated: each frame lasts 1/30 s.
	public static class Time
	{
		internal const float frameDelta = 1f / 30f;
		internal static int frameCount;
		public static float time { get; private set; }
		public static float deltaTime { get { return frameDelta; } }

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
		}
		internal static void Reset() { time = 0; frameCount = 0; }
	}

	public static class Debug
	{
		static void Write(string text) { EngineHost.Log?.Invoke(text); }
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken { get; set; } = true;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	// No keyboard reaches the stand-in: no key is ever pressed.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "a1b2c3d4e5f60718293a4b5c6d7e8f90"; } }
	}

	// Unity's built-in layers; the project's own layer names get numbers from 8 on, in the order first asked.
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

// Stands in for Unity's UnityEngine.Resources and TextAsset: text assets from EngineHost.ResourcesRoot,
// blank placeholder prefabs for everything else (the art and prefabs are not in the project).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		public byte[] bytes { get { return data; } }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes" };
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static GameObject store;
		internal static int buildingPrefab;

		// The hidden, never active parent of every prefab.
		internal static GameObject Store
		{
			get
			{
				if (store == null)
				{
					store = new GameObject("__ResourcesPrefabs");
					store.hiddenStore = true;
					store.activeFlag = false;
					store.keepOnLoad = true;
				}
				return store;
			}
		}

		internal static void Clear() { prefabs.Clear(); assets.Clear(); store = null; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			bool wantsText = type == typeof(Object) || type == typeof(TextAsset);
			if (wantsText && !EngineHost.Prefabs.ContainsKey(path))
			{
				TextAsset text = LoadText(path);
				if (text != null || type == typeof(TextAsset)) return text;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = Prefab(path);
				if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
				// A component the prefab lacks is added as a placeholder here, where Unity's
				// Resources.Load returns null when the loaded prefab has no such component.
				return prefab.GetComponent(type) ?? AddPlaceholder(prefab, type);
			}
			// Any other asset (texture, material, clip...): one blank object of that type per path.
			string key = path + "|" + type.FullName;
			if (!assets.TryGetValue(key, out Object asset) || asset == null)
			{
				// An unknown path or type still yields a fresh blank instance here, cached per
				// path and type, where Unity's Resources.Load returns null when no asset exists at
				// the path.
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = LastPart(path);
				assets[key] = asset;
			}
			return asset;
		}

		static string LastPart(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

		static TextAsset LoadText(string path)
		{
			string key = path + "|text";
			if (assets.TryGetValue(key, out Object cached) && cached != null) return (TextAsset)cached;
			if (string.IsNullOrEmpty(EngineHost.ResourcesRoot)) return null;
			foreach (string ext in textExtensions)
			{
				string file = Path.Combine(EngineHost.ResourcesRoot, path + ext);
				if (!File.Exists(file)) continue;
				var t = new TextAsset { data = File.ReadAllBytes(file) };
				t.name = LastPart(path);
				assets[key] = t;
				return t;
			}
			return null;
		}

		static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject found) && found != null) return found;
			GameObject prefab;
			GameObject parent = Store;
			if (EngineHost.Prefabs.TryGetValue(path, out Func<GameObject> build))
			{
				buildingPrefab++;
				try { prefab = build(); }
				finally { buildingPrefab--; }
				if (prefab.transform.parent == null) prefab.transform.AttachRaw(parent.transform);
			}
			else
			{
				// A path with no registered builder still gives a blank GameObject named after its
				// last part, where Unity returns null for a missing prefab.
				prefab = new GameObject(LastPart(path));
				prefab.transform.AttachRaw(parent.transform);
			}
			prefabs[path] = prefab;
			return prefab;
		}

		// A placeholder component: its unset public fields of object types get blank children named after the field.
		static Component AddPlaceholder(GameObject prefab, Type type)
		{
			Component c = prefab.AddComponentRaw(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type ft = f.FieldType;
				if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
				if (f.GetValue(c) is Object o && o != null) continue;
				var child = new GameObject(f.Name);
				child.transform.AttachRaw(prefab.transform);
				if (ft == typeof(GameObject)) f.SetValue(c, child);
				else if (ft == typeof(Transform)) f.SetValue(c, child.transform);
				else if (!ft.IsAbstract) f.SetValue(c, child.AddComponentRaw(ft));
			}
			return c;
		}
	}
}

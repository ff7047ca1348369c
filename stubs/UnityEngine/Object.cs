// Stands in for Unity's UnityEngine: Object (Unity's null, Instantiate, Destroy), GameObject, Component, Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		internal virtual bool IsDead { get { return destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsDead;
			bool bNull = (object)b == null || b.IsDead;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsDead); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }

		// Destroy happens at the end of the frame (with OnDisable/OnDestroy).
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.Root.gameObject.keepOnLoad = true;
		}

		internal virtual Object CloneSelf() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool activeFlag = true;
		internal bool keepOnLoad;   // DontDestroyOnLoad (root objects)
		internal bool suspended;    // being built by Instantiate: no life cycle yet
		internal bool hiddenStore;  // the Resources prefab store: never active, not listed
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			Engine.Register(this);
		}

		internal override bool IsDead { get { return destroyed; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeFlag || suspended || hiddenStore) return false;
				return tr.parent == null || tr.parent.go.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			Engine.ChangeActive(this, () => activeFlag = value);
		}

		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			if (c is MonoBehaviour mb && activeInHierarchy) Engine.Activate(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponentRaw(Type type)
		{
			if (type == typeof(Transform)) return tr;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponents<T>() { return ConvertAll<T>(GetComponents(typeof(T))); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return ConvertAll<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
		void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in tr.children.ToArray()) child.go.CollectInChildren(type, includeInactive, list);
		}
		static T[] ConvertAll<T>(Component[] cs)
		{
			var r = new T[cs.Length];
			for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
			return r;
		}

		// SendMessage: every MonoBehaviour on this object that has the method (public or private).
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name) { return Engine.Find(name); }

		/// <summary>
		/// Every shape gets a MeshRenderer and a MeshCollider and no MeshFilter here, whereas Unity
		/// adds a MeshFilter and a collider fitting the shape, such as a BoxCollider for a cube.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MeshCollider>();
			return go;
		}

		// Unity 4 component shortcut
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;

		internal override bool IsDead { get { return destroyed || go == null || go.destroyed; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
	}

	// Calls script methods by name, as Unity's messages do (public or private, most derived first).
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			if (cache.TryGetValue(key, out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
			return cache[key] = list.ToArray();
		}

		// Picks the overload Unity would call: one parameter accepting the value, else no parameter.
		internal static MethodInfo Pick(Type type, string name, object value, bool hasValue)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (ps.Length == 1 && hasValue)
				{
					Type p = ps[0].ParameterType;
					if (value == null ? !p.IsValueType : p.IsInstanceOfType(value)) return m;
				}
			}
			return none;
		}

		// Calls the method; an IEnumerator result is started as a coroutine on the behaviour.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
			if (result is IEnumerator routine) mb.StartCoroutine(routine);
		}

		internal static bool CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = Pick(mb.GetType(), name, null, false);
			if (m == null) return false;
			Call(mb, m, null);
			return true;
		}

		// As in Unity, an inactive object receives no message.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.comps.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.IsDead) continue;
				MethodInfo m = Pick(mb.GetType(), name, value, true);
				if (m == null) continue;
				received = true;
				Call(mb, m, value);
			}
			return received;
		}
	}

	// Object.Instantiate: copies an object, its children and components; references inside the copy are remapped.
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneSelf();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(srcGo, null, map, pairs);
			root.name = srcGo.name + "(Clone)";
			root.tr.localPosition = srcGo.tr.position;
			root.tr.localEulerAngles = srcGo.tr.eulerAngles;
			foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
			root.suspended = false;
			if (root.activeInHierarchy) Engine.ActivateTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name);
			if (parent == null) g.suspended = true;
			g.activeFlag = src.activeFlag;
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.localPosition = src.tr.localPosition;
			g.tr.localEulerAngles = src.tr.localEulerAngles;
			g.tr.localScale = src.tr.localScale;
			if (parent != null) g.tr.AttachRaw(parent.tr);
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = g.AddComponentRaw(c.GetType());
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.tr.children) CloneTree(child.go, g, map, pairs);
			return g;
		}

		/// <summary>
		/// Collects every instance field up the type chain except delegates and [NonSerialized]
		/// ones, so the clone also receives private fields without [SerializeField] and fields of
		/// types Unity cannot serialize, such as a Dictionary; Unity's Instantiate copies only
		/// serialized fields and leaves the rest at what the clone's field initializers give.
		/// </summary>
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (value is Array arr)
			{
				var copy = (Array)arr.Clone();
				if (arr.Rank == 1 && !arr.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain serializable class, is returned
			// as is, so the original and the copy share one instance; Unity's Instantiate gives
			// the copy its own instance of a serializable class field.
			return value;
		}
	}
}

// Stands in for Unity's UnityEngine.Transform: hierarchy, Find, and positions (translation only: position = parent's position + localPosition).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles { get; set; }

		public Transform parent
		{
			get { return parentTr; }
			set { SetParent(value); }
		}

		// As Unity's `parent =`: the world position and angles stay.
		void SetParent(Transform p)
		{
			if ((object)p == parentTr) return;
			for (Transform t = p; t != null; t = t.parentTr)
				if (t == this) { Debug.LogError("Cannot make '" + name + "' a child of itself."); return; }
			Vector3 world = position;
			Vector3 worldEuler = eulerAngles;
			Engine.ChangeActive(go, () => AttachRaw(p));
			position = world;
			eulerAngles = worldEuler;
		}

		internal void AttachRaw(Transform p)
		{
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
		}

		internal Transform Root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Find among children by name, or a path "a/b" below this transform (inactive children too).
		public Transform Find(string path)
		{
			Transform cur = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children) if (c.go.name == part && !c.IsDead) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.position + localPosition; }
			set { localPosition = parentTr == null ? value : value - parentTr.position; }
		}
		public Vector3 eulerAngles
		{
			// World angles here are the plain sum of each parent's Euler angles, unlike Unity,
			// which combines parent and local rotations as quaternions.
			get { return parentTr == null ? localEulerAngles : parentTr.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTr == null ? value : value - parentTr.eulerAngles; }
		}
		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}
	}
}

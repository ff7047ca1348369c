// Stand-in for HOTween (Holoville.HOTween): HOTween.Init/To, TweenParms, Tweener, EaseType, LoopType.
// A tween really moves the named field or property of its target (Vector3, float or Color, found by reflection,
// e.g. Transform.position/localPosition/localScale/eulerAngles) over the frames by Time.deltaTime, with the chosen
// ease, and calls OnStepComplete at the end of each loop and OnComplete at the end. A hidden DontDestroyOnLoad
// object updates every tween each frame (made again if it was destroyed); a tween whose target was destroyed is
// dropped. While a finite tween runs, EngineHost.PendingChecks reports busy.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseOutQuad,
		EaseInOutQuad,
		EaseOutCubic,
		EaseInBack,
		EaseOutBack,
		EaseInOutExpo,
	}

	public enum LoopType
	{
		Restart,
	}

	public class TweenParms
	{
		internal class PropParms
		{
			public string name;
			public object value;
			public bool isRelative;
		}

		internal readonly List<PropParms> props = new List<PropParms>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallback onStepComplete;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			return Prop(p_propName, p_endVal, false);
		}

		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			PropParms prop = new PropParms();
			prop.name = p_propName;
			prop.value = p_endVal;
			prop.isRelative = p_isRelative;
			props.Add(prop);
			return this;
		}

		public TweenParms Ease(EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}

		public TweenParms Loops(int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			onComplete = p_function;
			return this;
		}

		public TweenParms OnStepComplete(TweenDelegate.TweenCallback p_function)
		{
			onStepComplete = p_function;
			return this;
		}
	}

	public class Tweener
	{
		class Plug
		{
			public string name;
			public PropertyInfo property;
			public FieldInfo field;
			public object endValue;
			public bool isRelative;
			public object from;
			public object to;

			public object Get(object target) { return property != null ? property.GetValue(target, null) : field.GetValue(target); }
			public void Set(object target, object v) { if (property != null) property.SetValue(target, v, null); else field.SetValue(target, v); }
		}

		readonly object target;
		readonly float duration;
		readonly EaseType easeType;
		readonly int loops;
		readonly TweenDelegate.TweenCallback onComplete;
		readonly TweenDelegate.TweenCallback onStepComplete;
		readonly List<Plug> plugs = new List<Plug>();
		bool started;
		float elapsed;
		int completedLoops;

		internal bool isDone;

		internal Tweener(object p_target, float p_duration, TweenParms p_parms)
		{
			target = p_target;
			duration = p_duration;
			easeType = p_parms.easeType;
			loops = p_parms.loops;
			onComplete = p_parms.onComplete;
			onStepComplete = p_parms.onStepComplete;
			Type type = target.GetType();
			foreach (TweenParms.PropParms prop in p_parms.props)
			{
				Plug plug = new Plug();
				plug.name = prop.name;
				plug.endValue = prop.value;
				plug.isRelative = prop.isRelative;
				plug.property = type.GetProperty(prop.name, BindingFlags.Public | BindingFlags.Instance);
				if (plug.property == null || !plug.property.CanRead || !plug.property.CanWrite)
				{
					plug.property = null;
					plug.field = type.GetField(prop.name, BindingFlags.Public | BindingFlags.Instance);
				}
				if (plug.property == null && plug.field == null)
				{
					Debug.LogWarning("HOTween: " + type.Name + " has no field or property " + prop.name);
					continue;
				}
				plugs.Add(plug);
			}
		}

		internal bool IsFinite { get { return loops >= 0; } }

		internal bool TargetDestroyed
		{
			get { return target is UnityEngine.Object && (UnityEngine.Object)target == null; }
		}

		internal bool Tweens(string propName)
		{
			foreach (Plug plug in plugs)
				if (plug.name == propName) return true;
			return false;
		}

		internal object Target { get { return target; } }

		internal void RemoveProp(string propName)
		{
			plugs.RemoveAll(p => p.name == propName);
			if (plugs.Count == 0) isDone = true;
		}

		public void Kill()
		{
			isDone = true;
		}

		// Advances the tween by one frame (the start values are read on its first frame); sets isDone at the end.
		internal void Update(float deltaTime)
		{
			if (isDone) return;
			if (!started)
			{
				started = true;
				foreach (Plug plug in plugs)
				{
					plug.from = plug.Get(target);
					plug.to = plug.isRelative ? Add(plug.from, plug.endValue) : plug.endValue;
				}
			}
			elapsed += deltaTime;
			if (duration > 0f && elapsed < duration)
			{
				float t = Ease(easeType, elapsed / duration);
				foreach (Plug plug in plugs)
					plug.Set(target, Lerp(plug.from, plug.to, t));
				return;
			}
			foreach (Plug plug in plugs)
				plug.Set(target, Lerp(plug.from, plug.to, 1f));
			completedLoops++;
			bool last = loops >= 0 && completedLoops >= Math.Max(loops, 1);
			if (last) isDone = true;
			else elapsed = duration > 0f ? elapsed - duration : 0f;
			if (onStepComplete != null) onStepComplete();
			if (last && onComplete != null) onComplete();
			if (!last && !isDone)
				foreach (Plug plug in plugs)
					plug.Set(target, plug.from);
		}

		static object Add(object a, object b)
		{
			if (a is Vector3) { Vector3 x = (Vector3)a, y = ToVector3(b); return new Vector3(x.x + y.x, x.y + y.y, x.z + y.z); }
			if (a is float) return (float)a + Convert.ToSingle(b);
			if (a is Color) { Color x = (Color)a, y = (Color)b; return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
			throw new NotSupportedException("HOTween: cannot tween a " + a.GetType().Name);
		}

		static object Lerp(object from, object to, float t)
		{
			if (from is Vector3)
			{
				Vector3 a = (Vector3)from, b = ToVector3(to);
				return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
			}
			if (from is float) { float a = (float)from, b = Convert.ToSingle(to); return a + (b - a) * t; }
			if (from is Color)
			{
				Color a = (Color)from, b = (Color)to;
				return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
			}
			throw new NotSupportedException("HOTween: cannot tween a " + from.GetType().Name);
		}

		static Vector3 ToVector3(object v)
		{
			return (Vector3)v;
		}

		static float Ease(EaseType ease, float t)
		{
			const float back = 1.70158f;
			switch (ease)
			{
				case EaseType.EaseOutQuad:
					return t * (2f - t);
				case EaseType.EaseInOutQuad:
					return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case EaseType.EaseOutCubic:
					{ float u = 1f - t; return 1f - u * u * u; }
				case EaseType.EaseInBack:
					return t * t * ((back + 1f) * t - back);
				case EaseType.EaseOutBack:
					{ float u = t - 1f; return u * u * ((back + 1f) * u + back) + 1f; }
				case EaseType.EaseInOutExpo:
					if (t <= 0f) return 0f;
					if (t >= 1f) return 1f;
					return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
				default:
					return t;
			}
		}
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static readonly Func<bool> busyCheck = IsBusy;
		static HOTweenRunner runner;
		static bool overwriteManager;

		/// <summary>
		/// Only the third argument is used in this stub: the runner always gets DontDestroyOnLoad
		/// and keeps the name HOTween, while HOTween's Init makes its instance last across scene
		/// loads only when p_permanentInstance is true and renames it to show the tween count when
		/// p_renameInstanceToCountTweens is true.
		/// </summary>
		public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverwriteManager)
		{
			overwriteManager = p_allowOverwriteManager;
			EnsureRunner();
		}

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			EnsureRunner();
			Tweener tweener = new Tweener(p_target, p_duration, p_parms);
			if (overwriteManager)
			{
				foreach (Tweener old in tweens)
					if (old.Target == p_target)
						foreach (TweenParms.PropParms prop in p_parms.props)
							if (old.Tweens(prop.name)) old.RemoveProp(prop.name);
			}
			tweens.Add(tweener);
			return tweener;
		}

		static void EnsureRunner()
		{
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTweenRunner>();
			}
			if (!EngineHost.PendingChecks.Contains(busyCheck))
				EngineHost.PendingChecks.Add(busyCheck);
		}

		static bool IsBusy()
		{
			foreach (Tweener tweener in tweens)
				if (!tweener.isDone && tweener.IsFinite && !tweener.TargetDestroyed)
					return true;
			return false;
		}

		internal static void UpdateAll(float deltaTime)
		{
			foreach (Tweener tweener in tweens.ToArray())
			{
				if (tweener.TargetDestroyed) tweener.isDone = true;
				tweener.Update(deltaTime);
			}
			tweens.RemoveAll(t => t.isDone);
		}

		// The runner is destroyed only with every other object (EngineHost.Reset): its tweens go with it.
		internal static void RunnerDestroyed(HOTweenRunner destroyed)
		{
			if (runner != destroyed) return;
			tweens.Clear();
			runner = null;
		}
	}

	public class HOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			HOTween.UpdateAll(Time.deltaTime);
		}

		void OnDestroy()
		{
			HOTween.RunnerDestroyed(this);
		}
	}
}

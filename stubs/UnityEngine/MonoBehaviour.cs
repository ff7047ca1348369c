// Stands in for Unity's UnityEngine.MonoBehaviour and its coroutines (Coroutine, YieldInstruction, WaitForSeconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, stopped;
		internal int resumeFrame;       // the earliest frame it runs again (never the frame it yielded in)
		internal float resumeTime = -1; // WaitForSeconds: the time it runs again
		internal WWW waitWww;
		internal Coroutine waitCo;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal bool Ready
		{
			get
			{
				if (Time.frameCount < resumeFrame) return false;
				if (waitWww != null) return waitWww.isDone;
				if (waitCo != null) return waitCo.done;
				return resumeTime < 0 || Time.time >= resumeTime - 1e-4f;
			}
		}

		// Runs the coroutine up to its next yield.
		internal void Step()
		{
			waitWww = null; waitCo = null; resumeTime = -1;
			while (!stopped)
			{
				if (stack.Count == 0) { Finish(); return; }
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(); return; }
				if (stopped) return;
				if (!more) { stack.Pop(); continue; }
				resumeFrame = Time.frameCount + 1;
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is Coroutine co)
				{
					if (co.done) continue;
					waitCo = co; co.waiters.Add(this); return;
				}
				if (y is WaitForSeconds w) { resumeTime = Time.time + w.seconds; return; }
				if (y is WWW www) { waitWww = www; return; }
				// Any other yielded value, null included, just resumes on a later frame. Unity
				// times its own instructions, such as WaitForEndOfFrame or WaitForFixedUpdate,
				// differently, and this stub has no case for them.
				return;
			}
		}

		void Finish()
		{
			done = true;
			Engine.coroutines.Remove(this);
			foreach (Coroutine w in waiters.ToArray())
				if (!w.stopped && w.waitCo == this && w.owner.CanRun) w.Step();
			waiters.Clear();
		}

		internal void Stop()
		{
			stopped = true;
			Engine.coroutines.Remove(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		internal bool CanRun { get { return !IsDead && go.activeInHierarchy; } }

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			MethodInfo m = Messages.Pick(GetType(), methodName, value, hasValue);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!CanRun) { InactiveError(); return null; }
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			return Start(routine, methodName);
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!CanRun) { InactiveError(); return null; }
			var co = new Coroutine { owner = this, methodName = methodName, routine = routine };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		void InactiveError()
		{
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
				if (c.owner == (object)this && c.methodName == methodName) c.Stop();
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
				if (c.owner == (object)this && c.routine == routine) c.Stop();
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
				if (c.owner == (object)this) c.Stop();
		}
	}
}

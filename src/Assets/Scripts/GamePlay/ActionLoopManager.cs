using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Runs the slot scripts' actions (coroutines) in the order they are registered: an action starts at once,
// or, with ActionStartType.Await, once the action registered before it has ended. The actions run on an object
// of the current scene, so that they end with it.
public class ActionLoopManager : MonoBehaviour
{
	public delegate IEnumerator ActionLoopDelegate(params object[] datas);

	public enum ActionStartType
	{
		Immediately,
		Await
	}

	public class ActionPackage
	{
		public ActionLoopDelegate mActionLoopDelegate;
		public ActionStartType mActionStartType = ActionStartType.Immediately;
	}

	static ActionLoopManager instance;

	List<ActionPackage> waiting = new List<ActionPackage>();
	List<ActionPackage> running = new List<ActionPackage>();
	ActionPackage last;

	public static void RegistAction(ActionPackage package)
	{
		// Created on first use. It is not kept across scenes, so after a scene change the
		// reference reads as null and a new manager is made.
		if (instance == null)
			instance = new GameObject("ActionLoopManager").AddComponent<ActionLoopManager>();

		instance.waiting.Add(package);
		instance.StartWaiting();
	}

	void StartWaiting()
	{
		while (waiting.Count > 0)
		{
			ActionPackage package = waiting[0];
			// Packages start strictly in order. An Await package holds itself and everything
			// behind it, Immediately ones too, until the package started last has ended.
			if (package.mActionStartType == ActionStartType.Await && running.Contains(last))
				return;

			waiting.RemoveAt(0);
			running.Add(package);
			last = package;
			StartCoroutine(Run(package));
		}
	}

	IEnumerator Run(ActionPackage package)
	{
		// The delegate is called with no data.
		yield return StartCoroutine(package.mActionLoopDelegate());

		running.Remove(package);
		StartWaiting();
	}
}

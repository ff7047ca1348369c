// Stands in for what Unity's editor and the other scripts' callers do to the scripts that no scene here holds:
//   attach OBJECT COMPONENT     place a script on an object (made, active, when there is none), as a scene file would
//   call NAME.METHOD [ARG...]   a caller's call with string arguments ("..." for one with spaces): a public method
//                               of a component on object NAME, else a public static method of the game's class NAME
//   event OBJECT METHOD         an animation event: every active object of that name playing the clip gets it
//                               (the win animations are named after the symbol: slot01_symbol_9(Clone))
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class HostCommands
{
	public static Component Attach(string objectName, string componentName)
	{
		Type type = new[] { typeof(WebClient).Assembly, typeof(HostCommands).Assembly }
			.Select(a => a.GetType(componentName)).FirstOrDefault(t => t != null && typeof(MonoBehaviour).IsAssignableFrom(t));
		if (type == null) { Console.WriteLine("no script " + componentName); return null; }
		GameObject go = Program.FindObject(objectName) ?? new GameObject(objectName);
		Component component = go.AddComponent(type);
		// A script placed in the editor is saved with its public strings empty, not null (read from Start on).
		foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(string) && f.GetValue(component) == null) f.SetValue(component, string.Empty);
		return component;
	}

	public static void Event(string objectName, string method)
	{
		GameObject[] playing = EngineHost.AllObjects.Where(o => o.name == objectName && o.activeInHierarchy).ToArray();
		Console.WriteLine("(" + playing.Length + " " + objectName + ")");
		foreach (GameObject go in playing) go.SendMessage(method);
	}

	public static object Call(string line)
	{
		string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		int dot = words[0].LastIndexOf('.');
		string name = words[0].Substring(0, dot), method = words[0].Substring(dot + 1);
		object[] args = words.Skip(1).ToArray<object>();
		GameObject go = Program.FindObject(name);
		if (go != null) {
			foreach (Component c in go.GetComponents<Component>()) {
				MethodInfo m = Method(c.GetType(), method, BindingFlags.Instance, args.Length);
				if (m != null) return m.Invoke(c, args);
			}
		} else {
			Type type = typeof(WebClient).Assembly.GetType(name);
			MethodInfo m = type == null ? null : Method(type, method, BindingFlags.Static, args.Length);
			if (m != null) return m.Invoke(null, args);
		}
		Console.WriteLine("no " + words[0] + " taking " + args.Length + " strings");
		return null;
	}

	static MethodInfo Method(Type type, string name, BindingFlags kind, int count)
	{
		return type.GetMethods(BindingFlags.Public | kind).FirstOrDefault(m => m.Name == name
			&& m.GetParameters().Length == count && m.GetParameters().All(p => p.ParameterType == typeof(string)));
	}
}

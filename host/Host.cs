// The start: a console program that does Unity's part and no more. It loads _Main, runs the
// engine loop, prints Debug.Log, keeps PlayerPrefs in a file and reads one command a line:
//   call Type.Method [args]   what a button or an engine/NGUI event does ("quoted" for an
//                             argument with spaces; Type@Object for the one on that object,
//                             Type[N] for the N-th instance, active ones first)
//   wait SECONDS              advances the simulated clock
//   prefs [KEY ...]           prints PlayerPrefs
//   show Type                 that script's labels, objects and values
//   scene                     the active scene and its scripts
//   quit                      pauses and quits as the engine does (saves PlayerPrefs)
// Options: --prefs FILE (default playerprefs.txt), --scenes DIR, --language NAME.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	/// <summary>Loads the first scene with PlayerPrefs read from the given file, as the engine starts the game.</summary>
	public static void Start(string prefsFile, string scenesDir = null)
	{
		Engine.Reset();
		Engine.scenesPath = scenesDir ?? FindScenes();
		PlayerPrefs.Load(prefsFile);
		SceneManager.LoadScene("_Main");
		Engine.Step(0f);
	}

	static string FindScenes()
	{
		for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			if (Directory.Exists(Path.Combine(dir, "scenes"))) return Path.Combine(dir, "scenes");
		return "scenes";
	}

	public static int Main(string[] args)
	{
		string prefs = "playerprefs.txt", scenes = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--scenes") scenes = args[i + 1];
			else if (args[i] == "--language") Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1]);
		}
		Run(() => Start(prefs, scenes));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (line.Trim() == "quit") { Run(() => Execute("quit")); return 0; }
			Run(() => Execute(line));
		}
		return 0;
	}

	static void Run(Action a)
	{
		try { a(); }
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(6)));
		}
	}

	/// <summary>Carries out one command line and settles the frame; returns what it printed.</summary>
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		string output = "";
		switch (words[0])
		{
			case "call": Call(rest); break;
			case "wait": Engine.Advance(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "prefs":
				var keys = rest.Length == 0 ? PlayerPrefs.Keys : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				output = string.Join("\n", keys.Select(k => k + " = " + PlayerPrefs.Show(k)));
				break;
			case "show": output = Show(rest); break;
			case "scene":
				output = "scene " + SceneManager.GetActiveScene().name + ": " + string.Join(" ", Engine.Behaviours.Select(b => b.GetType().Name).Distinct().Where(n => Engine.Behaviours.Any(b => b.GetType().Name == n && b.transform.parent == null)));
				break;
			case "quit": Engine.Pause(true); Engine.Quit(); break;
			default: throw new ArgumentException("unknown command " + words[0]);
		}
		if (output.Length > 0) Console.WriteLine(output);
		return output;
	}

	/// <summary>The scene's instance of a script, an active one first; "Type[N]" is the N-th of them.</summary>
	public static MonoBehaviour Find(string type)
	{
		string[] p = type.TrimEnd(']').Split('[');
		return Engine.Behaviours.Where(b => b.GetType().Name == p[0]).OrderBy(b => b.gameObject.activeInHierarchy ? 0 : 1).Skip(p.Length > 1 ? int.Parse(p[1]) : 0).FirstOrDefault();
	}

	static void Call(string text)
	{
		string[] parts = System.Text.RegularExpressions.Regex.Matches(text, "\"[^\"]*\"|\\S+").Select(x => x.Value.Trim('"')).ToArray();
		int dot = parts[0].LastIndexOf('.');
		string typeName = parts[0].Substring(0, dot), method = parts[0].Substring(dot + 1), objectName = null;
		if (typeName.Contains('@')) { objectName = typeName.Substring(typeName.IndexOf('@') + 1); typeName = typeName.Substring(0, typeName.IndexOf('@')); }
		string[] args = parts.Skip(1).ToArray();
		Type type = SceneManager.FindType(typeName.Split('[')[0]);
		MethodInfo m = Engine.FindMethod(type, method, args.Length) ?? throw new ArgumentException("no method " + parts[0]);
		MonoBehaviour target = m.IsStatic ? null : (objectName == null ? Find(typeName) : Engine.Behaviours.Where(b => b.GetType().Name == typeName && b.name == objectName).OrderBy(b => b.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault())
			?? throw new ArgumentException("no " + parts[0].Substring(0, dot) + " in the scene");
		ParameterInfo[] ps = m.GetParameters();
		object[] values = ps.Select((p, i) => Arg(args[i], p.ParameterType)).ToArray();
		object result = m.Invoke(target, values);
		if (result is IEnumerator routine) target.StartCoroutine(routine);
		Engine.Step(0f);
	}

	static object Arg(string v, Type t)
	{
		if (t == typeof(string)) return v;
		if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
		if (t == typeof(float)) return float.Parse(v, CultureInfo.InvariantCulture);
		if (t == typeof(bool)) return bool.Parse(v);
		if (t.IsEnum) return Enum.Parse(t, v);
		if (t == typeof(Vector2) || t == typeof(Vector3))
		{
			float[] p = v.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			var vec = new Vector3(p[0], p[1], p.Length > 2 ? p[2] : 0f);
			return t == typeof(Vector2) ? (object)(Vector2)vec : vec;
		}
		GameObject g = Engine.Objects.Where(o => Named(o, v)).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (t == typeof(GameObject)) return g ?? new GameObject(v);
		if (typeof(Component).IsAssignableFrom(t))
		{
			g ??= new GameObject(v);
			Component c = g.GetComponent(t);
			if (c == null && t.IsAbstract) t = t == typeof(Collider2D) ? typeof(BoxCollider2D) : typeof(BoxCollider);
			return c ?? g.AddComponent(t);
		}
		throw new ArgumentException("cannot read " + v + " as " + t.Name);
	}

	/// <summary>An object's name, or the end of its path ("Parent/Child") where names repeat.</summary>
	static bool Named(GameObject o, string v)
	{
		for (int i = v.Split('/').Length - 1; i >= 0; i--, o = o.transform.parent?.gameObject)
			if (o == null || o.name != v.Split('/')[i]) return false;
		return true;
	}

	/// <summary>A script's label texts, which of its objects are active, and its plain values.</summary>
	public static string Show(string type)
	{
		MonoBehaviour mb = Find(type) ?? throw new ArgumentException("no " + type + " in the scene");
		var lines = new System.Collections.Generic.List<string>();
		for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				object v = f.GetValue(f.IsStatic ? null : mb);
				if (v is Array a && !(v is char[])) { for (int i = 0; i < a.Length && i < 20; i++) Describe(lines, f.Name + "[" + i + "]", a.GetValue(i)); }
				else Describe(lines, f.Name, v);
			}
		return type + " at " + mb.transform.position + ":\n" + string.Join("\n", lines.Select(l => "  " + l));
	}

	static void Describe(System.Collections.Generic.List<string> lines, string name, object v)
	{
		if (v is UILabel label) { if (label != null) lines.Add(name + ": \"" + label.text + "\""); }
		else if (v is GameObject g) { if (g != null) lines.Add(name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position); }
		else if (v is Material m) { if (m != null) lines.Add(name + ": texture " + (m.GetTexture("_MainTex")?.name ?? "none")); }
		else if (v is int || v is float || v is bool || v is string) lines.Add(name + " = " + System.Convert.ToString(v, CultureInfo.InvariantCulture));
	}
}

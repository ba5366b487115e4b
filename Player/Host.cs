// The host's side of the engine: start-up, the typed commands and the scene registry.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	/// <summary>The engine's start-up, then the game's: its saved data, then the first scene.</summary>
	public static void Start(bool editor)
	{
		Application.isEditor = editor;
		Debug.isDebugBuild = editor;
		Registry.Register();
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name + " loaded");
		UserData.Initialize();
		// The native swipe messages reach the plug-in's recognizer; the host prints what it raises.
		ISN_GestureRecognizer.Instance.OnSwipe += direction => Console.WriteLine("swipe " + direction);
		// The hub's tutorial begins where the race's ends: a new player starts in the tutorial race.
		Load(UserData.MetaTutorialStepProgress < UserData.MetaTutorialStep.Finish ? R.Scene.Game : R.Scene.PlayerShip);
	}

	public static void Quit()
	{
		Application.Quit();
	}

	public static void Load(string scene)
	{
		if (!Engine.HasScene(scene)) Console.WriteLine("scene " + scene + " is not built yet");
		else SceneManager.LoadScene(scene);
		Engine.Flush();
	}

	/// <summary>scene NAME | frames N | call TYPE.METHOD [ARGS] | tap NAME | key NAME</summary>
	public static void Command(string line)
	{
		var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "scene": Load(words[1]); break;
			case "frames": Engine.Frames(int.Parse(words[1])); break;
			case "call":
				var result = Call(words[1], words.Skip(2).ToArray());
				if (result != null) Console.WriteLine(words[1] + " = " + Show(result));
				break;
			case "tap": Press(Engine.AllObjects().Where(g => g.name == words[1]).Select(g => g.GetComponent<UnityEngine.UI.Button>()).Where(b => b != null), words[1]); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>Calls a public method on the scene's live object of that type, as a tapped button
	/// does; a static member of the type answers too, and a message a native plug-in sends by name
	/// reaches a private one, as UnitySendMessage does. A field answers as well, and members named
	/// after it are read from what it answers (from each element of a list).</summary>
	public static object Call(string target, params string[] args)
	{
		var names = target.Split('.');
		int n = names.Length - 1;
		Type type = null;
		while (n > 0 && (type = Type.GetType(string.Join(".", names, 0, n) + ", Game") ?? Type.GetType(string.Join(".", names, 0, n) + ", Stubs")) == null) n--;
		if (type == null) throw new ArgumentException("no type " + target.Substring(0, target.LastIndexOf('.')));
		var name = names[n];
		var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= args.Length
				&& m.GetParameters().Count(p => !p.IsOptional) <= args.Length)
			?? type.GetProperty(name, flags)?.GetGetMethod()
			?? Engine.Method(type, name, args.Length);
		var field = method == null ? type.GetField(name, flags) : null;
		if (method == null && field == null) throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
		// A method that buttons are wired to is a tap: it presses one only if a user could tap it, and
		// every listener of its press runs.
		var wired = method == null ? new UnityEngine.UI.Button[0] : Engine.AllObjects().SelectMany(g => g.GetComponents<UnityEngine.UI.Button>()).Where(b => b.onClick.Calls(method)).ToArray();
		if (wired.Length > 0)
		{
			Press(wired, target);
			return null;
		}
		object instance = null;
		if (!(method?.IsStatic ?? field.IsStatic))
		{
			// A method runs on a live object; a value is read from a switched-off one too.
			instance = UnityEngine.Object.FindObjectsOfType<UnityEngine.Object>().FirstOrDefault(type.IsInstanceOfType)
				?? (field != null || method.IsSpecialName ? Engine.AllObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType) : null);
			if (instance == null) throw new ArgumentException("no live " + type.Name + " in the scene");
		}
		if (field != null) return names.Skip(n + 1).Aggregate(field.GetValue(instance), Read);
		var parameters = method.GetParameters();
		var values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : Type.Missing).ToArray();
		var result = method.Invoke(instance, values);
		Engine.Flush();
		return names.Skip(n + 1).Aggregate(result, Read);
	}

	/// <summary>Presses the first of the buttons that a user could tap, or says that none can be.</summary>
	static void Press(System.Collections.Generic.IEnumerable<UnityEngine.UI.Button> buttons, string what)
	{
		var button = buttons.FirstOrDefault(Reachable);
		if (button == null)
		{
			Console.WriteLine(what + ": no button for it can be tapped now");
			return;
		}
		button.onClick.Invoke();
		Engine.Flush();
	}

	/// <summary>A tap reaches a button that is shown (enabled, not scaled to nothing) while no dialog's
	/// touch blocker is on, and that no active dimmer lies over: a dimmer drawn after it (later in the
	/// hierarchy) over the part of the screen that holds it, its own parent's.</summary>
	static bool Reachable(UnityEngine.UI.Button button)
	{
		var scale = button.transform.lossyScale;
		if (!button.isActiveAndEnabled || scale.x == 0 || scale.y == 0
			|| UnityEngine.Object.FindObjectsOfType<Dialog>().Any(d => d.touchBlocker.isActiveAndEnabled && d.touchBlocker.raycastTarget)) return false;
		var drawn = Engine.AllObjects().Where(g => g.transform.parent == null).SelectMany(Drawn).ToList();
		return !drawn.Skip(drawn.IndexOf(button.gameObject) + 1).Any(g => g.activeInHierarchy && g.GetComponent<DimmerPanel>() != null
			&& (g.transform.parent == null || Holds(g.transform.parent, button.transform)));
	}

	/// <summary>An object and everything under it, in the order they are drawn.</summary>
	static System.Collections.Generic.IEnumerable<GameObject> Drawn(GameObject go)
	{
		return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Drawn(go.transform.GetChild(i).gameObject)));
	}

	static bool Holds(Transform area, Transform t)
	{
		return t != null && (t == area || Holds(area, t.parent));
	}

	/// <summary>A property, field or argument-less method of value, of each element of a list.</summary>
	static object Read(object value, string member)
	{
		if (value == null) return null;
		if (value is System.Collections.IEnumerable list && !(value is string) && !(value is Component)) return list.Cast<object>().Select(e => Read(e, member)).ToList();
		var type = value.GetType();
		var flags = BindingFlags.Public | BindingFlags.Instance;
		var property = type.GetProperty(member, flags);
		if (property != null) return property.GetValue(value);
		var field = type.GetField(member, flags);
		if (field != null) return field.GetValue(value);
		var method = type.GetMethod(member, flags, null, Type.EmptyTypes, null);
		if (method != null) return method.Invoke(value, null);
		throw new ArgumentException("no member " + member + " on " + type.Name);
	}

	/// <summary>A value as the console shows it: a list or table by its entries.</summary>
	public static string Show(object value)
	{
		if (value is string || value == null || value is UnityEngine.Object o && !o) return value as string ?? "null";
		if (value is System.Collections.IDictionary table)
			return "{" + string.Join(", ", table.Keys.Cast<object>().Select(k => Show(k) + "=" + Show(table[k]))) + "}";
		if (value is System.Collections.IEnumerable list && !(value is Component)) return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
		var type = value.GetType();
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.KeyValuePair<,>))
			return Show(type.GetProperty("Key").GetValue(value)) + " " + Show(type.GetProperty("Value").GetValue(value));
		return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>An argument from text: a number, word or enum name; a vector as x:y; an object (a
	/// touch gesture) as field=value,field=value.</summary>
	static object Parse(string text, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Vector2)) return new Vector2(float.Parse(text.Split(':')[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(text.Split(':')[1], System.Globalization.CultureInfo.InvariantCulture));
		if (type.IsClass && type != typeof(string))
		{
			var value = Activator.CreateInstance(type);
			foreach (var pair in text.Split(',').Select(p => p.Split('=')))
			{
				var field = type.GetField(pair[0]);
				field.SetValue(value, Parse(pair[1], field.FieldType));
			}
			return value;
		}
		return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}
}

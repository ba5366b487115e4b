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
		Load(R.Scene.PlayerShip);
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

	/// <summary>scene NAME | frames N | call TYPE.METHOD [ARGS]</summary>
	public static void Command(string line)
	{
		var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "scene": Load(words[1]); break;
			case "frames": Engine.Frames(int.Parse(words[1])); break;
			case "call":
				var result = Call(words[1], words.Skip(2).ToArray());
				if (result != null) Console.WriteLine(words[1] + " = " + result);
				break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>Calls a public method on the scene's live object of that type, as a tapped button
	/// does; a static member of the type answers too, and a message a native plug-in sends by name
	/// reaches a private one, as UnitySendMessage does.</summary>
	public static object Call(string target, params string[] args)
	{
		int dot = target.LastIndexOf('.');
		var type = Type.GetType(target.Substring(0, dot) + ", Game") ?? Type.GetType(target.Substring(0, dot) + ", Stubs");
		if (type == null) throw new ArgumentException("no type " + target.Substring(0, dot));
		var name = target.Substring(dot + 1);
		var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= args.Length
				&& m.GetParameters().Count(p => !p.IsOptional) <= args.Length)
			?? type.GetProperty(name, flags)?.GetGetMethod()
			?? Engine.Method(type, name, args.Length);
		if (method == null) throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
		object instance = null;
		if (!method.IsStatic)
		{
			var live = UnityEngine.Object.FindObjectsOfType<UnityEngine.Object>().Where(type.IsInstanceOfType).ToArray();
			instance = live.FirstOrDefault() ?? Engine.AllObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);
			if (instance == null) throw new ArgumentException("no live " + type.Name + " in the scene");
		}
		// A button wired to the method is pressed, so every listener of its press runs, as a tap does.
		var button = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().FirstOrDefault(b => instance != null && b.onClick.Calls(instance, method));
		if (button != null)
		{
			button.onClick.Invoke();
			Engine.Flush();
			return null;
		}
		var parameters = method.GetParameters();
		var values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : Type.Missing).ToArray();
		var result = method.Invoke(instance, values);
		Engine.Flush();
		return result;
	}

	static object Parse(string text, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, text);
		return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}
}

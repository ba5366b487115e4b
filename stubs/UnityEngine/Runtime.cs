// Stand-in for Unity's runtime services: Time, Application, Screen, Input, Debug, PlayerPrefs
// (a real store in a file), Resources (files shipped under 002_k/Resources, prefabs the host
// registered, blank placeholders for missing art), ScriptableObject, TextAsset and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float _timeScale = 1;
		internal static bool inFixedStep;
		public static float time { get; private set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
		static float scaledDelta;
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0, value); } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			scaledDelta = dt * _timeScale;
			time += scaledDelta;
		}

		internal static void Reset()
		{
			_timeScale = 1; time = 0; scaledDelta = 0; unscaledTime = 0; unscaledDeltaTime = 0; frameCount = 0;
			fixedDeltaTime = Engine.FrameTime; inFixedStep = false;
		}
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23,
		Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41
	}

	public static class Application
	{
		/// <summary>Set by the host's editor option.</summary>
		public static bool isEditor { get; set; }
		/// <summary>
		/// Always true here; Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>The data folder: PERSISTENT_DATA_PATH when set, else a folder in the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racer-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		/// <summary>Every URL the game asked to open (no browser here).</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>Raised once Quit has saved the prefs; the host ends on it.</summary>
		public static event Action quitting;
		/// <summary>
		/// Always saves and raises quitting; Unity ignores Quit in the editor.
		/// </summary>
		public static void Quit() { PlayerPrefs.Save(); if (quitting != null) quitting(); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; set; } = 0;
		public static int sleepTimeout { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	/// <summary>The keys the host presses (the phone's back button is Escape): a key reads as
	/// pressed during the next frame only.</summary>
	public static class Input
	{
		internal static KeyCode pressed;
		static int pressedFrame;

		public static void PressKey(KeyCode key) { pressed = key; pressedFrame = Time.frameCount + 1; }
		public static bool GetKeyDown(KeyCode key) { return key == pressed && Time.frameCount == pressedFrame; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; set; }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.Log(e); }
		/// <summary>
		/// Draws nothing here; Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	/// <summary>A real key-value store, saved as JSON in Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, JsonElement> Store
		{
			get
			{
				if (store != null) return store;
				store = File.Exists(FilePath)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
					: new Dictionary<string, JsonElement>();
				AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
				return store;
			}
		}
		static void Set(string key, object value) { Store[key] = JsonSerializer.SerializeToElement(value); }
		static bool Get(string key, JsonValueKind kind, out JsonElement e) { return Store.TryGetValue(key, out e) && e.ValueKind == kind; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, (double)value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement e; int i;
			return Get(key, JsonValueKind.Number, out e) && e.TryGetInt32(out i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			JsonElement e;
			return Get(key, JsonValueKind.Number, out e) ? (float)e.GetDouble() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return Get(key, JsonValueKind.String, out e) ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }
		public static void Save()
		{
			if (store == null) return;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
		}
		/// <summary>Host: forget the loaded store, so the next read comes from the file (a new start).</summary>
		public static void Reload() { store = null; }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Builds the object through Activator, so Awake and OnEnable are not called as Unity calls
		/// them.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		public TextAsset(byte[] bytes) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString(bytes); }
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		/// <summary>The shipped Resources folder (copied beside the program).</summary>
		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Engine.Asset(path) ?? LoadFile(path); }

		/// <summary>
		/// A type with no registered asset and no file gets a blank placeholder named after the
		/// path and cached per type and path, where Unity returns null; GameObject and component
		/// types still give null, and TextAsset and Object fall back to a shipped file.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			var asset = Engine.Asset(path) as T;
			if (asset != null) return asset;
			if (typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object)) return LoadFile(path) as T;
			if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T))) return null;
			Object p;
			var key = typeof(T).Name + ":" + path;
			if (!placeholders.TryGetValue(key, out p))
			{
				p = (Object)Activator.CreateInstance(typeof(T), true);
				p.name = Path.GetFileName(path);
				placeholders[key] = p;
			}
			return (T)p;
		}

		static TextAsset LoadFile(string path)
		{
			var dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			if (!Directory.Exists(dir)) return null;
			var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			var asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	/// <summary>A coroutine yield that waits until the condition holds (checked each frame).</summary>
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type0, type1;
		public RequireComponent(Type type) { type0 = type; }
		public RequireComponent(Type type, Type type2) { type0 = type; type1 = type2; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public Scene(string name) { this.name = name; }
		public string name { get; }
		/// <summary>The scene's place in the host's registry (the build's scene list).</summary>
		public int buildIndex { get { return Engine.SceneIndex(name); } }
	}
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene(Engine.currentScene); }
		internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single); }
		internal static void Reset() { sceneLoaded = null; }
	}
}

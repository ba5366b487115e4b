// Stand-in for the Unity player loop. Not a Unity type: the host (Player, tests) drives the engine
// through it. It runs the lifecycle messages, the fixed-step frame loop (1/60 s a frame),
// coroutines, Invoke, deferred Destroy, Instantiate, and the scene and prefab registries that
// stand in for the scene and prefab files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> assetBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferDepth, assetDepth;
		static string pendingScene;
		static float fixedAccumulator;
		internal static string currentScene = "";
		internal static bool inFrame;
		/// <summary>Every exception a message, coroutine or invoke threw (Unity logs and goes on).</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		/// <summary>Runs after the FixedUpdate messages of each fixed step: the physics stand-in.</summary>
		public static event Action<float> physicsStep;

		public class Invocation { public string method; public float due, repeat; }

		// ---- host API ----
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }
		internal static int SceneIndex(string name) { return scenes.Keys.ToList().IndexOf(name); }
		/// <summary>Registers a prefab (or other asset) that Resources.Load returns; built on first use.</summary>
		public static void RegisterAsset(string path, Func<Object> build) { assetBuilders[path] = build; assets.Remove(path); }
		/// <summary>Builds objects that stay templates: no lifecycle runs on them.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			assetDepth++;
			try { var go = new GameObject(name); build(go); return go; }
			finally { assetDepth--; }
		}
		internal static Object Asset(string path)
		{
			if (assets.TryGetValue(path, out var a)) return a;
			if (!assetBuilders.TryGetValue(path, out var b)) return null;
			assetDepth++;
			try { return assets[path] = b(); }
			finally { assetDepth--; }
		}

		/// <summary>Drops every object, scene and stored state: a fresh engine (tests).</summary>
		public static void Reset()
		{
			foreach (var go in live.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			live.Clear(); pending.Clear(); routines.Clear(); destroys.Clear(); errors.Clear();
			assets.Clear();
			deferDepth = 0; pendingScene = null; currentScene = ""; fixedAccumulator = 0; inFrame = false;
			Time.Reset();
			Input.pressed = KeyCode.None;
			Random.InitState(Environment.TickCount);
			Physics2D.Reset();
			SceneManager.Reset();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			inFrame = true;
			try
			{
				Time.Advance(FrameTime);
				RunStarts();
				fixedAccumulator += Time.deltaTime;
				int steps = 0;
				// The catch-up loop here stops after 8 fixed steps and then throws the rest of the
				// accumulated time away. Unity caps the catch-up by Time.maximumDeltaTime instead,
				// not by a count of steps. At the fixed 1/60 s frame with a fixed step of 0.02 s,
				// the loop runs 0 or 1 steps a frame.
				while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && steps++ < 8)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.inFixedStep = true;
					Broadcast("FixedUpdate");
					try { physicsStep?.Invoke(Time.fixedDeltaTime); } catch (Exception e) { Log(e); }
					Time.inFixedStep = false;
				}
				if (steps >= 8) fixedAccumulator = 0;
				Broadcast("Update");
				RunInvokes();
				RunRoutines();
				Broadcast("LateUpdate");
				RunDestroys();
			}
			finally { inFrame = false; }
			Flush();
		}

		/// <summary>Does what Unity leaves to the end of a frame when a call came from outside one:
		/// destroys due now and a scene load asked for.</summary>
		public static void Flush()
		{
			if (inFrame) return;
			RunDestroys();
			while (pendingScene != null)
			{
				var name = pendingScene;
				pendingScene = null;
				LoadNow(name);
			}
		}

		// ---- scenes ----
		internal static void RequestScene(string name) { pendingScene = name; if (!inFrame) Flush(); }

		static void LoadNow(string name)
		{
			foreach (var go in live.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(go);
			RunDestroys();
			Action build;
			// By this point the old scene's root objects are already destroyed, so an unknown name
			// leaves an empty scene. Unity logs an error and keeps the current scene as it was.
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not built yet.");
				return;
			}
			currentScene = name;
			Defer(build);
			SceneManager.Loaded(name);
		}

		// ---- lifecycle ----
		/// <summary>Every object in the scene and kept across loads, active or not.</summary>
		public static IEnumerable<GameObject> AllObjects() { return LiveObjects(); }
		internal static IEnumerable<GameObject> LiveObjects() { return live.Where(g => !g.destroyed).ToArray(); }

		internal static void Register(GameObject go)
		{
			if (assetDepth > 0) { go.isAsset = true; return; }
			live.Add(go);
			if (deferDepth > 0) pending.Add(go);
			else go.awakened = true;
		}

		/// <summary>Runs build with Awake/OnEnable held back, then wakes what it made, as a scene
		/// load or Instantiate does once every reference is in place.</summary>
		public static void Defer(Action build)
		{
			deferDepth++;
			try { build(); }
			finally
			{
				if (--deferDepth == 0)
				{
					var made = pending.ToArray();
					pending.Clear();
					foreach (var go in made) go.awakened = true;
					foreach (var go in made) if (go.activeInHierarchy) Wake(go);
				}
			}
		}

		static bool Held(GameObject go) { return go.isAsset || !go.awakened; }

		internal static void Added(Component c)
		{
			var go = c.gameObject;
			if (Held(go) || !go.activeInHierarchy) return;
			WakeComponent(c);
		}

		static void Wake(GameObject go)
		{
			foreach (var c in go.components.ToArray()) if (!go.destroyed && go.activeInHierarchy) WakeComponent(c);
		}

		static void WakeComponent(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Message(c, "Awake", null);
			}
			var b = c as Behaviour;
			if (b != null && b.enabled && !c.onEnabled && c.gameObject.activeInHierarchy)
			{
				c.onEnabled = true;
				if (c is MonoBehaviour) Message(c, "OnEnable", null);
			}
		}

		static void Sleep(Component c)
		{
			if (!c.onEnabled) return;
			c.onEnabled = false;
			if (c is MonoBehaviour) Message(c, "OnDisable", null);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (Held(go)) return;
			bool now = go.activeInHierarchy;
			if (was == now) return;
			foreach (var g in Tree(go))
			{
				// the object switched itself is inactive now: it still goes to sleep
				if (g.destroyed || (g != go && !g.activeSelf) || Held(g)) continue;
				if (now && g.activeInHierarchy) Wake(g);
				else if (!now)
				{
					foreach (var c in g.components.ToArray()) Sleep(c);
					foreach (var m in g.components.OfType<MonoBehaviour>()) m.StopAllCoroutines();
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (Held(b.gameObject) || !b.gameObject.activeInHierarchy || !b.awoken) return;
			if (b.enabled) WakeComponent(b);
			else Sleep(b);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (var t in go.transform.children.ToArray())
				foreach (var g in Tree(t.gameObject)) yield return g;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return live.Where(g => !g.destroyed && g.awakened && g.activeInHierarchy).ToArray()
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}

		static void RunStarts()
		{
			foreach (var m in Running().Where(m => !m.started && m.onEnabled).ToArray())
			{
				if (m.started || !m.isActiveAndEnabled || m.destroyed) continue;
				m.started = true;
				var r = Message(m, "Start", null) as IEnumerator;
				if (r != null) m.StartCoroutine(r);
			}
		}

		static void Broadcast(string message)
		{
			foreach (var m in Running().ToArray())
				if (m.started && m.isActiveAndEnabled && !m.destroyed) Message(m, message, null);
		}

		/// <summary>Calls a message by name (private ones and base classes' too), as Unity does.</summary>
		public static object Message(Component c, string name, object arg)
		{
			var m = Method(c.GetType(), name, arg == null ? 0 : 1);
			if (m == null && arg != null) m = Method(c.GetType(), name, 0);
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Log(e.InnerException); return null; }
		}

		public static MethodInfo Method(Type type, string name, int args)
		{
			var key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
			return methods[key] = found;
		}

		internal static void Log(Exception e)
		{
			errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			var due = destroys.Where(d => d.Value <= Time.time + 1e-5f).ToArray();
			foreach (var d in due) destroys.Remove(d);
			foreach (var d in due) DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (var c in go.components.ToArray()) EndComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				live.Remove(go);
				return;
			}
			var comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				EndComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			// Destroying a Transform reaches this line and only marks it destroyed, while its
			// object stays live. Unity refuses to destroy a Transform, logs an error and changes
			// nothing.
			obj.destroyed = true;
		}

		static void EndComponent(Component c)
		{
			if (c.destroyed) return;
			Sleep(c);
			var m = c as MonoBehaviour;
			if (m != null)
			{
				m.StopAllCoroutines();
				m.invokes.Clear();
				if (c.awoken) Message(c, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			if (routine == null) { co.done = true; return co; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("No coroutine starts on '" + owner.name + "': it is switched off.");
				co.done = true;
				return co;
			}
			owner.coroutines.Add(co);
			routines.Add(co);
			Step(co);
			return co;
		}

		static void RunRoutines()
		{
			foreach (var co in routines.ToArray())
			{
				if (co.done || co.owner.destroyed) { End(co); continue; }
				if (Ready(co)) Step(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			var w = co.waitFor;
			if (w == null) return co.frame < Time.frameCount;
			if (w is WaitForSeconds) return Time.time + 1e-5f >= co.until;
			if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup + 1e-5f >= co.until;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			return co.frame < Time.frameCount;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more || co.done) { End(co); return; }
			var w = co.routine.Current;
			if (w is IEnumerator && !(w is CustomYieldInstruction)) w = co.owner.StartCoroutine((IEnumerator)w);
			co.waitFor = w;
			co.frame = Time.frameCount;
			if (w is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)w).seconds;
			if (w is WaitForSecondsRealtime) co.until = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)w).waitTime;
		}

		static void End(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
			co.owner.coroutines.Remove(co);
		}

		// ---- invoke ----
		internal static void AddInvoke(MonoBehaviour m, string method, float time, float repeat)
		{
			m.invokes.Add(new Invocation { method = method, due = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (var m in live.Where(g => !g.destroyed).ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()))
			{
				foreach (var i in m.invokes.ToArray())
				{
					if (m.destroyed || Time.time + 1e-5f < i.due || !m.invokes.Contains(i)) continue;
					if (i.repeat > 0) i.due += i.repeat;
					else m.invokes.Remove(i);
					Message(m, i.method, null);
				}
			}
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("Instantiate was given no object to copy.");
			var source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CopyAsset(original);
			var map = new Dictionary<object, object>();
			GameObject root = null;
			Defer(() =>
			{
				root = CopyTree(source, map);
				root.name = source.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (parent != null) root.transform.SetParent(parent, false);
			});
			return map[original] as Object;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var copy = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.layer = src.layer;
			copy.tag = src.tag;
			copy.activeSelfValue = src.activeSelf;
			var t = copy.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (src.transform is RectTransform) ((RectTransform)t).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				map[c] = cc;
			}
			foreach (var child in src.transform.children)
			{
				var cg = CopyTree(child.gameObject, map);
				cg.transform.SetParent(t, false);
			}
			return copy;
		}

		static Object CopyAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, new Dictionary<object, object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
			{
				bool engineSide = t.Assembly == typeof(Engine).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineSide && !Serialized(f)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value;
					if (CopyValue(f.GetValue(src), map, engineSide, out value)) f.SetValue(dst, value);
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool CopyValue(object v, Dictionary<object, object> map, bool engineSide, out object copy)
		{
			copy = v;
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
			object mapped;
			if (v is Object) { if (map.TryGetValue(v, out mapped)) copy = mapped; return true; }
			var type = v.GetType();
			if (type.IsValueType) return true;
			if (map.TryGetValue(v, out mapped)) { copy = mapped; return true; }
			if (v is Array)
			{
				var a = (Array)v;
				var na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), map, engineSide, out e); na.SetValue(e, i); }
				copy = na;
				return true;
			}
			if (v is IList && type.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) { object ce; CopyValue(e, map, engineSide, out ce); nl.Add(ce); }
				copy = nl;
				return true;
			}
			// Dictionary fields are copied here as a new dictionary holding the same keys. Unity's
			// serializer does not copy dictionaries, so in Unity a clone keeps whatever its own
			// field initializer made.
			if (v is IDictionary && type.IsGenericType)
			{
				var nd = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)v) { object ce; CopyValue(e.Value, map, engineSide, out ce); nd[e.Key] = ce; }
				copy = nd;
				return true;
			}
			if (!type.IsSerializable) return engineSide;
			var n = Activator.CreateInstance(type, true);
			// A plain serializable object reached twice is copied once, and both copies point at
			// it, because the map remembers it. Unity's serializer writes such objects inline, so
			// each field gets a separate copy.
			map[v] = n;
			CopyFields(v, n, map);
			copy = n;
			return true;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitFor;
		internal float until;
		internal int frame;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		/// <summary>
		/// keepWaiting is always false in this stub, so checking it by hand ends the wait at once.
		/// The real-time wait is kept by Engine.Ready, which compares realtimeSinceStartup against
		/// the time set in Step. In Unity, keepWaiting stays true until the wait time has passed.
		/// </summary>
		public override bool keepWaiting { get { return false; } }
	}
}

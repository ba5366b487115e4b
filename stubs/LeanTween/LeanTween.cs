// Stand-in for the LeanTween plug-in: tweens run on the engine's frame loop, driven by a hidden
// object kept across scene loads. Each one waits its delay, then sets its target every update
// (scaled time, or real time with setUseEstimatedTime), and calls back on update and on completion.
// A tween starts on the update after the frame it was made in; a duration of 0 ends there.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	linear, easeInQuad, easeOutQuad, easeOutCubic, easeOutQuint, easeInOutQuart, easeInOutSine, easeInExpo,
	easeOutBounce, easeOutElastic
}

public class LTDescr
{
	static int lastId;
	internal readonly GameObject target;
	internal readonly float time;
	internal readonly int frame = Time.frameCount;
	/// <summary>Runs when the delay is over: reads the start value and returns what sets the eased ratio.</summary>
	internal Func<Action<float>> begin;
	internal Action<float> apply;
	internal float delay, passed, ratio;
	internal bool estimated;
	internal LeanTweenType ease;
	internal Action onComplete;
	internal Action<float> onUpdateFloat;
	internal Action<Vector3> onUpdateVector3;

	internal LTDescr(GameObject target, float time) { this.target = target; this.time = time; }

	public int id { get; } = ++lastId;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setEaseOutCubic() { return setEase(LeanTweenType.easeOutCubic); }
	public LTDescr setEaseOutQuint() { return setEase(LeanTweenType.easeOutQuint); }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	/// <summary>True: the tween runs on real time, so it goes on while Time.timeScale is 0.</summary>
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { estimated = useEstimatedTime; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return this; }
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Runner runner;

	sealed class Runner : MonoBehaviour
	{
		void Update() { Step(); }
	}

	static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
	{
		if (!runner)
		{
			tweens.Clear();
			var go = new GameObject("LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		var d = new LTDescr(target, time) { begin = begin };
		// This stub has no cap on how many tweens run at once. LeanTween is set up for a fixed
		// maximum (400 unless init is given another) and logs an error once that many are running.
		tweens.Add(d);
		return d;
	}

	static void Step()
	{
		foreach (var d in tweens.ToArray())
		{
			if (!tweens.Contains(d) || d.frame == Time.frameCount) continue;
			if (!d.target) { tweens.Remove(d); continue; }
			d.passed += d.estimated ? Time.unscaledDeltaTime : Time.deltaTime;
			if (d.passed < d.delay) continue;
			try
			{
				if (d.apply == null) d.apply = d.begin();
				d.ratio = d.time <= 0 ? 1 : Mathf.Clamp01((d.passed - d.delay) / d.time);
				d.apply(Ease(d.ease, d.ratio));
				if (d.ratio < 1) continue;
				tweens.Remove(d);
				d.onComplete?.Invoke();
			}
			catch (Exception e)
			{
				tweens.Remove(d);
				Debug.LogException(e);
			}
		}
	}

	static float Ease(LeanTweenType type, float t)
	{
		const float Pi = Mathf.PI;
		switch (type)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case LeanTweenType.easeOutCubic: return 1 - Mathf.Pow(1 - t, 3);
			case LeanTweenType.easeOutQuint: return 1 - Mathf.Pow(1 - t, 5);
			case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8 * Mathf.Pow(t, 4) : 1 - 8 * Mathf.Pow(1 - t, 4);
			case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(Pi * t)) / 2;
			case LeanTweenType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
			case LeanTweenType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			case LeanTweenType.easeOutElastic:
				return t <= 0 || t >= 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * (2 * Pi / 3)) + 1;
			default: return t;
		}
	}

	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	// ---- transforms ----
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Add(gameObject, time, () => { var from = t.position; return e => t.position = Lerp(from, to, e); });
	}
	/// <summary>A 2D target keeps the object's z.</summary>
	public static LTDescr move(GameObject gameObject, Vector2 to, float time)
	{
		return move(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time);
	}
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Add(gameObject, time, () => { var from = t.localPosition; return e => t.localPosition = Lerp(from, to, e); });
	}
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return MoveLocal(gameObject, 0, to, time); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return MoveLocal(gameObject, 1, to, time); }
	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return MoveLocal(gameObject, 2, to, time); }
	static LTDescr MoveLocal(GameObject gameObject, int axis, float to, float time)
	{
		var t = gameObject.transform;
		return Add(gameObject, time, () =>
		{
			var p = t.localPosition;
			var from = axis == 0 ? p.x : axis == 1 ? p.y : p.z;
			return e =>
			{
				p = t.localPosition;
				if (axis == 0) p.x = Lerp(from, to, e); else if (axis == 1) p.y = Lerp(from, to, e); else p.z = Lerp(from, to, e);
				t.localPosition = p;
			};
		});
	}
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Add(gameObject, time, () => { var from = t.localScale; return e => t.localScale = Lerp(from, to, e); });
	}
	/// <summary>Fades the colour of the UI graphic on the rect's object.</summary>
	public static LTDescr color(RectTransform rectTrans, Color to, float time)
	{
		return Add(rectTrans.gameObject, time, () =>
		{
			var g = rectTrans.GetComponent<Graphic>();
			var from = g.color;
			return e => g.color = new Color(Lerp(from.r, to.r, e), Lerp(from.g, to.g, e), Lerp(from.b, to.b, e), Lerp(from.a, to.a, e));
		});
	}

	// ---- values ----
	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		LTDescr d = null;
		d = Add(gameObject, time, () => e => d.onUpdateFloat?.Invoke(Lerp(from, to, e)));
		return d;
	}
	public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
	{
		LTDescr d = null;
		d = Add(gameObject, time, () => e => d.onUpdateVector3?.Invoke(Lerp(from, to, e)));
		return d;
	}
	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
	}
	/// <summary>The callback gets the value and the share of the duration passed.</summary>
	public static LTDescr value(GameObject gameObject, Action<float, float> callOnUpdate, float from, float to, float time)
	{
		LTDescr d = null;
		d = Add(gameObject, time, () => e => callOnUpdate(Lerp(from, to, e), d.ratio));
		return d;
	}

	// ---- cancel ----
	public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => d.target == gameObject); }
	/// <summary>Ids start at 1, so cancel(0) does nothing.</summary>
	public static void cancel(int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId); }
}

public static class LeanTweenExt
{
	public static LTDescr LeanScale(this GameObject gameObject, Vector3 to, float time) { return LeanTween.scale(gameObject, to, time); }
}

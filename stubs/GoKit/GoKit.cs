// Stand-in for GoKit (prime31), old API: tweens of properties named by string (set by reflection), chains and flows, driven each frame by the Go runner.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum EaseType { Linear, QuadInOut, SineOut, BackOut, ElasticOut }

public enum ShakeType { Position }

/// <summary>The runner: one hidden DontDestroyOnLoad object advancing every added tween by Time.deltaTime.</summary>
public class Go : MonoBehaviour
{
	static Go instance;
	static readonly List<AbstractTween> tweens = new List<AbstractTween>();

	/// <summary>
	/// Tweens advance only here in Update, by Time.deltaTime. Real GoKit can also run a tween in
	/// LateUpdate, in FixedUpdate or in unscaled time, and scales it by its own timeScale; this
	/// stub does none of that.
	/// </summary>
	void Update()
	{
		foreach (var tween in tweens.ToArray())
		{
			if (tween.isComplete || !tweens.Contains(tween)) continue;
			tween.time += Time.deltaTime;
			if (!tween.SetTime(tween.time)) continue;
			tween.isComplete = true;
			if (tween.autoRemoveOnComplete || tween.killed) tweens.Remove(tween);
		}
	}

	public static Tween to(object target, float duration, TweenConfig config)
	{
		var tween = new Tween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractTween tween)
	{
		if (instance == null)
		{
			tweens.Clear();
			var go = new GameObject("[Go]");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	internal static void remove(AbstractTween tween)
	{
		tweens.Remove(tween);
	}

	/// <summary>Removes (without completion callbacks) every tween, chain or flow that moves this target.</summary>
	public static void killAllTweensWithTarget(object target)
	{
		foreach (var tween in tweens.ToArray())
			if (tween.HasTarget(target)) tween.destroy();
	}
}

public abstract class AbstractTween
{
	internal float time;
	internal bool isComplete, killed;
	public bool autoRemoveOnComplete { get; set; } = true;

	/// <summary>Shows the state at this time since the start; returns true when finished.</summary>
	internal abstract bool SetTime(float t);
	internal abstract bool HasTarget(object target);
	internal abstract float TotalDuration { get; }

	public void play()
	{
		Go.addTween(this);
	}

	public void destroy()
	{
		killed = true;
		Go.remove(this);
	}
}

/// <summary>
/// Every tween here plays exactly once. Real GoKit lets the config set a number of iterations and a
/// loop type so a tween can repeat; this stub offers no such setting.
/// </summary>
public class Tween : AbstractTween
{
	readonly object target;
	readonly float duration;
	readonly TweenConfig config;
	readonly Action<AbstractTween> onComplete;
	bool started;
	int frame;

	public EaseType easeType { get; set; }

	public Tween(object target, float duration, TweenConfig config, Action<AbstractTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		this.onComplete = onComplete;
		easeType = config.easeType;
	}

	public Tween setAutoRemoveOnComplete(bool autoRemove)
	{
		autoRemoveOnComplete = autoRemove;
		return this;
	}

	internal override float TotalDuration { get { return config.delay + duration; } }

	internal override bool HasTarget(object other)
	{
		return ReferenceEquals(target, other);
	}

	internal override bool SetTime(float t)
	{
		if (killed || (target is UnityEngine.Object uo && uo == null)) { killed = true; return true; }
		if (t < config.delay) return false;
		if (!started)
		{
			started = true;
			foreach (var prop in config.properties) prop.Start(target, config.isFrom);
		}
		float p = duration <= 0f ? 1f : Math.Min(1f, (t - config.delay) / duration);
		float e = Ease(easeType, p);
		frame++;
		foreach (var prop in config.properties) prop.Apply(target, e, p, frame);
		if (p < 1f) return false;
		if (onComplete != null) onComplete(this);
		return true;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.QuadInOut: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.SineOut: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.BackOut: { float u = t - 1f; return 1f + 2.70158f * u * u * u + 1.70158f * u * u; }
			case EaseType.ElasticOut:
				if (t <= 0f || t >= 1f) return t;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
			default: return t;
		}
	}
}

/// <summary>Tweens placed on a timeline; each starts (reads its start values) when its time comes.</summary>
public abstract class AbstractTweenCollection : AbstractTween
{
	readonly List<KeyValuePair<float, AbstractTween>> items = new List<KeyValuePair<float, AbstractTween>>();
	readonly HashSet<AbstractTween> done = new HashSet<AbstractTween>();

	internal void Insert(float start, AbstractTween tween)
	{
		int i = items.Count;
		while (i > 0 && items[i - 1].Key > start) i--;
		items.Insert(i, new KeyValuePair<float, AbstractTween>(start, tween));
	}

	internal override float TotalDuration
	{
		get { float end = 0f; foreach (var item in items) end = Math.Max(end, item.Key + item.Value.TotalDuration); return end; }
	}

	internal override bool HasTarget(object target)
	{
		foreach (var item in items) if (item.Value.HasTarget(target)) return true;
		return false;
	}

	internal override bool SetTime(float t)
	{
		if (killed) return true;
		foreach (var item in items)
			if (!done.Contains(item.Value) && t >= item.Key && item.Value.SetTime(t - item.Key)) done.Add(item.Value);
		return done.Count == items.Count;
	}
}

public class TweenChain : AbstractTweenCollection
{
	public TweenChain append(AbstractTween tween)
	{
		Insert(TotalDuration, tween);
		return this;
	}
}

public class TweenFlow : AbstractTweenCollection
{
	public TweenFlow insert(float startTime, AbstractTween tween)
	{
		Insert(startTime, tween);
		return this;
	}
}

public class TweenConfig
{
	internal readonly List<TweenProperty> properties = new List<TweenProperty>();
	internal float delay;
	internal bool isFrom;
	internal EaseType easeType;

	public TweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty(propertyName, endValue, isRelative));
		return this;
	}

	public TweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty(propertyName, endValue, isRelative));
		return this;
	}

	public TweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty("localEulerAngles", endValue, isRelative));
		return this;
	}

	public TweenConfig scale(float endValue, bool isRelative = false)
	{
		return scale(Vector3.one * endValue, isRelative);
	}

	internal TweenConfig scale(Vector3 endValue, bool isRelative)
	{
		properties.Add(new TweenProperty("localScale", endValue, isRelative));
		return this;
	}

	/// <summary>Jolts the position by up to the magnitude on each axis every frameMod frames, dying away, then puts it back.</summary>
	public TweenConfig shake(Vector3 shakeMagnitude, ShakeType shakeType = ShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		properties.Add(new TweenProperty(useLocalProperties ? "localPosition" : "position", shakeMagnitude, false) { shakeFrameMod = Math.Max(1, frameMod) });
		return this;
	}

	public TweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public TweenConfig setEaseType(EaseType type)
	{
		easeType = type;
		return this;
	}

	/// <summary>The given values become the start, and the target's current values the end.</summary>
	public TweenConfig setIsFrom()
	{
		isFrom = true;
		return this;
	}
}

/// <summary>One named property or field of the target (Vector2, Vector3, Color) moved by reflection.</summary>
internal class TweenProperty
{
	readonly string name;
	readonly object value;
	readonly bool isRelative;
	internal int shakeFrameMod;
	PropertyInfo property;
	FieldInfo field;
	object from, to;

	internal TweenProperty(string name, object value, bool isRelative)
	{
		this.name = name;
		this.value = value;
		this.isRelative = isRelative;
	}

	internal void Start(object target, bool isFrom)
	{
		const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null && property == null && field == null; t = t.BaseType)
		{
			property = t.GetProperty(name, flags);
			if (property == null) field = t.GetField(name, flags);
		}
		if (property == null && field == null) throw new ArgumentException("GoKit: " + target.GetType().Name + " has no property " + name);
		object current = property != null ? property.GetValue(target) : field.GetValue(target);
		object given = isRelative ? Lerp(current, value, 1f, true) : value;
		if (shakeFrameMod > 0) { from = to = current; return; }
		from = isFrom ? given : current;
		to = isFrom ? current : given;
		Set(target, from);
	}

	internal void Apply(object target, float e, float p, int frame)
	{
		if (shakeFrameMod > 0)
		{
			Vector3 origin = (Vector3)from, magnitude = (Vector3)value;
			if (p >= 1f) Set(target, origin);
			else if (frame % shakeFrameMod == 0)
				Set(target, origin + new Vector3(UnityEngine.Random.Range(-1f, 1f) * magnitude.x, UnityEngine.Random.Range(-1f, 1f) * magnitude.y,
					UnityEngine.Random.Range(-1f, 1f) * magnitude.z) * (1f - p));
			return;
		}
		Set(target, Lerp(from, to, e, false));
	}

	void Set(object target, object v)
	{
		if (property != null) property.SetValue(target, v);
		else field.SetValue(target, v);
	}

	/// <summary>a + (b - a) * e, or a + b when adding.</summary>
	static object Lerp(object a, object b, float e, bool add)
	{
		if (a is Vector2 a2) { Vector2 b2 = (Vector2)b; return add ? a2 + b2 : a2 + (b2 - a2) * e; }
		if (a is Vector3 a3) { Vector3 b3 = (Vector3)b; return add ? a3 + b3 : a3 + (b3 - a3) * e; }
		Color ac = (Color)a, bc = (Color)b;
		if (add) return ac + bc;
		return new Color(ac.r + (bc.r - ac.r) * e, ac.g + (bc.g - ac.g) * e, ac.b + (bc.b - ac.b) * e, ac.a + (bc.a - ac.a) * e);
	}
}

public static class GoKitTweenExtensions
{
	/// <summary>Scales the transform from the given scale to its current one.</summary>
	public static Tween scaleFrom(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new TweenConfig().scale(endValue, isRelative).setIsFrom());
	}
}

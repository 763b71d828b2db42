// Stand-in for DOTween (Demigiant): real tweens that a hidden runner advances each frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	/// <summary>The hidden runner: lives on a DontDestroyOnLoad object made on first use.</summary>
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Advance(Time.deltaTime);
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// This stub has only four of DOTween's Ease values, so a SetEase with any other name will not
	/// compile here, unlike the real library, which defines many more.
	/// </summary>
	public enum Ease { Linear, OutQuad, OutBack, OutElastic }

	/// <summary>
	/// Fast is the only RotateMode here, whereas DOTween also offers FastBeyond360, WorldAxisAdd
	/// and LocalAxisAdd. DORotate and DOLocalRotate in this stub ignore the mode and always slerp
	/// the shortest way.
	/// </summary>
	public enum RotateMode { Fast }

	public abstract class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool paused, started, killed;

		internal abstract void Startup();
		internal abstract void Apply(float eased);

		/// <summary>Moves the tween on by dt; returns true when it is over (completed or its target is gone).</summary>
		internal bool Step(float dt)
		{
			if (killed) return true;
			if (target is UnityEngine.Object uo && uo == null) { killed = true; return true; }
			if (paused) return false;
			if (!started) { started = true; Startup(); }
			elapsed += dt;
			float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			Apply(Evaluate(ease, t));
			if (t < 1f) return false;
			killed = true;
			if (onComplete != null) onComplete();
			return true;
		}

		internal static float Evaluate(Ease ease, float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutBack: { float u = t - 1f; return 1f + c3 * u * u * u + c1 * u * u; }
				case Ease.OutElastic:
					if (t <= 0f || t >= 1f) return t;
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
				default: return 1f - (1f - t) * (1f - t);
			}
		}
	}

	/// <summary>A tween of one value: the start is read when the tween first runs.</summary>
	public class Tweener : Tween
	{
		readonly Action startup;
		readonly Action<float> apply;

		internal Tweener(object target, float duration, Action startup, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.startup = startup;
			this.apply = apply;
			DOTween.Add(this);
		}

		internal override void Startup() { startup(); }
		internal override void Apply(float eased) { apply(eased); }
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		internal static void Add(Tween tween)
		{
			if (runner == null)
			{
				tweens.Clear();
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(tween);
		}

		internal static void Advance(float dt)
		{
			foreach (var tween in tweens.ToArray())
				if (tween.Step(dt)) tweens.Remove(tween);
		}

		internal static List<Tween> All { get { return tweens; } }

		/// <summary>Kills every tween; with complete, each first jumps to its end and fires OnComplete.</summary>
		public static int KillAll(bool complete = false)
		{
			var all = tweens.ToArray();
			tweens.Clear();
			foreach (var tween in all)
			{
				if (complete && !tween.killed)
				{
					tween.paused = false;
					tween.Step(float.MaxValue);
				}
				tween.killed = true;
			}
			return all.Length;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float e, bool snapping)
		{
			Vector3 v = a + (b - a) * e;
			return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.position, e => target.position = Lerp(from, endValue, e, snapping));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.localPosition, e => target.localPosition = Lerp(from, endValue, e, snapping));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.localPosition.y, e =>
			{
				Vector3 p = target.localPosition;
				float y = from + (endValue - from) * e;
				target.localPosition = new Vector3(p.x, snapping ? Mathf.Round(y) : y, p.z);
			});
		}

		/// <summary>Fast mode turns the shortest way from the current rotation to the end one.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.Euler(endValue);
			return new Tweener(target, duration, () => from = target.rotation, e => target.rotation = Quaternion.Slerp(from, to, e));
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.Euler(endValue);
			return new Tweener(target, duration, () => from = target.localRotation, e => target.localRotation = Quaternion.Slerp(from, to, e));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.localScale, e => target.localScale = Lerp(from, endValue, e, false));
		}

		/// <summary>Kills the tweens of this target, with no OnComplete; returns how many.</summary>
		public static int DOKill(this Component target)
		{
			// This stub's DOKill has no complete argument, unlike DOTween's, which can first jump
			// each tween to its end.
			int count = 0;
			foreach (var tween in DOTween.All.ToArray())
				if (ReferenceEquals(tween.target, target)) { tween.killed = true; DOTween.All.Remove(tween); count++; }
			return count;
		}
	}

	public static class ShortcutExtensions46
	{
		static Tweener ColorTween(UnityEngine.UI.Graphic target, Color endValue, float duration)
		{
			Color from = Color.white;
			return new Tweener(target, duration, () => from = target.color, e => target.color = new Color(
				from.r + (endValue.r - from.r) * e, from.g + (endValue.g - from.g) * e,
				from.b + (endValue.b - from.b) * e, from.a + (endValue.a - from.a) * e));
		}

		public static Tweener DOColor(this UnityEngine.UI.Image target, Color endValue, float duration)
		{
			return ColorTween(target, endValue, duration);
		}

		public static Tweener DOColor(this UnityEngine.UI.Text target, Color endValue, float duration)
		{
			return ColorTween(target, endValue, duration);
		}
	}
}

// Stand-in for DOTween (DG.Tweening): the static entry point (To, Sequence), the delegates, Ease, LoopType
// and the easing curves. The engine's frame loop drives every live tween through Tick; Reset calls Clear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>OutQuad is DOTween's default ease.</summary>
	public enum Ease { Linear, OutQuad, OutBack, OutBounce }

	public enum LoopType { Restart, Yoyo }

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		internal static readonly System.Random random = new System.Random();

		/// <summary>The tween's target is the getter's owner when that is a UnityEngine.Object, so a tween
		/// writing into a destroyed behaviour's fields dies with it.</summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, LerpF, getter.Target as UnityEngine.Object);
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), getter.Target as UnityEngine.Object);
		}

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			tweens.Add(s);
			return s;
		}

		internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, UnityEngine.Object target)
		{
			Tweener t = new TweenerCore<T>(getter, setter, endValue, lerp);
			t.duration = duration;
			t.target = target;
			tweens.Add(t);
			return t;
		}

		internal static float LerpF(float a, float b, float t) { return a + (b - a) * t; }
		internal static Vector3 LerpV(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		internal static Color LerpC(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>Robert Penner's curves, as DOTween uses them (OutBack overshoot 1.70158).</summary>
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
				case Ease.OutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				default: return -t * (t - 2);
			}
		}

		/// <summary>One frame for every live tween. Tweens made during the frame wait for the next one. A tween
		/// whose target was destroyed, or whose callback throws, is killed (DOTween's safe mode).</summary>
		internal static void Tick(float deltaTime)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed) continue;
				try
				{
					if (t.TargetDestroyed()) t.Kill();
					else if (t.playing) t.Advance(t.position + deltaTime);
				}
				catch (Exception e)
				{
					t.Kill();
					Debug.LogWarning("DOTween: tween killed: " + e.Message);
				}
			}
		}

		internal static void Clear()
		{
			foreach (Tween t in tweens) { t.killed = true; t.playing = false; }
			tweens.Clear();
		}
	}
}

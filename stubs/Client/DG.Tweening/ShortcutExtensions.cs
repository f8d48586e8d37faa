// Stand-in for DOTween's shortcuts on Transform (ShortcutExtensions) and on UI Image (DOTweenModuleUI).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Builds each shortcut tween with DOTween.Make from a getter and a setter on the Transform or
	/// Image, and sets that object as the tween's target so the tween is killed once the object is
	/// destroyed; the shake tweens follow a list of random points that grow weaker and end back at
	/// the start.
	/// </summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Make(() => target.position, v => target.position = v, endValue, duration, DOTween.LerpV, target);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return DOTween.Make(() => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration, DOTween.LerpF, target);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Make(() => target.localPosition, v => target.localPosition = v, endValue, duration, DOTween.LerpV, target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return DOTween.Make(() => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, DOTween.LerpF, target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.Make(() => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, DOTween.LerpF, target);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, DOTween.LerpV, target);
		}

		/// <summary>RotateMode.Fast: each euler angle takes the shortest way to the end rotation.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Make(() => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration,
				(a, b, t) => a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)) * t, target);
		}

		/// <summary>Shakes localPosition by random offsets of up to strength units that fade back to the start.
		/// (randomness and snapping are not simulated.)</summary>
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
		{
			return Shake(() => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, target);
		}

		/// <summary>Shakes the local euler angles by up to strength degrees, settling back to the start.</summary>
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
		{
			return Shake(() => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, strength, vibrato, target);
		}

		/// <summary>Sends every running tween on this transform to its end (OnComplete fires); returns how many.</summary>
		public static int DOComplete(this Transform target)
		{
			int n = 0;
			foreach (Tween t in DOTween.tweens.ToArray())
				if (t.target == target && !t.killed && !t.complete && t.loops >= 0) { t.Complete(); n++; }
			return n;
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return DOTween.Make(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, DOTween.LerpF, target);
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			return DOTween.Make(() => target.color, c => target.color = c, endValue, duration, DOTween.LerpC, target);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			endValue = Mathf.Clamp01(endValue);
			return DOTween.Make(() => target.fillAmount, f => target.fillAmount = f, endValue, duration, DOTween.LerpF, target);
		}

		static float Shortest(float d)
		{
			d %= 360;
			return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
		}

		/// <summary>vibrato * duration random points (at least 2), each weaker than the last, the final one the start.</summary>
		static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength, int vibrato, Transform target)
		{
			int n = Math.Max(2, (int)(vibrato * duration));
			Vector3[] points = new Vector3[n];
			for (int i = 0; i < n - 1; i++)
				points[i] = RandomDirection() * (strength * (1 - i / (float)n));
			Tweener t = DOTween.Make(getter, setter, Vector3.zero, duration, (a, b, p) =>
			{
				float f = p * n;
				int i = Math.Min((int)f, n - 1);
				Vector3 from = i == 0 ? Vector3.zero : points[i - 1];
				return a + from + (points[i] - from) * (f - i);
			}, target);
			t.ease = Ease.Linear;
			return t;
		}

		static Vector3 RandomDirection()
		{
			while (true)
			{
				Vector3 v = new Vector3(R(), R(), R());
				float m = v.magnitude;
				if (m > 0.01f && m <= 1) return v / m;
			}
		}

		static float R() { return (float)DOTween.random.NextDouble() * 2 - 1; }
	}
}

// Stand-in for DOTween's Tween, Tweener and Sequence: a tween reads its start value when it starts (after its
// delay), then eases toward the end over its duration, loop by loop (Restart or Yoyo). A Sequence places its
// tweens on a timeline and plays them as one tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal float delay, duration, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool autoKill = true, playing = true, complete, killed, nested, started;
		internal TweenCallback onComplete, onUpdate;

		/// <summary>Delay plus every loop; infinite for endless loops.</summary>
		internal float Span { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		/// <summary>Puts the values where they are at time t (delay included).</summary>
		internal abstract void Goto(float t);
		internal abstract void Rewind();

		internal virtual bool TargetDestroyed()
		{
			return (object)target != null && target == null;
		}

		internal void Advance(float to)
		{
			bool end = to >= Span;
			if (end) to = Span;
			position = to;
			Goto(to);
			if (onUpdate != null && to >= delay) onUpdate();
			if (!end) return;
			complete = true;
			playing = false;
			if (onComplete != null) onComplete();
			if (autoKill && complete) Kill();
		}

		public void Kill()
		{
			killed = true;
			playing = false;
			DOTween.tweens.Remove(this);
		}

		/// <summary>Back to the start values, then plays again from the next frame.</summary>
		public void Restart(bool includeDelay = true)
		{
			if (killed || nested) return;
			Rewind();
			position = includeDelay ? 0 : delay;
			complete = false;
			playing = true;
		}

		/// <summary>Jumps to the end values and fires OnComplete; endless loops are left alone.</summary>
		public void Complete()
		{
			if (killed || nested || complete || loops < 0) return;
			Advance(Span);
		}

		public bool IsComplete()
		{
			return complete;
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void Startup();
		internal abstract void DoFrom();
		internal abstract void Set(float easedProgress);

		internal override void Goto(float t)
		{
			if (!started)
			{
				if (t < delay) return;
				started = true;
				Startup();
			}
			float d = Math.Max(0, t - delay), p = 1;
			int loop = loops > 0 ? loops - 1 : 0;
			if (duration > 0)
			{
				loop = (int)(d / duration);
				p = d / duration - loop;
				if (loops >= 0 && loop >= loops) { loop = loops - 1; p = 1; }
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
			Set(DOTween.Evaluate(ease, p));
		}

		internal override void Rewind()
		{
			if (started) Set(DOTween.Evaluate(ease, 0));
		}
	}

	internal sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly Func<T, T, float, T> lerp;
		T startValue, endValue;

		internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, Func<T, T, float, T> lerp)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.lerp = lerp;
		}

		internal override void Startup() { startValue = getter(); }

		/// <summary>As DOTween: the current value becomes the end, and the target jumps to the given value now.</summary>
		internal override void DoFrom()
		{
			if (started) return;
			started = true;
			startValue = endValue;
			endValue = getter();
			setter(startValue);
		}

		internal override void Set(float p) { setter(lerp(startValue, endValue, p)); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		float lastPos;
		int lastLoop;

		internal Sequence() { ease = Ease.Linear; }

		public Sequence Append(Tween t) { return Insert(duration, t); }

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		/// <summary>The tween leaves the global list and plays on this sequence's timeline from atPosition.</summary>
		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.tweens.Remove(t);
			t.nested = true;
			t.playing = false;
			if (t.loops < 0) t.loops = 1;
			children.Add(t);
			starts.Add(atPosition);
			duration = Math.Max(duration, atPosition + t.Span);
			return this;
		}

		internal override bool TargetDestroyed()
		{
			foreach (Tween t in children)
				if (t.TargetDestroyed()) return true;
			return false;
		}

		internal override void Goto(float t)
		{
			if (t < delay) return;
			float d = t - delay, local = duration;
			int loop = 0;
			if (duration > 0)
			{
				loop = (int)(d / duration);
				local = d - loop * duration;
				if (loops >= 0 && loop >= loops) { loop = loops - 1; local = duration; }
			}
			bool yoyo = loopType == LoopType.Yoyo;
			if (loop != lastLoop)
			{
				// Finish the loop that ended; a Restart loop then rewinds every tween to its start.
				float end = yoyo && lastLoop % 2 == 1 ? 0 : duration;
				Move(lastPos, end);
				lastPos = end;
				if (!yoyo) { Move(end, 0); lastPos = 0; }
				lastLoop = loop;
			}
			float pos = yoyo && loop % 2 == 1 ? duration - local : local;
			Move(lastPos, pos);
			lastPos = pos;
		}

		internal override void Rewind()
		{
			Move(lastPos, 0);
			lastPos = 0;
			lastLoop = 0;
		}

		/// <summary>Updates, in playing order, the tweens whose span the play head crossed from a to b.</summary>
		void Move(float a, float b)
		{
			bool forward = b >= a;
			float lo = Math.Min(a, b), hi = Math.Max(a, b);
			for (int k = 0; k < children.Count; k++)
			{
				int i = forward ? k : children.Count - 1 - k;
				Tween c = children[i];
				float s = starts[i];
				if (s <= hi && s + c.Span >= lo) c.Goto(Mathf.Clamp(b - s, 0, c.Span));
			}
		}
	}
}

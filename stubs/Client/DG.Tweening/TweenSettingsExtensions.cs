// Stand-in for DOTween's chained settings (TweenSettingsExtensions): each returns the tween itself, so
// DOTween.Sequence().SetAutoKill(false) is still a Sequence.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

		/// <summary>-1 loops forever; 0 counts as 1.</summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		/// <summary>With false the tween stays alive after completing, so it can be Restart()ed.</summary>
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

		public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

		/// <summary>Turns a TO tween into a FROM tween: the target jumps to the given value now and tweens back to
		/// the value it had.</summary>
		public static T From<T>(this T t) where T : Tweener { t.DoFrom(); return t; }
	}
}

// Stand-in for DOTween, written for this project; not DOTween's code.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettings
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		/// <summary>
		/// Only the independent flag is set here, so an update type chosen earlier stays in force;
		/// DOTween's overload also resets the update type to its default.
		/// </summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.independent = isIndependentUpdate;
			return t;
		}

		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
		{
			t.updateType = updateType;
			t.independent = isIndependentUpdate;
			return t;
		}

		// -1 loops forever; 0 counts as one loop.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Place(atPosition, t);

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.duration += interval;
			return s;
		}
	}

	public static class DOTweenShortcuts
	{
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => V(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, false);

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => F(t, () => t.localPosition.x, x =>
		{
			Vector3 p = t.localPosition;
			p.x = x;
			t.localPosition = p;
		}, endValue, duration);

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) => V(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, true);

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => V(t, () => t.localScale, v => t.localScale = v, endValue, duration, false);

		public static Tweener DOColor(this Graphic g, Color endValue, float duration)
		{
			Color s = default(Color);
			return new Tweener(g, duration, () => s = g.color, k => g.color = new Color(L(s.r, endValue.r, k), L(s.g, endValue.g, k), L(s.b, endValue.b, k), L(s.a, endValue.a, k)));
		}

		// Kills the running tweens whose target is this component; complete jumps them to their end.
		public static int DOKill(this Component target, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in DOTween.tweens.ToArray())
			{
				if (t.active && t.parent == null && ReferenceEquals(t.target, target))
				{
					t.Kill(complete);
					n++;
				}
			}
			return n;
		}

		static float L(float a, float b, float k) => a + (b - a) * k;

		internal static Tweener F(object target, Func<float> get, Action<float> set, float end, float duration)
		{
			float s = 0f;
			return new Tweener(target, duration, () => s = get(), k => set(L(s, end, k)));
		}

		// Start and end are taken when the tween starts; angles turn the short way round.
		static Tweener V(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool angles)
		{
			Vector3 s = default(Vector3), e = end;
			return new Tweener(target, duration, () =>
			{
				s = get();
				if (angles)
				{
					e = new Vector3(s.x + Turn(s.x, end.x), s.y + Turn(s.y, end.y), s.z + Turn(s.z, end.z));
				}
			}, k => set(new Vector3(L(s.x, e.x, k), L(s.y, e.y, k), L(s.z, e.z, k))));
		}

		static float Turn(float from, float to)
		{
			float d = (to - from) % 360f;
			return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
		}
	}
}

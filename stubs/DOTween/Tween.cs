// Stand-in for DOTween, written for this project; not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only part of DOTween's easing types is defined in this stub.
	/// </summary>
	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack, OutBounce }

	public enum LoopType { Restart, Yoyo, Incremental }

	/// <summary>
	/// DOTween's Manual update type is not defined in this stub.
	/// </summary>
	public enum UpdateType { Normal, Late, Fixed }

	/// <summary>
	/// A tween is a function of its position (delay included): Goto renders that position, so a
	/// sequence can drive its children by its own time, forwards or backwards.
	/// </summary>
	public abstract class Tween
	{
		internal object target;
		internal Sequence parent;
		internal float delay, duration, position, at;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal UpdateType updateType;
		internal bool independent, started, done, active = true;
		internal TweenCallback onComplete;

		internal float Full => loops < 0 ? float.PositiveInfinity : delay + duration * loops;
		internal bool Dead => target is UnityEngine.Object o && o == null;

		public void Kill(bool complete = false)
		{
			if (!active)
			{
				return;
			}
			if (complete)
			{
				// In this stub, a kill with complete still finishes a tween with infinite loops,
				// stopping it at the end of its current loop. DOTween's Complete has no effect on
				// tweens with infinite loops.
				if (loops < 0)
				{
					loops = duration > 0f ? Math.Max(1, (int)((position - delay) / duration) + 1) : 1; // ends the loop under way
				}
				Goto(Full);
			}
			active = false;
		}

		public bool IsActive() => active;

		internal abstract void Startup();

		internal abstract void Render(float k, int loop);

		internal void Goto(float pos)
		{
			position = pos;
			if (pos < delay)
			{
				return;
			}
			if (!started)
			{
				started = true;
				Startup();
			}
			float t = pos - delay, k = 1f;
			int i = 0;
			if (duration > 0f)
			{
				i = (int)(t / duration);
				if (loops >= 0 && i >= loops)
				{
					i = loops - 1;
				}
				else
				{
					k = t / duration - i;
				}
			}
			if (loopType == LoopType.Yoyo && i % 2 == 1)
			{
				k = 1f - k;
			}
			Render(Evaluate(ease, k), i);
			bool end = pos >= Full;
			if (end && !done)
			{
				done = true;
				if (parent == null)
				{
					active = false;
				}
				onComplete?.Invoke();
			}
			done = end;
		}

		// The usual easing curves, k from 0 to 1.
		static float Evaluate(Ease e, float k)
		{
			const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
			switch (e)
			{
				case Ease.Linear: return k;
				case Ease.InSine: return 1f - MathF.Cos(k * MathF.PI / 2f);
				case Ease.OutSine: return MathF.Sin(k * MathF.PI / 2f);
				case Ease.InOutSine: return (1f - MathF.Cos(k * MathF.PI)) / 2f;
				case Ease.InQuad: return k * k;
				case Ease.InOutQuad: return k < 0.5f ? 2f * k * k : 1f - 2f * (1f - k) * (1f - k);
				case Ease.InCubic: return k * k * k;
				case Ease.OutCubic: return 1f - (1f - k) * (1f - k) * (1f - k);
				case Ease.InOutCubic: return k < 0.5f ? 4f * k * k * k : 1f - 4f * (1f - k) * (1f - k) * (1f - k);
				case Ease.InBack: return c3 * k * k * k - c1 * k * k;
				case Ease.OutBack: return 1f + c3 * (k - 1f) * (k - 1f) * (k - 1f) + c1 * (k - 1f) * (k - 1f);
				case Ease.InOutBack: return k < 0.5f ? 2f * k * k * ((c2 + 1f) * 2f * k - c2) : 1f + 2f * (k - 1f) * (k - 1f) * ((c2 + 1f) * (2f * k - 2f) + c2);
				case Ease.OutBounce:
					if (k < 1f / 2.75f) return 7.5625f * k * k;
					if (k < 2f / 2.75f) return 7.5625f * (k -= 1.5f / 2.75f) * k + 0.75f;
					if (k < 2.5f / 2.75f) return 7.5625f * (k -= 2.25f / 2.75f) * k + 0.9375f;
					return 7.5625f * (k -= 2.625f / 2.75f) * k + 0.984375f;
				default: return 1f - (1f - k) * (1f - k); // OutQuad, also for Unset
			}
		}
	}

	public sealed class Tweener : Tween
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

		internal override void Startup() => startup?.Invoke();

		// Incremental loops carry on from where the previous loop ended.
		internal override void Render(float k, int loop) => apply?.Invoke(loopType == LoopType.Incremental ? k + loop : k);
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		float lastLocal;
		int lastLoop = -1;

		internal Sequence()
		{
			ease = Ease.Linear;
			DOTween.Add(this);
		}

		internal Sequence Place(float at, Tween t)
		{
			t.parent = this;
			t.at = at;
			int i = items.FindIndex(x => x.at > at);
			items.Insert(i < 0 ? items.Count : i, t);
			// In this stub, a child with infinite loops makes the sequence's duration infinite.
			// DOTween instead plays such a nested tween only once.
			duration = Math.Max(duration, at + t.Full);
			return this;
		}

		internal override void Startup()
		{
		}

		internal override void Render(float k, int loop)
		{
			// A new Restart loop first finishes the previous one, then rewinds.
			if (loop != lastLoop)
			{
				if (lastLoop >= 0 && loopType != LoopType.Yoyo)
				{
					Seek(duration);
					Seek(0f);
					items.ForEach(t => t.done = false);
				}
				lastLoop = loop;
			}
			Seek(k * duration);
		}

		// Only the children whose span the move crosses render: in time order going forwards and in
		// reverse going backwards, so the earliest one on a property wins when rewinding.
		void Seek(float local)
		{
			bool back = local < lastLocal;
			float lo = back ? local : lastLocal, hi = back ? lastLocal : local;
			lastLocal = local;
			for (int n = 0; n < items.Count; n++)
			{
				Tween t = items[back ? items.Count - 1 - n : n];
				if (t.active && !t.Dead && (t.started || local >= t.at) && t.at <= hi && t.at + t.Full >= lo)
				{
					t.Goto(Math.Clamp(local - t.at, 0f, t.Full));
				}
			}
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		public static Sequence Sequence() => new Sequence();

		// The runner goes with the objects (a host reset destroys it), and its tweens with it.
		internal static void Add(Tween t)
		{
			if (runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		internal static void Step(UpdateType type)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active || t.parent != null || t.updateType != type)
				{
					continue;
				}
				if (t.Dead)
				{
					t.active = false;
				}
				else
				{
					t.Goto(t.position + (t.independent ? Time.unscaledDeltaTime : Time.deltaTime));
				}
			}
			tweens.RemoveAll(t => !t.active || t.parent != null);
		}
	}

	internal sealed class DOTweenComponent : MonoBehaviour
	{
		void Update() => DOTween.Step(UpdateType.Normal);

		void LateUpdate() => DOTween.Step(UpdateType.Late);

		void FixedUpdate() => DOTween.Step(UpdateType.Fixed);
	}
}

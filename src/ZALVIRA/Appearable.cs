/*
 * Plays a SimpleTweenDescriber when its object is shown or hidden, and can cascade the call to
 * descendants. DoEnter and DoLeave each kill the running sequence before starting a new one, so at
 * most one runs at a time. When a sequence completes, the callback is passed on to the object's
 * other IAppearable components.
 */
using DG.Tweening;
using UnityEngine;

namespace ZALVIRA
{
	public class Appearable : ZALVIRABehaviour, IAppearable
	{
		public bool includeChilds;

		public SimpleTweenDescriber enterTween;

		public SimpleTweenDescriber leaveTween;

		protected Sequence sequence;

		private void OnEnable()
		{
		}

		/// <summary>
		/// Skips components on from itself and disabled ones, so the caller is not re-entered.
		/// </summary>
		public static void RecursiveAppearing(GameObject from, bool appear)
		{
			IAppearable[] appearables = from.GetInterfacesInChildren<IAppearable>();
			foreach (IAppearable appearable in appearables)
			{
				if ((appearable as MonoBehaviour).gameObject != from && (appearable as MonoBehaviour).enabled)
				{
					if (appear)
					{
						appearable.DoEnter();
					}
					else
					{
						appearable.DoLeave();
					}
				}
			}
		}

		[ExposeMethodInEditor]
		public void DoEnter()
		{
			// Activates the object so it is visible while the enter tween plays.
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(true);
			}
			if (this.sequence != null)
			{
				// Killing without completing means an interrupted enter or leave never fires
				// HasEnter or HasLeave.
				this.sequence.Kill(false);
			}
			this.sequence = this.enterTween.DoTween(base.gameObject, new TweenCallback(this.HasEnter));
			if (this.includeChilds)
			{
				Appearable.RecursiveAppearing(base.gameObject, true);
			}
		}

		[ExposeMethodInEditor]
		public void DoLeave()
		{
			if (this.sequence != null)
			{
				this.sequence.Kill(false);
			}
			// Leaving does not deactivate the object.
			this.sequence = this.leaveTween.DoTween(base.gameObject, new TweenCallback(this.HasLeave));
			if (this.includeChilds)
			{
				Appearable.RecursiveAppearing(base.gameObject, false);
			}
		}

		public void HasEnter()
		{
			// Forwards the callback to the other appearables on this object, skipping every Appearable
			// (itself included), which would forward it back.
			IAppearable[] interfaces = base.gameObject.GetInterfaces<IAppearable>();
			foreach (IAppearable appearable in interfaces)
			{
				if (!(appearable is Appearable))
				{
					appearable.HasEnter();
				}
			}
		}

		public void HasLeave()
		{
			IAppearable[] interfaces = base.gameObject.GetInterfaces<IAppearable>();
			foreach (IAppearable appearable in interfaces)
			{
				if (!(appearable is Appearable))
				{
					appearable.HasLeave();
				}
			}
		}
	}
}

// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	// Resumes in the same frame, after LateUpdate.
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Scaled time: it never ends while Time.timeScale is 0.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Stepped as a nested enumerator: waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	// stand-in only: a coroutine yielding one of these (WWW) waits until isDone.
	internal interface IAsyncStandIn
	{
		bool isDone { get; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		double until;
		internal bool done;

		internal Coroutine(IEnumerator routine)
		{
			stack.Push(routine);
		}

		// Runs the routine to its next yield once what it waits on is over; a nested enumerator runs
		// first, to its end. The end-of-frame pass resumes only those waiting on WaitForEndOfFrame.
		internal void Step(bool endOfFrame)
		{
			if (done || (wait is WaitForEndOfFrame) != endOfFrame || Time.now < until - Time.Eps
				|| wait is Coroutine c && !c.done || wait is IAsyncStandIn a && !a.isDone)
			{
				return;
			}
			try
			{
				while (stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					if (!top.MoveNext())
					{
						stack.Pop();
					}
					else if (top.Current is IEnumerator nested)
					{
						stack.Push(nested);
					}
					else
					{
						wait = top.Current;
						until = wait is WaitForSeconds w ? Time.now + w.seconds : 0;
						return;
					}
				}
			}
			catch (Exception e)
			{
				Host.Fail(e);
			}
			done = true;
		}
	}
}

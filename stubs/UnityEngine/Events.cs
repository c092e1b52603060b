// Stand-in for the Unity engine, written for this project; not Unity's code.

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Runtime listeners only, called in the order added.
	/// </summary>
	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void RemoveListener(UnityAction call) => calls -= call;
		public void RemoveAllListeners() => calls = null;
		public void Invoke() => calls?.Invoke();
	}

	public abstract class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) => calls += call;
		public void RemoveListener(UnityAction<T0> call) => calls -= call;
		public void RemoveAllListeners() => calls = null;
		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

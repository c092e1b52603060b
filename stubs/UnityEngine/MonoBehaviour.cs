// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] internal bool enabledFlag = true;

		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag != value)
				{
					enabledFlag = value;
					(this as MonoBehaviour)?.Sync();
				}
			}
		}

		public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakeSent, startSent, enableSent;
		readonly List<Coroutine> routines = new List<Coroutine>();
		readonly List<Timer> timers = new List<Timer>();

		sealed class Timer
		{
			public string name;
			public double at;
			public float every;
		}


		// Scaled time; an invoke goes on while the script is disabled.
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			timers.Add(new Timer { name = methodName, at = Time.now + time, every = repeatRate });
		}

		public void CancelInvoke() => timers.Clear();

		public void CancelInvoke(string methodName) => timers.RemoveAll(t => t.name == methodName);


		// Runs at once to the first yield; nothing starts on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null || !gameObject.activeInHierarchy)
			{
				return null;
			}
			var c = new Coroutine(routine);
			routines.Add(c);
			c.Step(false);
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Msg.Find(GetType(), methodName);
			return m == null ? null : StartCoroutine(Msg.Run(this, m, value) as IEnumerator);
		}


		// Awake the first time the object is active, then OnEnable/OnDisable as the script becomes live
		// or not; deactivating the object stops its coroutines. While a level or copy is being built,
		// this waits until it exists.
		internal void Sync()
		{
			if (Host.building > 0)
			{
				Host.pending.Add(this);
				return;
			}
			if (dead)
			{
				return;
			}
			if (!gameObject.activeInHierarchy)
			{
				routines.Clear();
			}
			else if (!awakeSent)
			{
				awakeSent = true;
				Msg.Send(this, "Awake");
			}
			bool live = !dead && isActiveAndEnabled;
			if (live != enableSent)
			{
				enableSent = live;
				Msg.Send(this, live ? "OnEnable" : "OnDisable");
			}
		}

		internal void TickTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (timers.Contains(t) && t.at <= Time.now + Time.Eps)
				{
					if (t.every > 0)
					{
						t.at += t.every;
					}
					else
					{
						timers.Remove(t);
					}
					Msg.Send(this, t.name);
				}
			}
		}

		internal void TickRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (routines.Contains(c))
				{
					c.Step(endOfFrame);
				}
			}
			routines.RemoveAll(c => c.done);
		}
	}

	// Messages by name: the most derived declaration with at most one parameter, private ones included.
	static class Msg
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (!cache.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (found == null && m.Name == name && m.GetParameters().Length <= 1)
						{
							found = m;
						}
					}
				}
				cache[(type, name)] = found;
			}
			return found;
		}

		// Calls the message if the script has it; one returning IEnumerator runs as a coroutine.
		internal static bool Send(MonoBehaviour target, string name, object value = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m != null && Run(target, m, value) is IEnumerator routine)
			{
				target.StartCoroutine(routine);
			}
			return m != null;
		}

		// What a script throws is logged and skipped, as Unity does.
		internal static object Run(MonoBehaviour target, MethodInfo m, object value)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e)
			{
				Host.Fail(e);
				return null;
			}
		}
	}
}

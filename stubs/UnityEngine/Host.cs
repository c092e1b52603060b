// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// stand-in only: the engine's own part, driven by the example and the tests; scripts never call it.
	public static class Host
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string nextScene;
		static bool busy;
		internal static int building;
		internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();

		// stand-in only: what scripts threw (logged and skipped, as Unity does); cleared by Reset.
		public static readonly List<Exception> errors = new List<Exception>();

		// stand-in only: raised at the start of each frame, once the time has moved on.
		public static event Action frameStarted;

		// stand-in only
		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// stand-in only: Invoke timers, coroutines, FixedUpdate then OnAnimatorMove (the fixed step's
		// animation, after every script's FixedUpdate) once for each fixed step the frame's game time
		// owes (none while timeScale is 0, two in a frame of 0.04 s, one every other frame of 0.01 s), Update,
		// LateUpdate (each one after any pending Start), WaitForEndOfFrame coroutines, pending
		// Destroys, a scene load asked for during the frame, then the end of the frame's input.
		public static void Frame(float deltaTime = 0.02f)
		{
			Time.Advance(deltaTime);
			frameStarted?.Invoke();
			busy = true;
			Each(m => m.TickTimers());
			Each(m => m.TickRoutines(false));
			float frameDelta = Time.deltaTime;
			for (int n = Time.FixedSteps(); n > 0; n--)
			{
				Time.deltaTime = Time.FixedStep;
				Send("FixedUpdate");
				Send("OnAnimatorMove");
			}
			Time.deltaTime = frameDelta;
			Send("Update");
			Send("LateUpdate");
			Each(m => m.TickRoutines(true));
			Flush();
			busy = false;
			LoadPending();
			Input.EndFrame();
		}

		// stand-in only: frames until that much unscaled time has passed.
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			for (int n = (int)Math.Ceiling(seconds / deltaTime - Time.Eps); n > 0; n--)
			{
				Frame(deltaTime);
			}
		}

		// stand-in only: every object goes (without messages), time, prefs, input and random start over;
		// the registered scenes stay.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all)
			{
				g.dead = true;
				g.comps.ForEach(c => c.dead = true);
			}
			GameObject.all.Clear();
			pending.Clear();
			doomed.Clear();
			errors.Clear();
			building = 0;
			busy = false;
			nextScene = null;
			Time.Reset();
			SceneManager.Reset();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Random.Reset();
		}

		internal static void Fail(Exception e)
		{
			if (e is TargetInvocationException t)
			{
				e = t.InnerException;
			}
			errors.Add(e);
			Console.WriteLine(e);
		}

		internal static void Load(string name)
		{
			nextScene = name;
			if (!busy)
			{
				LoadPending();
			}
		}

		// Destroys all but the DontDestroyOnLoad objects, builds the level, gives its objects
		// Awake/OnEnable, destroys what they asked to, then raises sceneLoaded.
		static void LoadPending()
		{
			while (nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				if (!scenes.TryGetValue(name, out Action build))
				{
					Fail(new ArgumentException("Scene '" + name + "' is not registered"));
					continue;
				}
				busy = true;
				foreach (GameObject g in GameObject.all.ToArray())
				{
					if (g.transform.p == null && !g.keep)
					{
						Object.Kill(g);
					}
				}
				SceneManager.Begin(name);
				building++;
				build();
				EndBuild();
				Flush();
				SceneManager.Loaded();
				busy = false;
			}
		}

		// Once the outermost level or copy is built, its scripts get Awake/OnEnable.
		internal static void EndBuild()
		{
			if (--building == 0)
			{
				List<MonoBehaviour> built = pending;
				pending = new List<MonoBehaviour>();
				built.ForEach(m => m.Sync());
			}
		}

		static void Flush()
		{
			for (int i = 0; i < doomed.Count; i++)
			{
				if (doomed[i].at <= Time.now + Time.Eps)
				{
					Object o = doomed[i].obj;
					doomed.RemoveAt(i--);
					Object.Kill(o);
				}
			}
		}

		static void Each(Action<MonoBehaviour> a)
		{
			foreach (MonoBehaviour m in GameObject.all.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray())
			{
				if (!m.dead)
				{
					a(m);
				}
			}
		}

		// The message to live scripts, after Start for those that have not had it.
		static void Send(string message)
		{
			Each(m =>
			{
				if (m.enableSent && !m.startSent)
				{
					m.startSent = true;
					Msg.Send(m, "Start");
				}
			});
			Each(m =>
			{
				if (m.enableSent && m.startSent)
				{
					Msg.Send(m, message);
				}
			});
		}
	}
}

// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	// Levels are builders registered with Host.RegisterScene; loading runs one.
	public static class SceneManager
	{
		static Scene active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		// From a script during a frame, the load happens at the end of that frame.
		public static void LoadScene(string sceneName) => Host.Load(sceneName);

		internal static void Begin(string name) => active = new Scene { name = name };

		internal static void Loaded()
		{
			try
			{
				sceneLoaded?.Invoke(active, LoadSceneMode.Single);
			}
			catch (Exception e)
			{
				Host.Fail(e);
			}
		}

		internal static void Reset()
		{
			active = default;
			sceneLoaded = null;
		}
	}
}

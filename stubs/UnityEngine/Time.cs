// Stand-in for the Unity engine, written for this project; not Unity's code.
namespace UnityEngine
{
	// Driven only by Host.Frame, never by the wall clock, so a run repeats exactly.
	public static class Time
	{
		internal const double Eps = 1e-4;
		internal static double now, real;

		public static float time => (float)now;
		public static float unscaledTime => (float)real;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			real += dt;
			now += deltaTime;
		}

		internal static void Reset()
		{
			now = real = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}

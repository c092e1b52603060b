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
		// In a fixed step, the step's length.
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal const float FixedStep = 0.02f;
		static double fixedDue;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			real += dt;
			now += deltaTime;
		}

		// The fixed steps this frame owes: one for each FixedStep of game time, however long the frame.
		internal static int FixedSteps()
		{
			fixedDue += (double)unscaledDeltaTime * timeScale;
			int n = (int)(fixedDue / FixedStep + Eps);
			fixedDue -= n * (double)FixedStep;
			return n;
		}

		internal static void Reset()
		{
			now = real = fixedDue = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}

// Stand-in for Unity Ads (UnityEngine.Advertisements), written for this project; not Unity's code.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// The stand-in ad service: every ad is watched to the end at once.
	/// </summary>
	public static class Advertisement
	{
		public enum DebugLevel { NONE, ERROR, WARNING, INFO, DEBUG }

		public static bool isSupported => true;
		public static bool allowPrecache;
		public static DebugLevel debugLevel;
		public static int ShownCount; // stand-in only: ads shown so far

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) => isInitialized = true;

		public static void Show(string zoneId, ShowOptions options)
		{
			ShownCount++;
			Debug.Log("Unity ad shown");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}

		public static void Reset() // stand-in only: not initialised, nothing shown
		{
			isInitialized = allowPrecache = false;
			debugLevel = DebugLevel.NONE;
			ShownCount = 0;
		}
	}
}

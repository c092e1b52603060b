/*
 * Serializable record naming an achievement, its store identifiers and whether it tracks
 * incremental progress.
 */
using System;

[Serializable]
public class AchievementDescriber
{
	public string id;

	public string name;

	public string desc;

	public bool IsIncremental;

	public int PercentCompletedAtValue = 100;

	public string android_GooglePlay_ID;

	public string android_GameCircle_ID;

	public string iOS_GameCenter_ID;

	public string ownGuid;
}

/*
 * Serializable record naming a leaderboard, with a shared id and the identifier each store uses.
 */
using System;
using UnityEngine;

[Serializable]
public class LeaderboardDescriber
{
	[Header("Unified API setup")]
	public string id;

	public string name;

	public string desc;

	public string ownGuid;

	[Header("Stores API setup")]
	public string android_GooglePlay_ID;

	public string android_GameCircle_ID;

	public string iOS_GameCenter_ID;
}

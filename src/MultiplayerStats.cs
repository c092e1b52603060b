/*
 * Saves multiplayer history as a list of per-match records under one key, and recomputes the
 * overall totals from that list on each save.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using ZALVIRA;

[Serializable]
public class MatchResult
{
	public string opponentName;
	public DateTime date;
	public int victories;
	public int defeats;

	public MatchResult()
	{
		// Local time at which the match record was created.
		date = DateTime.Now;
	}
}

[Serializable]	
public class MultiplayerStats
{
	List<MatchResult> results;

	public int victories;
	public int defeats;

	public MultiplayerStats()
	{
		results = new List<MatchResult>();
	}

	public void AddMatch(MatchResult match)
	{
		results.Add(match);
	}

	void MakeTotal()
	{
		// Totals are rebuilt from zero rather than added to, so repeated saves never count a match
		// twice.
		victories = 0;
		defeats = 0;

		foreach(MatchResult match in results)
		{
			victories += match.victories;
			defeats += match.defeats;
		}
	}

	public static MultiplayerStats LoadOrCreate()
	{
		return Tools.Load<MultiplayerStats>("MultiplayerStats");
	}

	public void Save()
	{
		MakeTotal();

		Tools.Save("MultiplayerStats", this);
	}
}

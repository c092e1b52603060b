using System;
using UnityEngine;
using Reign;

/// <summary>
/// Manager des scores : classements et succès, reportés sous leurs ids Google Play.
/// Utilise la classe de base Singleton.
/// </summary>
public class ScoreManagerBase : ZALVIRA.SingletonPersist<ScoreManagerBase> {

	public bool enableScoreAPI = true;
	public LeaderboardDescriber[] leaderboards;
	public AchievementDescriber[] achievements;

	void Start(){
		Init();
	}

	// Initialises the score service and signs the player in.
	public void Init(){
		if(enableScoreAPI){
			ScoreManager.Init((signedIn) => { Debug.Log("Score sign in: " + signedIn); });
		}
	}

	public void SubmitScore(string id, int score){
		LeaderboardDescriber leaderboard = FindLeaderboard(id);
		if(leaderboard != null){
			ScoreManager.ReportScore(leaderboard.android_GooglePlay_ID, score);
		}
	}

	/// <summary>
	/// An incremental achievement reaches value * 100 / PercentCompletedAtValue percent, capped at
	/// 100; any other is completed.
	/// </summary>
	public void Unlock(string id, int value){
		if(!enableScoreAPI){
			return;
		}
		AchievementDescriber achievement = achievements == null ? null : Array.Find(achievements, a => a.id == id);
		if(achievement == null){
			Debug.LogError("Unknown achievement " + id);
			return;
		}
		float percent = achievement.IsIncremental ? Mathf.Min(100f, value * 100f / achievement.PercentCompletedAtValue) : 100f;
		ScoreManager.ReportAchievement(achievement.android_GooglePlay_ID, percent);
	}

	public void ShowLeaderboard(string id){
		LeaderboardDescriber leaderboard = FindLeaderboard(id);
		if(leaderboard != null){
			ScoreManager.ShowNativeScoresPage(leaderboard.android_GooglePlay_ID);
		}
	}

	public void ShowAchievements(){
		if(enableScoreAPI){
			ScoreManager.ShowNativeAchievementsPage();
		}
	}

	// Null while the API is off, or with an error logged when no describer has this id.
	LeaderboardDescriber FindLeaderboard(string id){
		if(!enableScoreAPI){
			return null;
		}
		LeaderboardDescriber leaderboard = leaderboards == null ? null : Array.Find(leaderboards, l => l.id == id);
		if(leaderboard == null){
			Debug.LogError("Unknown leaderboard " + id);
		}
		return leaderboard;
	}
}

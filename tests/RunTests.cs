/*
 * Plays the single-player run in the Main level: steering both ninjas, a run ending on the spikes
 * with its end panel, the practice and hardcore settings, the progress, scores and achievements a
 * run reports, practice checkpoints and the checks that stop a ninja turning into a wall or in the
 * air. Most runs begin with GameTest.StartRun and end with RunToEnd; EndAt instead places the
 * ninjas and calls EndTheLevel directly, so the recorded progress can be chosen. Dir reads the
 * Animator's "Direction" float, which shows 0 when a turn is refused, while GetDirection gives the
 * ninja's own value.
 */
using InControl;
using Reign;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
	static Ninja White => NinjasManager.Instance.ninjaWhite;
	static Ninja Black => NinjasManager.Instance.ninjaBlack;

	static float Dir(Ninja n)
	{
		return n.GetComponent<Animator>().GetFloat("Direction");
	}

	static void SetZ(Component c, float z)
	{
		Vector3 p = c.transform.position;
		c.transform.position = new Vector3(p.x, p.y, z);
	}

	static void OpenSettings()
	{
		At("UI/Settings").SetActive(true);
		Host.Frame();
	}

	[Fact]
	public void SteeringTurnsBothNinjasMirroredAndKeepsThemTogether()
	{
		StartRun();
		// Down turns White to -1 and Black to 1 and shows the outward arrows; DPadUp and a tap on
		// the tap zone each reverse both.
		Press(KeyCode.DownArrow);
		Assert.Equal(new[] { -1f, 1f }, new[] { Dir(White), Dir(Black) });
		Assert.True(At("UI/GameUI/ArrowsOutward").activeSelf);
		Assert.False(At("UI/GameUI/ArrowsToCenter").activeSelf);
		InputManager.ActiveDevice.SetControl(InputControlType.DPadUp, true);
		Host.Frame();
		Assert.Equal(new[] { 1f, -1f }, new[] { Dir(White), Dir(Black) });
		Assert.True(At("UI/GameUI/ArrowsToCenter").activeSelf);
		Tap(At("UI/GameUI/TapZone"));
		Assert.Equal(new[] { -1f, 1f }, new[] { Dir(White), Dir(Black) });
		// Pressed and released in frames of 0.01 s, the first of which has no fixed step.
		Input.SetKey(KeyCode.UpArrow, true);
		Host.Frame(0.01f);
		Input.SetKey(KeyCode.UpArrow, false);
		Host.Frame(0.01f);
		Assert.Equal(new[] { 1f, -1f }, new[] { Dir(White), Dir(Black) });
		// After a second the manager stays between the ninjas' mid z and 5 units behind it.
		Host.Run(1f);
		float mid = (White.transform.position.z + Black.transform.position.z) / 2f;
		Assert.InRange(NinjasManager.Instance.transform.position.z, mid - 5f, mid);
		// Black put 5 units behind White is back within 0.5 of it after one frame.
		SetZ(Black, White.transform.position.z - 5f);
		Host.Frame();
		Assert.InRange(Black.transform.position.z - White.transform.position.z, -0.5f, 0.5f);
		InputManager.ActiveDevice.SetControl(InputControlType.Pause, true);
		Host.Frame();
		Assert.True(At("UI/Settings").activeSelf);
	}

	[Fact]
	public void SpikesEndTheRunWithTheEndPanel()
	{
		StartRun();
		RunToEnd();
		Assert.False(White.alive || Black.alive);
		Assert.True(NinjasManager.Instance.crashEffect.isPlaying);
		Synthese end = Object.FindObjectOfType<Synthese>();
		Assert.Equal("Forest", end.worldName.text);
		// The level is 200 long: White's z / 200 is the progress, shown as 30, and it becomes the
		// best under Score_Best_1.
		Assert.Equal("30", end.percents.text);
		Assert.Equal(White.transform.position.z / 200f, end.progress.value);
		Assert.True(end.newbest.gameObject.activeSelf);
		Assert.Equal("Not bad, keep going!", At<Text>("UI/EndLevel/EndLine").text);
		Assert.True(At("NinjasManager/BestCam").activeSelf);
		float best = PlayerPrefs.GetFloat("Score_Best_1");
		Assert.Equal(end.progress.value, best);
		Click("UI/EndLevel/Retry");
		Host.Run(1f);
		Assert.True(Player.Running);
		// Spikes at z 30 end the next run at 30 / 200 = 15 %, below the saved best, so NewBest
		// stays hidden and the best is unchanged.
		SetZ(At<Transform>("Spikes"), 30f);
		RunToEnd();
		Assert.Equal("15", Object.FindObjectOfType<Synthese>().percents.text);
		Assert.False(At("UI/EndLevel/Synthese/NewBest").activeSelf);
		Assert.Equal("A short run. Try again!", At<Text>("UI/EndLevel/EndLine").text);
		Assert.Equal(best, PlayerPrefs.GetFloat("Score_Best_1"));
	}

	[Fact]
	public void PracticeUnlocksThenReturnsToACheckpointAndRecordsNothing()
	{
		Load();
		PracticeMode toggle = At<PracticeMode>("UI/Settings/Practice");
		toggle.imageOn = toggle.imageOff = null;
		OpenSettings();
		// Without hasLiked the first click only opens the Unlock panel and leaves practiceMode at
		// 0.
		Click("UI/Settings/Practice");
		Assert.True(At("UI/Settings/Unlock").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("practiceMode"));
		PlayerPrefs.SetInt("hasLiked", 1);
		Click("UI/Settings/Practice");
		Assert.Equal(1, PlayerPrefs.GetInt("practiceMode"));
		Assert.Equal("Practice (ON)", At<Text>("UI/Settings/Practice/Text").text);
		StartRun();
		// Frames run while White's z does not fall; the loop stops when a death in practice sends
		// the ninjas back, here to the checkpoint near z 40.
		for (float z = 0f; White.transform.position.z >= z && Player.Running; )
		{
			z = White.transform.position.z;
			Host.Frame();
		}
		Assert.True(Player.Running);
		Assert.InRange(White.transform.position.z, 40f, 40.5f);
		Assert.InRange(Black.transform.position.z, 40f, 40.5f);
		// A practice run records neither a best score nor a leaderboard score.
		Assert.False(PlayerPrefs.HasKey("Score_Best_1"));
		Assert.Empty(ScoreManager.scores);
		GameObject hidden = new GameObject("Hidden"), shown = new GameObject("Shown");
		hidden.AddComponent<HideIfPractice>();
		// Shown gets its component while inactive, so hideIfPractice is false before the object is
		// activated and it stays visible.
		shown.SetActive(false);
		shown.AddComponent<HideIfPractice>().hideIfPractice = false;
		shown.SetActive(true);
		Assert.False(hidden.activeSelf);
		Assert.True(shown.activeSelf);
	}

	[Fact]
	public void HardcoreRunsFasterAndIsOffWhenDisabled()
	{
		Load();
		OpenSettings();
		Click("UI/Settings/Hardcore");
		Assert.Equal(1, PlayerPrefs.GetInt("hardcoreMode"));
		Assert.True(At("UI/Settings/Hardcore/On").activeSelf);
		StartRun();
		// In hardcore the run animation plays at 1.5 times forwardSpeed.
		Assert.Equal(White.forwardSpeed * 1.5f, White.GetComponent<Animator>().speed);
		Load();
		((MyAppManagers)AppManagers.Instance).hardcoreModeEnabled = false;
		OpenSettings();
		Assert.False(At("UI/Settings/Hardcore").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("hardcoreMode"));
	}

	// A run ended with the ninjas placed at z (the camera 3 behind); the achievements reported by that run alone.
	static World EndAt(float z)
	{
		PlayerManager player = StartRun();
		ScoreManager.Reset();
		SetZ(White, z);
		SetZ(NinjasManager.Instance, z - 3f);
		player.EndTheLevel(Vector3.zero);
		return player.world;
	}

	[Fact]
	public void RecordProgressKeepsBestAndLastAndReportsByThreshold()
	{
		// Scores are progress × 10000: z 10 gives 10 / 200 = 0.05 and 500, z 101 gives 0.505 and
		// 5050. The best position follows the manager, 3 behind: 10 gives 7, 190 gives 187.
		World world = EndAt(10f);
		Assert.Equal(new[] { "CgkI_short-run" }, ScoreManager.achievements.Keys);
		Assert.Equal(500, ScoreManager.scores["CgkI_w1"]);
		Assert.Equal(7f, world.GetBestProgressPos());
		world = EndAt(190f);
		Assert.Equal(new[] { "CgkI_no-luck", "CgkI_w1-50" }, ScoreManager.achievements.Keys);
		Assert.Equal(0.95f, world.GetBestProgress());
		Assert.Equal(187f, world.GetBestProgressPos());
		// A worse run keeps the best of 0.95 at 187 but replaces the last progress, and the three
		// unfinished runs count 3 attempts in a row.
		world = EndAt(101f);
		Assert.Equal(new[] { "CgkI_w1-50" }, ScoreManager.achievements.Keys);
		Assert.Equal(5050, ScoreManager.scores["CgkI_w1"]);
		Assert.Equal(0.95f, world.GetBestProgress());
		Assert.Equal(187f, world.GetBestProgressPos());
		Assert.Equal(0.505f, world.GetLastProgress());
		Assert.Equal(3, world.GetInARowAttempts());
		// At z 199 (99.5 %) the run reports the same achievements as at z 190.
		EndAt(199f);
		Assert.Equal(new[] { "CgkI_no-luck", "CgkI_w1-50" }, ScoreManager.achievements.Keys);
		// From the start to the finish line with nothing in the way.
		StartRun();
		ScoreManager.Reset();
		At("Spikes").SetActive(false);
		At("Wall").SetActive(false);
		RunToEnd();
		Assert.Equal("100", At<Text>("UI/EndLevel/Synthese/Percents").text);
		Assert.Equal(new[] { 1f, 1f }, new[] { Player.world.GetBestProgress(), Player.world.GetLastProgress() });
		Assert.Equal(new[] { "CgkI_w1-50", "CgkI_w1-100" }, ScoreManager.achievements.Keys);
		Assert.Equal(10000, ScoreManager.scores["CgkI_w1"]);
		// Finishing clears the in-a-row count, while the total counts all five runs of this test.
		Assert.Equal(0, Player.world.GetInARowAttempts());
		Assert.Equal(5, Player.world.GetTotalAttempts());
	}

	[Fact]
	public void PracticeDeathGoesToTheLargestCheckpointPassedOrRestarts()
	{
		PlayerPrefs.SetInt("practiceMode", 1);
		StartRun();
		// With the manager at 160 a death sends both ninjas back to z 150, at 100 to z 40.
		SetZ(NinjasManager.Instance, 160f);
		White.KillNinja();
		Assert.Equal(new Vector3(-3f, 0f, 150f), White.transform.position);
		Assert.Equal(new Vector3(3f, 0f, 150f), Black.transform.position);
		SetZ(NinjasManager.Instance, 100f);
		Black.KillNinja();
		Assert.Equal(40f, Black.transform.position.z);
		// At z 10 a death restarts the run without the title and counts a second attempt in a row.
		SetZ(NinjasManager.Instance, 10f);
		White.KillNinja();
		Host.Run(1f);
		Assert.True(Player.Running);
		Assert.False(At("UI/Title").activeSelf);
		Assert.Equal(2, Player.world.GetInARowAttempts());
	}

	[Fact]
	public void NinjaDoesNotTurnIntoAWallNorInTheAir()
	{
		Load();
		GameObject wall = new GameObject("Side");
		wall.layer = Levels.WallLayer;
		wall.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(-1.5f, 1f, 0f);
		// White's animator value is mirrored, as SetDirection(1) shows -1, so White's -1 aims it
		// at the wall at x -1.5 and is refused with 0, while Black's is kept.
		White.SetDirection(-1);
		Black.SetDirection(-1);
		Assert.Equal(0f, Dir(White));
		Assert.Equal(-1f, Dir(Black));
		White.SetDirection(1);
		Assert.Equal(-1f, Dir(White));
		// Three units up, Black's animator shows 0 after one frame, while GetDirection keeps -1.
		Black.transform.position += Vector3.up * 3f;
		Host.Frame();
		Assert.Equal(0f, Dir(Black));
		Assert.Equal(-1, Black.GetDirection());
	}
}

/*
 * Xunit tests for the title screen and the level flow, built on the GameTest Load, StartRun,
 * RunToEnd and Click helpers. They seed PlayerPrefs before a load, then check the transition
 * overlay, visit counting and the rating prompt, and the world panel's paging and clamping. They
 * also cover starting a run, which updates the attempt counters and pauses for first play, the
 * settings pause with its sound and music toggles, and retry and quit from the end screen.
 */
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so it finds the UIWorld of whichever scene is loaded now.
	/// </summary>
	static UIWorld Panel => Object.FindObjectOfType<UIWorld>();

	static Text Label(string path) => At(path + "/Text").GetComponent<Text>();

	[Fact]
	public void LevelsLoadBehindTheTransitionAndKeepOneManagers()
	{
		Load();
		AppManagers managers = AppManagers.Instance;
		Assert.IsType<MyAppManagers>(managers);
		Assert.True(At("UI/Transition").activeSelf);
		Host.Run(0.3f);
		// The transition overlay covers the level while it loads and is gone after 0.3 s.
		Assert.False(At("UI/Transition").activeSelf);

		GameObject oldUI = GameObject.Find("UI");
		AppManagers.Scene().LoadLevelWorkflow("Main");
		Host.Frame();
		Assert.True(At("UI/Transition").activeSelf);
		Assert.True(oldUI != null);
		Host.Run(0.4f);
		// UnityEngine.Object overloads ==, so a destroyed UI compares equal to null. The old UI
		// survives the first frame and is gone after 0.4 s.
		Assert.True(oldUI == null);
		// After the reload, exactly one MyAppManagers exists, and it is the same instance as
		// before.
		Assert.Same(managers, Object.FindObjectsOfType<MyAppManagers>().Single());

		AppManagers.Scene().LoadLevelWorkflow("Multiplayer");
		Host.Run(1f);
		Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
		AppManagers.Scene().GoBackWorkflow();
		Host.Run(1f);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TitleCountsVisitsAndAsksForARatingOnTheTenth()
	{
		// Starting at 9, this load is visit 10, which opens the rating prompt. At 40, with
		// hasRated set, the prompt stays closed, and music off sets the volume to 0.
		PlayerPrefs.SetInt("totalTitle", 9);
		Load();
		Assert.True(At("UI/Title").activeSelf);
		Assert.False(At("UI/GameUI").activeSelf);
		Assert.False(At("UI/Settings").activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("totalTitle"));
		Assert.True(At("UI/Rate").activeSelf);
		Assert.True(At<AudioSource>("UI/Title").isPlaying);
		Assert.Contains(At<Text>("UI/Title/Loading").text, At<LoadingLines>("UI/Title/Loading").lines);

		PlayerPrefs.SetInt("totalTitle", 39);
		PlayerPrefs.SetInt("hasRated", 1);
		PlayerPrefs.SetInt(AppPrefs.MUSIC_ON, 0);
		Load();
		Assert.Equal(40, PlayerPrefs.GetInt("totalTitle"));
		Assert.False(At("UI/Rate").activeSelf);
		Assert.Equal(0f, At<AudioSource>("UI/Title").volume);
	}

	[Fact]
	public void PrevAndNextShowEachWorld()
	{
		PlayerPrefs.SetFloat("Score_Best_1", 0.457f);
		Load();
		UIWorld panel = Panel;
		Assert.Equal("Forest", panel.worldName.text);
		Assert.Equal("Difficulty : Easy", panel.difficulty.text);
		// 0.457 is shown rounded as 46%, while the slider takes the raw value.
		Assert.Equal("46%", panel.progress_txt.text);
		Assert.Equal(0.457f, panel.progress.value, 3);
		Assert.Equal("Forest", Label("UI/Title/World/Leaderboard").text);
		Assert.True(panel.tapToPlay.activeSelf);
		Assert.False(panel.prev.interactable);

		Click(panel.next.gameObject);
		Host.Frame();
		Assert.Equal("Temple", panel.worldName.text);
		Assert.Equal("Temple", Label("UI/Title/World/Leaderboard").text);
		Assert.True(panel.premiumButton.gameObject.activeSelf);
		Assert.False(panel.tapToPlay.activeSelf);
		Assert.True(panel.prev.interactable);

		Click(panel.next.gameObject);
		Assert.Equal("Soon...", panel.worldName.text);
		Assert.True(panel.shareSoon.gameObject.activeSelf);
		Assert.False(panel.tapToPlay.activeSelf);
		Assert.False(panel.premiumButton.gameObject.activeSelf);
		Assert.False(panel.progress.gameObject.activeSelf);
		Assert.False(panel.difficulty.gameObject.activeSelf);
		Assert.False(panel.next.interactable);

		Click(panel.prev.gameObject);
		Assert.Equal("Temple", panel.worldName.text);
	}

	[Fact]
	public void SwitchWorldStaysWithinTheWorlds()
	{
		Load();
		UIWorld panel = Panel;
		// Clamped at both ends: -1 from world 1 stays at 1, and +2 then +1 from world 1 stops at
		// 3, the last world.
		panel.SwitchWorld(-1);
		Assert.Equal(1, Player.actualWorld);
		Assert.Equal("Forest", panel.worldName.text);
		panel.SwitchWorld(2);
		panel.SwitchWorld(1);
		Assert.Equal(3, Player.actualWorld);
		Assert.Equal("Soon...", Player.world.worldName);
	}

	[Fact]
	public void StartButtonStartsARun()
	{
		PlayerPrefs.SetInt("Attempts_1", 2);
		PlayerPrefs.SetInt("Total_Attempts_1", 5);
		PlayerPrefs.SetFloat("Score_Best_1", 0.3f);
		PlayerPrefs.SetFloat("Score_BestPos_1", 60f);
		PlayerManager player = Load();
		// A click right after load is ignored; after 0.5 s a second click starts the run.
		Click(Panel.tapToPlay);
		Assert.False(player.isPlaying);
		Host.Run(0.5f);
		Click(Panel.tapToPlay);
		Host.Frame();

		Assert.True(player.Running);
		// Both attempt counters go up by one, from 2 and 5.
		Assert.Equal(3, PlayerPrefs.GetInt("Attempts_1"));
		Assert.Equal(6, PlayerPrefs.GetInt("Total_Attempts_1"));
		Assert.False(At<AudioSource>("UI/Title").isPlaying);
		Animator ninja = At<Animator>("NinjaWhite");
		Assert.True(ninja.GetBool("Running"));
		Assert.Equal(3f, ninja.speed);
		Assert.False(At("UI/Title").activeSelf);
		Assert.True(At("UI/GameUI").activeSelf);
		Assert.True(At("UI/FirstPlay").activeSelf);
		// The first-play panel holds time at 0 until it is clicked.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("firstPlay", 1));
		Click("UI/FirstPlay");
		Assert.False(At("UI/FirstPlay").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(At("WorldCanvas/Best").activeSelf);
		// The best marker sits at the stored Score_BestPos_1 depth of 60.
		Assert.Equal(60f, At("WorldCanvas/Best").transform.position.z);
		Assert.Equal("Attempts 3", At<Text>("WorldCanvas/Attempts").text);
	}

	[Fact]
	public void SettingsPanelPausesAndTogglesSoundAndMusic()
	{
		PlayerManager player = StartRun();
		Assert.True(player.world.music.isPlaying);
		// Start is pressed and released over two frames, which opens Settings and pauses the game.
		InputManager.ActiveDevice.SetControl(InputControlType.Start, true);
		Host.Frame();
		InputManager.ActiveDevice.SetControl(InputControlType.Start, false);
		Host.Frame();
		Assert.True(At("UI/Settings").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Sound (ON)", Label("UI/Settings/Sound").text);
		Assert.Equal("Music (ON)", Label("UI/Settings/Music").text);

		Click("UI/Settings/Music");
		Assert.Equal("Music (OFF)", Label("UI/Settings/Music").text);
		Assert.Equal(0f, player.world.music.volume);
		Click("UI/Settings/Sound");
		Assert.Equal("Sound (OFF)", Label("UI/Settings/Sound").text);

		// Escape plays Settings_Hide and keeps time paused until the IsHidden message, sent here
		// by hand, closes the panel.
		Press(KeyCode.Escape);
		Assert.Equal("Settings_Hide", At<Animator>("UI/Settings").playedState);
		Assert.Equal(0f, Time.timeScale);
		At("UI/Settings").SendMessage("IsHidden");
		Assert.False(At("UI/Settings").activeSelf);
		Assert.Equal(1f, Time.timeScale);

		RunToEnd();
		// With sound turned off, no Ninja die sound plays at the end of the run.
		Assert.DoesNotContain(Object.FindObjectsOfType<Ninja>(), n => n.dieSound.isPlaying);
		int visits = PlayerPrefs.GetInt("totalTitle");
		Press(KeyCode.Escape);
		Host.Run(1f);
		Assert.True(At("UI/Title").activeSelf);
		Assert.False(At("UI/EndLevel").activeSelf);
		// The back key leaves the run: the title counts the visit and plays its music.
		Assert.Equal(visits + 1, PlayerPrefs.GetInt("totalTitle"));
		Assert.True(At<AudioSource>("UI/Title").isPlaying);
	}

	[Fact]
	public void RetryRestartsAtOnceAndQuitGoesBackToTheTitle()
	{
		PlayerManager player = StartRun();
		RunToEnd();
		Assert.Contains(Object.FindObjectsOfType<Ninja>(), n => n.dieSound.isPlaying);
		// A stored best of 0.99 is above this run, so after the retry the best marker stays
		// hidden.
		PlayerPrefs.SetFloat("Score_Best_1", 0.99f);
		Click("UI/EndLevel/Retry");
		Host.Run(1f);
		Assert.True(player.Running);
		Assert.False(At("UI/Title").activeSelf);
		Assert.Equal("Attempts 2", At<Text>("WorldCanvas/Attempts").text);
		// The dead ninja from the first run is kept under WorldRoot/Dead.
		Assert.Equal(1, At("WorldRoot/Dead").transform.childCount);
		Assert.False(At("WorldCanvas/Best").activeSelf);

		RunToEnd();
		// Opens Settings over the end screen; Quit must then close every open popup.
		ZALVIRA.Tools.BroadcastMessageToAll("Settings");
		Assert.NotEmpty(AppManagers.UI().CurrentPopups);
		Click("UI/EndLevel/Quit");
		Assert.False(player.isPlaying);
		Assert.Empty(AppManagers.UI().CurrentPopups);
		Host.Run(1f);
		Assert.True(At("UI/Title").activeSelf);
		Assert.False(At("UI/EndLevel").activeSelf);
		Assert.False(player.Running);
	}
}

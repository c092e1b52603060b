using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// The game's run state: the chosen world, the modes and the run flags.
/// </summary>
public class PlayerManager : PlayerManagerBase
{
	public World[] worlds;
	// 1-based, kept across level loads.
	public int actualWorld = 1;
	public World world;

	public bool isMultiplayer;
	public bool practiceMode;
	public bool isPlaying;
	public bool Running;

	// Where the ninjas died on this world in this session.
	public List<Vector3> deadPos = new List<Vector3>();

	int deadWorld;
	bool startOnLoad;

	void OnEnable()
	{
		SceneManager.sceneLoaded += LevelLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= LevelLoaded;
	}

	/// <summary>
	/// Picks up the worlds of the level just loaded; a pending restart starts its run one frame
	/// later, once the level's Start methods have run.
	/// </summary>
	void LevelLoaded(Scene scene, LoadSceneMode mode)
	{
		// A duplicate managers object of the reloaded level leaves it to the kept one.
		if (Instance != this) return;

		worlds = FindObjectsOfType<World>();
		System.Array.Sort(worlds, (a, b) => a.worldNumber.CompareTo(b.worldNumber));
		isMultiplayer = FindObjectOfType<MultiPlayer>() != null;
		Running = false;
		RefreshWorld();

		if (startOnLoad)
		{
			startOnLoad = false;
			Invoke("StartTheLevel", 0f);
		}
	}

	/// <summary>
	/// Only the chosen world stays enabled, so the others destroy themselves on BeginLevel.
	/// </summary>
	public void RefreshWorld()
	{
		// The multiplayer level has one world; the choice itself is kept for the next level.
		world = worlds[Mathf.Min(actualWorld, worlds.Length) - 1];
		foreach (World w in worlds)
		{
			w.enabled = w == world;
		}
		world.PrepareWorld();

		if (world.worldNumber != deadWorld)
		{
			deadPos.Clear();
			deadWorld = world.worldNumber;
		}
		ZALVIRA.Tools.BroadcastMessageToAll("ChangeWorld");
	}

	public float GetCurrentWorldProgress()
	{
		return world.GetBestProgress();
	}

	public void StartTheLevel()
	{
		practiceMode = PlayerPrefs.GetInt("practiceMode") == 1;
		isPlaying = true;
		Running = true;
		ZALVIRA.Tools.BroadcastMessageToAll("BeginLevel");
	}

	/// <summary>
	/// Ends a running run once; a zero deathPos (finish line, race end) leaves no marker.
	/// </summary>
	public void EndTheLevel(Vector3 deathPos)
	{
		if (!Running) return;
		Running = false;

		if (deathPos != Vector3.zero)
		{
			deadPos.Add(deathPos);
		}
		// Races record nothing here.
		bool newBest = !isMultiplayer && world.RecordProgress();
		ZALVIRA.Tools.BroadcastMessageToAll(newBest ? "NewBest" : "EndLevel");
	}

	/// <summary>
	/// Loads the current level again; with true the new run starts without the title.
	/// </summary>
	public void Restart(bool startAtOnce)
	{
		startOnLoad = startAtOnce;
		AppManagers.Scene().LoadLevelWorkflow(SceneManager.GetActiveScene().name);
	}
}

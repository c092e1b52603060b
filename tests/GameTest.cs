// Test base: each test starts from a clean engine stand-in with the example's levels registered.
using System;
using System.Reflection;
using GooglePlayGames;
using InControl;
using Reign;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		InputManager.Reset();
		ScoreManager.Reset();
		InAppPurchaseManager.Reset();
		SocialManager.Reset();
		Advertisement.Reset();
		InterstitialAd.ShownCount = 0;
		PlayGamesPlatform.ResetStandIn();
		Application.lastOpenedURL = null;
		// Static state the scripts keep across levels.
		HomeAdSystem.allreadyShow = false;
		MultiPlayerLogic.results = null;
		MultiPlayerLogic.currentMatch = null;
		typeof(AdsManagerBase).GetField("ad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Levels.Register();
	}

	// A script's exception is caught by the engine stand-in; any one fails the test.
	public void Dispose()
	{
		Assert.Empty(Host.errors);
	}

	protected static PlayerManager Player => (PlayerManager)AppManagers.Player();

	// Loads a level and lets its Start methods run.
	protected static PlayerManager Load(string level = "Main")
	{
		SceneManager.LoadScene(level);
		Host.Run(0.1f);
		return Player;
	}

	// Starts a run with the start button (live after 0.5 s), past the first-play picture.
	protected static PlayerManager StartRun()
	{
		PlayerPrefs.SetInt("firstPlay", 0);
		Load();
		Host.Run(0.5f);
		Click(UnityEngine.Object.FindObjectOfType<UIWorld>().tapToPlay);
		Host.Frame();
		return Player;
	}

	// Frames while the run goes on (two minutes at most), then half a second for the end panel.
	protected static void RunToEnd()
	{
		for (int i = 0; i < 6000 && Player.Running; i++)
		{
			Host.Frame();
		}
		Host.Run(0.5f);
	}

	// An object of the loaded level by its path from a root, inactive ones included.
	protected static GameObject At(string path)
	{
		int slash = path.IndexOf('/');
		GameObject root = GameObject.Find("/" + (slash < 0 ? path : path.Substring(0, slash)));
		return slash < 0 ? root : root.transform.Find(path.Substring(slash + 1)).gameObject;
	}

	protected static T At<T>(string path) where T : Component
	{
		return At(path).GetComponent<T>();
	}

	protected static void Click(GameObject target)
	{
		ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	protected static void Click(string path)
	{
		Click(At(path));
	}

	protected static void Tap(GameObject target)
	{
		ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
	}

	// A key pressed for one frame.
	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
		Host.Frame();
	}
}

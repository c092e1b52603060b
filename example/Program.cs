// Example host program that does the engine's part for this project: it loads the levels, runs the frames
// and plays a short session through the game's entry points, printing what the game shows.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		Levels.Register();
		SceneManager.LoadScene("Main");
		Host.Run(0.1f);
		PlayerManager player = (PlayerManager)AppManagers.Player();

		// World choice: the first world, the next one, then back.
		UIWorld panel = Object.FindObjectOfType<UIWorld>();
		PrintWorld(panel);
		Click(panel.next.gameObject);
		PrintWorld(panel);
		Click(panel.prev.gameObject);

		// The start button is live after 0.5 s.
		Host.Run(0.6f);
		Click(panel.tapToPlay);
		Host.Frame();
		UI ui = Object.FindObjectOfType<UI>();
		Print("Run started: " + Object.FindObjectOfType<WorldCanvas>().attempts.text + ", game UI shown: " + ui.gameUI.gameObject.activeSelf + ", title shown: " + ui.title.gameObject.activeSelf);
		if (ui.firstPlay.gameObject.activeSelf)
		{
			// The first run pauses behind the how-to-play picture; the player taps it away.
			Print("First-play picture shown, paused: " + (Time.timeScale == 0f));
			Click(ui.firstPlay.gameObject);
		}
		Host.Run(0.2f);

		// Steering: a key, then a tap.
		Input.SetKey(KeyCode.UpArrow, true);
		Host.Frame();
		Input.SetKey(KeyCode.UpArrow, false);
		PrintDirections("Up key");
		ExecuteEvents.Execute(Object.FindObjectOfType<TapZone>().gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
		Host.Frame();
		PrintDirections("Tap");

		RunWhile(player);
		Print("Ninjas stopped at z " + NinjasManager.Instance.ninjaWhite.transform.position.z.ToString("0.0"));
		Synthese synthese = Object.FindObjectOfType<Synthese>();
		Print("End panel: " + synthese.worldName.text + ", " + synthese.percents.text + "%, new best: " + synthese.newbest.gameObject.activeSelf);
		Print("End line: " + Object.FindObjectOfType<EndLines>().GetComponent<Text>().text);

		// Back to the title, then the multiplayer level through its button.
		Click(GameObject.Find("UI/EndLevel/Quit"));
		Host.Run(1f);
		Print("Title shown: " + (GameObject.Find("UI/Title") != null));
		Click(GameObject.Find("UI/Title/Multiplayer"));
		Host.Run(1f);
		Print("Level: " + SceneManager.GetActiveScene().name);

		// A same-device race: A steers the white ninja, B the black one.
		Click(GameObject.Find("UI/Title/PVP"));
		Host.Run(1f);
		Press(KeyCode.A);
		Host.Run(20f);
		Press(KeyCode.B);
		RunWhile(player);
		Print("Race over: Player 1 at z " + NinjasManager.Instance.ninjaWhite.transform.position.z.ToString("0.0") + ", Player 2 at z " + NinjasManager.Instance.ninjaBlack.transform.position.z.ToString("0.0"));
		Print("Result: " + GameObject.Find("UI/EndLevel/ResultPVP/ResultPanel").GetComponentInChildren<Text>().text);
	}

	// Frames while the run goes on (at most two minutes), then half a second for the end panel.
	static void RunWhile(PlayerManager player)
	{
		for (int i = 0; i < 6000 && player.Running; i++)
		{
			Host.Frame();
		}
		Host.Run(0.5f);
	}

	static void Click(GameObject target)
	{
		ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
	}

	static void PrintWorld(UIWorld panel)
	{
		string shown = panel.tapToPlay.activeSelf ? "play" : panel.premiumButton.gameObject.activeSelf ? "go premium" : "share";
		Print("World: " + panel.worldName.text + ", " + panel.difficulty.text + ", best " + panel.progress_txt.text + ", button: " + shown);
	}

	static void PrintDirections(string after)
	{
		Print(after + ": white direction " + NinjasManager.Instance.ninjaWhite.GetComponent<Animator>().GetFloat("Direction") + ", black " + NinjasManager.Instance.ninjaBlack.GetComponent<Animator>().GetFloat("Direction"));
	}

	static void Print(string line)
	{
		System.Console.WriteLine(line);
	}
}

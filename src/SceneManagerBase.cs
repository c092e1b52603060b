using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manager des scènes : chargement avec transition, retour en arrière, pause.
/// Utilise la classe de base Singleton.
/// </summary>
public class SceneManagerBase : ZALVIRA.SingletonPersist<SceneManagerBase> {

	// While true, coming back from the background resumes the workflow; Settings takes it over
	// while its panel is open.
	public bool manageResume = true;

	// The levels loaded through the workflow, the first level included.
	protected List<string> history = new List<string>();

	protected override void OnAwake(){
		base.OnAwake();
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDestroy(){
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode){
		if(history.Count == 0){
			history.Add(scene.name);
		}
		AppManagers.Instance.SceneStart();
	}

	void Update(){
		// Back key: the popups first, else one level back.
		if(Input.GetKeyDown(KeyCode.Escape) && !AppManagers.Instance.ManageEscapeButton()){
			GoBackWorkflow();
		}
	}

	void OnApplicationPause(bool paused){
		if(!paused && manageResume){
			PauseWorkflow(false);
		}
	}

	public void LoadLevelWorkflow(string level){
		history.Add(level);
		LoadLevel(level);
	}

	/// <summary>
	/// Drops the current level and loads the one before; with none before, reloads the current.
	/// </summary>
	public void GoBackWorkflow(){
		if(history.Count > 1){
			history.RemoveAt(history.Count - 1);
		}
		LoadLevel(history.Count > 0 ? history[history.Count - 1] : SceneManager.GetActiveScene().name);
	}

	public void PauseWorkflow(bool pause){
		Time.timeScale = pause ? 0f : 1f;
		AppManagers.Audio().PauseMainMusic(pause);
	}

	/// <summary>
	/// The transition covers the screen first when the UI has one.
	/// </summary>
	protected void LoadLevel(string level){
		SceneTransition transition = AppManagers.UI().theTransition;
		if(transition != null){
			transition.Play(true, () => Load(level));
		}else{
			Load(level);
		}
	}

	void Load(string level){
		// A level never starts paused, even when left from a paused one.
		Time.timeScale = 1f;
		SceneManager.LoadScene(level);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manager de l'ui : transition de scène et popups ouvertes.
/// Utilise la classe de base Singleton.
/// </summary>
public class UIManagerBase : ZALVIRA.SingletonPersist<UIManagerBase> {

	// Set by the level's UI in its Awake.
	[HideInInspector]
	public SceneTransition theTransition;

	// The open popups, the most recent last.
	[HideInInspector]
	public List<PopupBase> CurrentPopups = new List<PopupBase>();

	public void SceneFading(){
		if(theTransition != null){
			theTransition.Play(false);
		}
	}
}

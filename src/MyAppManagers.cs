using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's AppManagers: its feature switches and the back key.
/// </summary>
public class MyAppManagers : AppManagers {

	public bool hardcoreModeEnabled = true;

	/// <summary>
	/// Practice is unlocked by any of the rated, liked, shared or premium flags.
	/// </summary>
	public bool PracticeIsEnabled(){
		return PlayerPrefs.GetInt(UserActions_RATED) == 1 || PlayerPrefs.GetInt(UserActions_LIKED) == 1
			|| PlayerPrefs.GetInt(UserActions_SHARED) == 1 || PlayerPrefs.GetInt(UserActions_ISPREMIUM) == 1;
	}

	public bool HardcoreModeIsEnabled(){
		return hardcoreModeEnabled;
	}

	/// <summary>
	/// Leaves the most recently opened popup; false when none is open, leaving the run as the Quit
	/// button does before the level goes back.
	/// </summary>
	public override bool ManageEscapeButton(){
		List<PopupBase> popups = UI().CurrentPopups;
		if(popups.Count == 0){
			((PlayerManager)Player()).isPlaying = false;
			return false;
		}
		popups[popups.Count - 1].DoLeave();
		return true;
	}
}

/*
 * Fills the world-selection screen from the player manager's current world. ChangeWorld shows
 * progress, name and difficulty and sets which buttons are visible. SwitchWorld moves the world
 * index by a delta when the target is in range and refreshes the world. It then always plays the
 * world tween and resets both ninjas.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIWorld : MonoBehaviour
{
    public Slider progress;
    public Text worldName;
    public Text difficulty;
    public GameObject tapToPlay;
    public Text progress_txt;

    public Button prev;
    public Button next;
    public Button leaderboard;
    public Button practiceMode;
    public Button shareSoon;
    public Button premiumButton;
    public LocalMoveTween worldTween;

    public void ChangeWorld()
    {
        progress.value = ((PlayerManager)AppManagers.Player()).GetCurrentWorldProgress();
        progress_txt.text = String.Format("{0}%", Mathf.RoundToInt(((PlayerManager)AppManagers.Player()).GetCurrentWorldProgress() * 100));
        worldName.text = ((PlayerManager)AppManagers.Player()).world.worldName;
        difficulty.text = "Difficulty : " + ((PlayerManager)AppManagers.Player()).world.difficulty;
        // Everything is first put back to the playable default, so nothing from the previously
        // shown world lingers.
        if (tapToPlay != null) tapToPlay.gameObject.SetActive(true);
        progress.gameObject.SetActive(true);
        leaderboard.gameObject.SetActive(AppManagers.Score().enableScoreAPI);
        practiceMode.gameObject.SetActive(true);
        difficulty.gameObject.SetActive(true);
        shareSoon.gameObject.SetActive(false);
        premiumButton.gameObject.SetActive(false);

        // The placeholder world is recognised only by its display name, so the name must match
        // this string exactly.
        if (worldName.text == "Soon...")
        {
            if (tapToPlay != null) tapToPlay.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
            practiceMode.gameObject.SetActive(false);
            difficulty.gameObject.SetActive(false);
            shareSoon.gameObject.SetActive(true);
        }

        // Applied on top of the earlier steps. A missing isPremium preference reads as 0, so the
        // world stays locked.
        if (((PlayerManager)AppManagers.Player()).world.isPremium && PlayerPrefs.GetInt("isPremium") != 1)
        {
			if (tapToPlay != null) tapToPlay.gameObject.SetActive(false);
			progress.gameObject.SetActive(false);
			practiceMode.gameObject.SetActive(false);
			difficulty.gameObject.SetActive(false);
			premiumButton.gameObject.SetActive(true);
        }

        prev.interactable = true;
        next.interactable = true;
        // World indices are 1-based: prev is disabled at 1 or below, and next only when exactly at
        // worlds.Length.
        if(((PlayerManager)AppManagers.Player()).actualWorld <= 1)
        {
            prev.interactable = false;
        }
        if (((PlayerManager)AppManagers.Player()).actualWorld == ((PlayerManager)AppManagers.Player()).worlds.Length)
        {
            next.interactable = false;
        }
    }

    public void SwitchWorld(int delta)
    {
        int targetWorld = ((PlayerManager)AppManagers.Player()).actualWorld + delta;
        // Valid targets are 1 to worlds.Length. For example, with 5 worlds, actualWorld 5 and
        // delta +1 give 6, which is rejected and leaves the index unchanged.
        if (targetWorld > 0 && targetWorld < ((PlayerManager)AppManagers.Player()).worlds.Length + 1)
        {
            ((PlayerManager)AppManagers.Player()).actualWorld = targetWorld;
            ((PlayerManager)AppManagers.Player()).RefreshWorld();

        }
        worldTween.DoTween(true);
        NinjasManager.Instance.ninjaBlack.DoTrash(false);
        NinjasManager.Instance.ninjaWhite.DoTrash(false);
    }
}

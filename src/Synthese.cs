/*
 * Shows the current world's name and its progress as a rounded percentage and a slider. It
 * refreshes on every enable, and EndLevel and NewBest first hide or show the new-best marker. When
 * the player manager has no world, the displays keep their old values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Synthese : MonoBehaviour {
    public Text worldName;
    public Text percents;
    public Slider progress;
    public RectTransform newbest;

    void OnEnable()
    {
        Refresh();
    }

    public void EndLevel()
    {
        if (newbest != null) newbest.gameObject.SetActive(false);
        Refresh();
    }
    public void NewBest()
    {
        if (newbest != null) newbest.gameObject.SetActive(true);
        Refresh();
    }

    void Refresh()
    {
        if (((PlayerManager)AppManagers.Player()).world != null)
        {
            worldName.text = ((PlayerManager)AppManagers.Player()).world.worldName;
            percents.text = Mathf.RoundToInt(((PlayerManager)AppManagers.Player()).world.GetProgress()*100).ToString();
            progress.value = ((PlayerManager)AppManagers.Player()).world.GetProgress();
        }
    }
}

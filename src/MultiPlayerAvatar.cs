using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a race player: name, face, mood and the current match's record.
/// </summary>
public class MultiPlayerAvatar : MonoBehaviour
{
	public TR2Player player;
	public new Text name;
	public Image image;
	public Image mood;
	public Text score;

	// In Awake, before any Start of the level: a race restarted from MultiPlayer.Start refreshes its avatars at once.
	void Awake()
	{
		if (player != null) player.AddAvatar(this);
	}

	public void SetAvatarMood(Sprite s)
	{
		mood.sprite = s;
		mood.gameObject.SetActive(true);
	}

	public void RefreshScore()
	{
		if (MultiPlayerLogic.currentMatch != null)
		{
			score.text = MultiPlayerLogic.currentMatch.victories + " - " + MultiPlayerLogic.currentMatch.defeats;
		}
	}
}

using UnityEngine;

/// <summary>
/// In-game UI: the arrows showing the steering direction.
/// </summary>
public class GameUI : ZALVIRA.Singleton<GameUI>
{
	public GameObject arrowsToCenter;
	public GameObject arrowsOutward;

	public void SwitchArrows(bool goCenter)
	{
		arrowsToCenter.SetActive(goCenter);
		arrowsOutward.SetActive(!goCenter);
	}
}

using UnityEngine;
using ZALVIRA;

/// <summary>
/// Wait for opponent.
/// </summary>
public class WaitForOpponent:MonoBehaviour
{

	public Transform invitePanel;
	/// <summary>
	/// The enable time.
	/// </summary>
	private float enableTime;
	/// <summary>
	/// The invite wait time.
	/// </summary>
	public float inviteWaitTime=10;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		// Each enable restarts the wait and hides the invite panel.
		enableTime=Time.time;
		invitePanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// After inviteWaitTime seconds (10 by default) with no opponent, the invite panel is
		// offered.
		if(Time.time>enableTime+inviteWaitTime)
		{
			if(!invitePanel.gameObject.activeSelf)
			{
				invitePanel.gameObject.SetActive(true);
			}
		}
	}
}

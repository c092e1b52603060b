/*
 * On start, deactivates this object when hideOnAndroid is set, or when the player manager's
 * multiplayer flag matches the hideOnMultiPlayer or hideOnSinglePlayer option that is set.
 */
using UnityEngine;

public class HideForDevice : MonoBehaviour
{

	public bool hideOnAndroid=false;
	public bool hideOnIos=true;
	public bool hideOnTV=false;
	public bool hideOnSinglePlayer=false;
	public bool hideOnMultiPlayer=false;

	void Start()
	{
		if(hideOnAndroid)
		{
			gameObject.SetActive(false);
		}
		
		if(((PlayerManager)AppManagers.Player()).isMultiplayer && hideOnMultiPlayer)
		{
			gameObject.SetActive(false);
		}
		
		if(!((PlayerManager)AppManagers.Player()).isMultiplayer && hideOnSinglePlayer)
		{
			gameObject.SetActive(false);
		}
	}
}

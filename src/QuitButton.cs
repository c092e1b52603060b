/*
 * On click, stops play, clears open popups, goes back through the scene workflow, and leaves the
 * multiplayer room when there is one and leaveMultiplayerRoom is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitButton : MonoBehaviour {

	public bool leaveMultiplayerRoom=true;

	void Start()
	{
      GetComponent<Button>().onClick.AddListener(()=>{      
				                                        ((PlayerManager)AppManagers.Player()).isPlaying=false;  AppManagers.UI().CurrentPopups.Clear();   
				                                           AppManagers.Scene().GoBackWorkflow();  
				                                      if( MultiPlayer.Instance!=null && leaveMultiplayerRoom)  MultiPlayer.Instance.LeaveRoom();});

	}

}

/*
 * Connects the multiplayer scene component to the Google Play Games real-time API and keeps match
 * statistics. It starts quick-match or invitation games for exactly one opponent and forwards room
 * events and messages to the bound MultiPlayer. When a room connection fails, it retries the
 * request recorded in previousAction. Results and the current match are static, so they outlive
 * the bound component, and EndGame records each finished game into currentMatch and saves it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;


using Reign;
using ZALVIRA;

public class MultiPlayerLogic : RealTimeMultiplayerListener
{
	const int MinOpponents = 1;
	const int MaxOpponents = 1;
	const int GameVariant = 1;

	/// <summary>
	/// Holds the last percent reported by room setup; MultiPlayer displays it and checks it to
	/// decide whether to report a failure.
	/// </summary>
	public float roomSetupProgress = 0;

	public static MultiplayerStats results;
	public static MatchResult currentMatch;

	/// <summary>
	/// Also decides retries in OnRoomConnected and the PVP restart in MultiPlayer.Start.
	/// </summary>
	public int previousAction = 0; // 0:none, 1:autoMatch, 2-inviteFriend, 3:PVP

	MultiPlayer multiBehaviour;
	bool debug;
	/// <summary>
	/// Set while a room request is pending; CreateInvite treats it the same as a connected room.
	/// </summary>
	bool waitingforRoom;
	
	public MultiPlayerLogic(bool debug, MultiPlayer multiBehaviourLink)
	{
		this.debug = debug;
		this.multiBehaviour = multiBehaviourLink;
		
		AppManagers.Multi().TrySilentSignIn(true);

		// Registering itself as the client lets a later MultiPlayer reuse this instance in Start.
		AppManagers.Multi().client = this;

		results = GetResults();
	}

	public static MultiplayerStats GetResults()
	{
		// Loads lazily; if loading gives nothing, it falls back to empty stats, so a non-null
		// value is always returned.
		if (results == null)
		{
			results = MultiplayerStats.LoadOrCreate();
		}
		
		if (results == null)
		{
			results = new MultiplayerStats();
		}

		return results;
	}

	public void SetBehaviour(MultiPlayer multiBehaviourLink)
	{
		this.multiBehaviour = multiBehaviourLink;
	}


	public void CreateOnline()
	{
		AppManagers.Multi().TrySilentSignIn(true);

		// Sign-in is attempted first; if authentication is still false, the request stops here.
		if (!AppManagers.Multi().isAuthenticated)
		{
			Debug.Log("Oops not connected");
			if (debug)
			{
				MessageBoxManager.Show("Oups", "You are not connected.");
			}
			return;
		}
		
		// With a room already connected, it only records the request and leaves the room; a new
		// request is made only in the else branch.
		if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected())
		{
			previousAction = 1;
			multiBehaviour.LeaveRoom();
		}
		else
		{
			previousAction = 0;
			waitingforRoom = true;

			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.CreateQuickGame(MinOpponents,
			                                                  MaxOpponents,
			                                                  GameVariant,
			                                                  this);

			// Broadcast by name, matching MultiPlayer.WaitingForOpponent, which resets progress
			// and shows the waiting panel.
			Tools.BroadcastMessageToAll("WaitingForOpponent");
		}
	}

	public void CreateInvite()
	{
		AppManagers.Multi().TrySilentSignIn(true);

		if (!AppManagers.Multi().isAuthenticated)
		{
			Debug.Log("Oops not connected");
			if (debug)
			{
				MessageBoxManager.Show("Oups", "You are not connected.");
			}
			return;
		}
		
		// A pending request also counts, so a second invite does not overlap the first.
		if (waitingforRoom || GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected())
		{
			previousAction = 2;
			multiBehaviour.LeaveRoom();
		}
		else
		{
			previousAction = 0;
			waitingforRoom = true;

			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(MinOpponents,
			                                                                 MaxOpponents,
			                                                                 GameVariant,
			                                                                 this);
			
			Tools.BroadcastMessageToAll("WaitingForOpponent");
		}
	}
	
	public void AcceptCurrentInvitation()
	{
		// Uses the invitation stored on the manager, which must be set before this is called.
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.AcceptInvitation(AppManagers.Multi().currentInvitation.InvitationId, this);
	}


	#region implemented abstract members of RealTimeMultiplayerListener
	
	public void OnRoomSetupProgress (float percent)
	{
		roomSetupProgress = percent;
	}

	/// <summary>
	/// A new match record is made, and added to the saved list, only when entering same-device
	/// play, so replays keep adding to the same record.
	/// </summary>
	public void OnPVPRoom()
	{
		if (previousAction != 3)
		{
			previousAction = 3;
			currentMatch = new MatchResult();
			GetResults().AddMatch(currentMatch);
		}
	}
	
	public void OnRoomConnected (bool success)
	{
		waitingforRoom = false;
		
		if (success)
		{
			// Each online room opens a new match record before the behaviour starts the game.
			currentMatch = new MatchResult();
			GetResults().AddMatch(currentMatch);

			Debug.Log("OnRoomConnectedSuccess");
			multiBehaviour.OnRoomConnectedSuccess();
			if (debug)
			{
				MessageBoxManager.Show("OnRoomConnected", "success");
			}
		}
		else
		{
			Debug.Log("OnRoomConnectedError");
			// A previousAction of 1 or 2 repeats the same request; any other value shows the
			// failure instead.
			if (previousAction == 1)
			{
				CreateOnline();
			}
			else if (previousAction == 2)
			{
				CreateInvite();
			}
			else
			{
				multiBehaviour.OnRoomConnectedError();
			}
			if (debug)
			{
				MessageBoxManager.Show("OnRoomConnected", "Error");
			}
		}
	}

	public void OnLeftRoom ()
	{
		waitingforRoom = false;
		multiBehaviour.OnLeftRoom();
	}
	
	public void OnPeersConnected (string[] participantIds)
	{
		Tools.BroadcastMessageToAll("OnPeersConnected");

		if (debug)
		{
			MessageBoxManager.Show("OnPeersConnected", participantIds.Length + " Participants connect to room");
		}
	}

	public void OnPeersDisconnected (string[] participantIds)
	{
		// Broadcast by name, matching MultiPlayer.OnPeersDisconnected, which awards the win.
		Tools.BroadcastMessageToAll("OnPeersDisconnected");

		if (debug)
		{
			MessageBoxManager.Show("OnPeersDisconnected", participantIds.Length + " Participants leave the room");
		}
	}
	
	public void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data)
	{
		// All message handling happens in MultiPlayer.
		multiBehaviour.OnRealTimeMessageReceived(isReliable, senderId, data);
	}

	
	#endregion

	public void EndGame(bool win)
	{

		// currentMatch must already exist, set by OnRoomConnected or OnPVPRoom.
		if (win)
		{
			currentMatch.victories++;
		}
		else
		{
			currentMatch.defeats++;
		}
		GetResults().Save();

	}
}

/*
 * Runs a two-player race over Google Play Games real-time rooms, or on one device in same-device
 * (PVP) mode, and drives the waiting and status UI. When a room connects, this device becomes
 * master if it is first in the participant list. A ping handshake then runs while time is frozen:
 * the master builds the road, sends it item by item and then sends go, and the other side rebuilds
 * the road from the items it received. Once started, each online side sends its ninja position
 * every 0.1 s and corrects the remote ninja from what it receives. The game ends at the finish,
 * when the peer disconnects or when an end message arrives, and only the master announces the
 * result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ZALVIRA;

public class MultiPlayer : Singleton<MultiPlayer>
{
	/// <summary>
	/// Set in Start, either reused from the registered client or newly built; every room action and
	/// match result goes through it.
	/// </summary>
	MultiPlayerLogic logic;

	public Image waitingPanel;
	public Text status;
	public Slider progress;
	public Slider gameNinjaDelta;

	public bool debugMode;

	[HideInInspector]
	public bool win;
	
	public Material material;
	public Texture texture;
	
	public TR2Player Player1;
	public TR2Player Player2;

	public AudioSource music;

	[HideInInspector]
	public bool isPVP;

	TR2Player me;
	TR2Player other;

	public Sprite[] moods;

	bool pingpong;
	/// <summary>
	/// True when this device is first in the connected participants list; the master builds and
	/// sends the track, corrects positions early in the race and decides the winner.
	/// </summary>
	bool master;
	[HideInInspector]
	public bool started;
	[HideInInspector]
	public bool prepared;
	[HideInInspector]
	public bool endgame;

	string opponentParticipantId;
	/// <summary>
	/// Reused for both pings and positions; Start creates it so SendPing has a message before Go
	/// replaces it.
	/// </summary>
	TR2Message msgPosition;

	List<GooglePlayGames.BasicApi.Multiplayer.Participant> participants;

	List<ItemDescriber> track;

	/// <summary>
	/// Tick of the last accepted position message, used to drop older unreliable ones.
	/// </summary>
	long lastTick;

	public void SetMultiStatus(string text)
	{
		if (status != null)
		{
			// An empty string hides the label instead of showing blank text.
			if (text == string.Empty)
			{
				status.gameObject.SetActive(false);
			}
			else
			{
				status.gameObject.SetActive(true);
				status.text = text;
			}
		}
	}

	public void BeginLevel()
	{
		SingletonPersist<AudioManagerBase>.Instance.PlayMusic(music);
	}

	public void WaitForOther()
	{
		started = false;

		(AppManagers.Player() as PlayerManager).StartTheLevel();

		// Freezes the game until the handshake reaches Go, which sets the time scale back to 1.
		Time.timeScale = 0f;

		// While this is true and the game has not started, Update sends a ping every frame.
		pingpong = true;
		PrepareGame();

		SetMultiStatus("Wait for sync...");
	}

	public void SendPing()
	{
		msgPosition.type = TR2Message.MessageType.pingpong;
		TransmitMessage(msgPosition, false);
	}

	public void PrepareGame()
	{
		SetMultiStatus("Prepare game...");

		Player1.linkedNinja = NinjasManager.Instance.ninjaWhite;
		Player2.linkedNinja = NinjasManager.Instance.ninjaBlack;

		// On the master, Player1 is the opponent and Player2 is this device; the other side takes
		// the mirrored roles, so both devices agree which ninja each player runs.
		if (master)
		{
			Player1.SetPlayerID(opponentParticipantId);
			Player2.SetPlayerID("self");
			me = Player2;
			other = Player1;
		}
		else
		{
			Player1.SetPlayerID("self");
			Player2.SetPlayerID(opponentParticipantId);
			me = Player1;
			other = Player2;
		}

		prepared = true;
	}

	public void PrepareTrack()
	{
		// Stops pings on the master; the other side stops when its first track item arrives.
		pingpong = false;

		BlockManager.Instance.MakeARoad();
		track = BlockManager.Instance.GetTrack();

		TR2Message trackM = new TR2Message(TR2Message.MessageType.track);

		SetMultiStatus("Send track...");

		foreach (ItemDescriber item in track)
		{
			trackM.item = item;
			// Items go on the reliable channel and go is sent last, so the receiver should hold
			// the full track by the time it calls Go.
			TransmitMessage(trackM, true);
		}
		TransmitMessage(new TR2Message(TR2Message.MessageType.go), true);
	}

	public void Go()
	{
		waitingPanel.gameObject.SetActive(false);

		TR2Message uri = new TR2Message(TR2Message.MessageType.avataruri);
		uri.text = AppManagers.Multi().PlayerAvatarUri;
		TransmitMessage(uri, true);

		SetMultiStatus("GO !!!");

		pingpong = false;

		started = true;

		// The master already built the road in PrepareTrack; the other side builds it from the
		// items collected in track.
		if (!master)
		{
			BlockManager.Instance.LoadRoad(track);
		}

		msgPosition = new TR2Message(TR2Message.MessageType.ninjaposition);

		Time.timeScale = 1f;

		SendPos();

		// In same-device play both ninjas are read locally, so no position stream is needed.
		if (!isPVP)
		{
			InvokeRepeating("SendPos", 0.1f, 0.1f);
		}
	}

	public void SendPos()
	{
		// SendPing may have changed the type of this shared message, so it is reset here.
		msgPosition.type = TR2Message.MessageType.ninjaposition;

		msgPosition.x = me.linkedNinja.theTransform.position.x;
		msgPosition.y = me.linkedNinja.theTransform.position.y;
		msgPosition.z = me.linkedNinja.theTransform.position.z;
		// Sends the wanted direction the ninja keeps, not the effective one that a wall or being
		// airborne can set to zero.
		msgPosition.direction = me.linkedNinja.GetDirection();

		TransmitMessage(msgPosition, false);
	}

	public void Switch(int target = -1)
	{
		// In PVP both ninjas are local, so only online play flips direction here and sends the new
		// direction at once.
		if (!isPVP)
		{
		
			me.linkedNinja.Switch();
			SendPos();
		}
	}

	public void TransmitMessage(TR2Message message, bool reliable)
	{
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessage(reliable, opponentParticipantId, message.GetSerializable());
	}
	
	public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
	{
		TR2Message message = TR2Message.GetMessageFromBytes(data);

		if (message.type == TR2Message.MessageType.pingpong)
		{
			// Pings that arrive before PrepareGame has run, or after the handshake has moved on,
			// are ignored.
			if (pingpong && prepared)
			{
				SetMultiStatus("Pong...");
				if (master)
				{
					PrepareTrack();
				}
			}
		} 
		else if ( !pingpong &&  message.type == TR2Message.MessageType.ninjaposition && (lastTick < message.tick || isReliable))
		{
			// Reaching here needs the handshake to be over and either a tick newer than lastTick
			// or a reliable message; for example, with lastTick 40 an unreliable tick 38 is
			// dropped.
			lastTick = message.tick;
			other.linkedNinja.SetDirection(message.direction);

			// A position from the other side also starts the game, so a missed go message does not
			// stall it.
			if (!started)
			{
				Go ();
			}

			// Early in the race (own z below 140) the master only pulls the remote ninja forward,
			// never back, and moves its own ninja to the same z so both stay level; if the remote
			// is already ahead, nothing changes.
			if (me.linkedNinja.theTransform.position.z < 140f
			    && master)
			{
				if (other.linkedNinja.theTransform.position.z < message.z)
				{
					other.linkedNinja.theTransform.position = new Vector3(message.x, message.y, message.z);
					me.linkedNinja.theTransform.position = new Vector3(me.linkedNinja.theTransform.position.x, me.linkedNinja.theTransform.position.y, message.z);
				}
			}
			else if (started)
			{
				// Later in the race the remote ninja snaps only when it is off by more than 15
				// along z: at z 100, a message at 117 snaps it and one at 110 does not.
				if (Mathf.Abs(other.linkedNinja.theTransform.position.z - message.z) > 15f)
				{
					other.linkedNinja.theTransform.position = new Vector3(message.x, message.y, message.z);
				}
			}
		}
		else if (message.type == TR2Message.MessageType.track)
		{
			// The first track item ends the ping phase on this side and sets up roles if that has
			// not happened yet.
			pingpong = false;
			if (!prepared)
			{
				PrepareGame();
			}
			
			SetMultiStatus("Receive track...");

			if (track == null)
			{
				track = new List<ItemDescriber>();
			}

			track.Add(message.item);
		}
		else if (message.type == TR2Message.MessageType.mood)
		{
			// Out-of-range indices from the peer are ignored.
			if (message.direction >= 0 && message.direction < moods.Length)
			{
				other.SetMood(moods[message.direction]);
			}
		}
		else if (message.type == TR2Message.MessageType.avataruri)
		{
			other.SetAvatar(message.text);
		}
		else if (message.type == TR2Message.MessageType.end)
		{
			// The master sends 1 when it wins, so 0 means the master lost and this side won;
			// direction 1 therefore gives EndGame(false).
			if (message.direction == 0)
			{
				EndGame(true);
			}
			else
			{
				EndGame(false);
			}
		}
		else if (message.type == TR2Message.MessageType.go)
		{
			SetMultiStatus("Go received...");
			Go ();
		}
	}

	public void EndGame()
	{
		// Only the master or same-device play decides the winner; the other side waits for the end
		// message. Equal z counts as a loss for this side, while me at 200 and other at 180 gives
		// a win.
		if (master || isPVP)
		{
			if (me.linkedNinja.theTransform.position.z > other.linkedNinja.theTransform.position.z)
			{
				EndGame(true);
			}
			else
			{
				EndGame(false);
			}
		}
	}

	public void EndGame(bool _win)
	{
		// Guards against running twice, because the end message arrives on both channels and
		// several paths lead here.
		if (!endgame)
		{
			endgame = true;

			if (_win)
			{
				win = true;
			}

			logic.EndGame(win);

			CancelInvoke("SendPos");
	
			if (master)
			{
				TR2Message msg = new TR2Message(TR2Message.MessageType.end);
				msg.direction = _win ? 1 : 0;
				// Sent both unreliable and reliable; the endgame flag on the receiver drops the
				// second copy.
				TransmitMessage(msg, false);
				TransmitMessage(msg, true);
			}
	
			me.linkedNinja.KillNinja(true);
			other.linkedNinja.KillNinja(true);

			(AppManagers.Player() as PlayerManager).EndTheLevel(Vector3.zero);
		}
	}

	public void SetMood(int id)
	{
		TR2Message msg = new TR2Message(TR2Message.MessageType.mood);
		msg.direction = id;
		TransmitMessage(msg, true);
		// Unlike the receive path, id is not range-checked here, so it must be a valid index into
		// moods.
		me.SetMood(moods[id]);
	}

	void Start()
	{
		material.mainTexture = texture;
		msgPosition = new TR2Message(TR2Message.MessageType.ninjaposition);

		// A client left from an earlier scene is reused and bound to this component.
		if (AppManagers.Multi().client != null)
		{
			logic = AppManagers.Multi().client as MultiPlayerLogic;
			logic.SetBehaviour(this);

			// A previousAction of 3 marks same-device play, which restarts directly.
			if (logic.previousAction == 3)
			{
				PVP();
			}
			else if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime != null && GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected())
			{
				Debug.Log("Auto restart room !");
				// The room is still connected, so the connection step runs again to restart the
				// match.
				OnRoomConnectedSuccess();
				waitingPanel.gameObject.SetActive(true);
			}
		}
		else
		{
			// Local
			logic = new MultiPlayerLogic(debugMode, this);

		}

		// An invitation flagged for auto-accept is accepted as soon as the scene starts.
		if (AppManagers.Multi().currentInvitation != null && AppManagers.Multi().shouldAutoAcceptInvitation)
		{
			waitingPanel.gameObject.SetActive(true);
			AcceptInvitation();
		}
	}

	public void AcceptInvitation()
	{
		logic.AcceptCurrentInvitation();
		// Cleared so the same invitation is not accepted again on the next Start.
		AppManagers.Multi().CleanInvitation();
	}

	public void LeaveRoom()
	{
		if (isPVP)
		{
			// Same-device play has no room; resetting to 0 keeps Start from re-entering PVP.
			logic.previousAction = 0;
		}
		else
		{
			if (GooglePlayGames.PlayGamesPlatform.Instance != null && GooglePlayGames.PlayGamesPlatform.Instance.RealTime != null && GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected())
			{
				GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			}
			else
			{
				// When not connected, the room is still left if the real-time client exists, and
				// an ad is offered.
				if (GooglePlayGames.PlayGamesPlatform.Instance != null && GooglePlayGames.PlayGamesPlatform.Instance.RealTime != null)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom();
				}
				AppManagers.Ads().TryShowAd();
			}

			// Called directly, so the waiting panel is hidden whichever branch ran.
			OnLeftRoom();
		}
	}

	public void PVP()
	{
		isPVP = true;

		// Marked started at once, since no handshake is needed when both ninjas are local.
		started = true;

		logic.OnPVPRoom();

		Player2.linkedNinja = NinjasManager.Instance.ninjaBlack;
		Player1.linkedNinja = NinjasManager.Instance.ninjaWhite;

		me = Player1;
		other = Player2;

		BlockManager.Instance.MakeARoad();
		(AppManagers.Player() as PlayerManager).StartTheLevel();

		Time.timeScale = 1f;
	}

	public void AutoMatch()
	{
		isPVP = false;
		logic.CreateOnline();
	}

	public void InviteFriend()
	{
		isPVP = false;
		logic.CreateInvite();
	}

	public void WaitingForOpponent()
	{
		logic.roomSetupProgress = 0f;
		waitingPanel.gameObject.SetActive(true);
	}

	public void Update()
	{
		if (waitingPanel.gameObject.activeSelf)
		{
			// The logic updates this value from the room setup progress callback.
			progress.value = logic.roomSetupProgress;
		}

		if (started)
		{
			// Positive when Player1 is ahead along z.
			gameNinjaDelta.value = Player1.linkedNinja.theTransform.position.z - Player2.linkedNinja.theTransform.position.z;
		}
		else if (pingpong)
		{
			SendPing();
		}
	}
	
	public void OnLeftRoom()
	{
		waitingPanel.gameObject.SetActive(false);
	}
	
	public void OnRoomConnectedSuccess()
	{
		participants = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();

		// Exactly two participants are needed; any other count is treated as the opponent leaving.
		if (participants.Count == 2)
		{
			if (participants[0].ParticipantId == GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId)
			{
				master = true;
				opponentParticipantId = participants[1].ParticipantId;

				MultiPlayerLogic.currentMatch.opponentName = participants[1].DisplayName;

				if (debugMode)
				{
					Reign.MessageBoxManager.Show("Connected !", "Master - " + GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId + "\r\n Opponent : " + opponentParticipantId);
				}
			}
			else
			{
				master = false;
				opponentParticipantId = participants[0].ParticipantId;

				if (debugMode)
				{
					Reign.MessageBoxManager.Show("Connected !", "Slave - " + GooglePlayGames.PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId + "\r\n Opponent : " + opponentParticipantId);
				}
				MultiPlayerLogic.currentMatch.opponentName = participants[0].DisplayName;
			}
			WaitForOther();
		}
		else
		{
			Reign.MessageBoxManager.Show("Oops", "your opponent leave the game!");
			LeaveRoom();
		}
	}
	
	public void OnRoomConnectedError()
	{
		waitingPanel.gameObject.SetActive(false);

		// The message is shown only if setup had made some progress; a failure at 0 closes the
		// panel silently.
		if (logic.roomSetupProgress > 0f)
		{
			Reign.MessageBoxManager.Show("Can't reach your twin", "No twin found or your friend reject your invitation. Try with automatch or later !");
		}
	}
	
	public void OnPeersDisconnected()
	{
		// The player who remains is counted as the winner.
		EndGame(true);
	}
}

// Stand-in for Google Play Games, written for this project; not Google Play Games' code.
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// The room being made or joined keeps its listener; the host plays the opponent through
	/// JoinOpponent, OpponentSends and OpponentLeaves, and reads what was sent in sent.
	/// </summary>
	public class RealTimeClient
	{
		public List<SentMessage> sent = new List<SentMessage>(); // stand-in only
		public List<string> declined = new List<string>(); // stand-in only: declined invitation ids
		public List<string> accepted = new List<string>(); // stand-in only: accepted invitation ids
		RealTimeMultiplayerListener listener;
		List<Participant> room;
		Participant opponent;

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) => Open(listener);

		public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) => Open(listener);

		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
		{
			accepted.Add(invitationId);
			Open(listener);
		}

		void Open(RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			room = null;
			opponent = null;
		}

		public bool IsRoomConnected() => room != null;

		public List<Participant> GetConnectedParticipants() => room == null ? new List<Participant>() : new List<Participant>(room);

		public Participant GetSelf() => new Participant("p_self", PlayGamesPlatform.playerName, new Player(PlayGamesPlatform.playerImageUrl));

		public Participant GetParticipant(string participantId) => room?.Find(p => p.ParticipantId == participantId);

		public void SendMessage(bool reliable, string participantId, byte[] data) => sent.Add(new SentMessage { reliable = reliable, recipient = participantId, data = data });

		public void LeaveRoom()
		{
			RealTimeMultiplayerListener left = listener;
			Open(null);
			left?.OnLeftRoom();
		}

		public void DeclineInvitation(string invitationId) => declined.Add(invitationId);

		// Stand-in only: a room of two; the participant listed first is the master.
		public void JoinOpponent(string participantId, string displayName, bool opponentFirst)
		{
			opponent = new Participant(participantId, displayName, null);
			room = opponentFirst ? new List<Participant> { opponent, GetSelf() } : new List<Participant> { GetSelf(), opponent };
			listener?.OnRoomSetupProgress(100f);
			listener?.OnRoomConnected(true);
		}

		// Stand-in only: a message from the opponent.
		public void OpponentSends(bool reliable, byte[] data) => listener?.OnRealTimeMessageReceived(reliable, opponent?.ParticipantId, data);

		// Stand-in only: the opponent drops out of the room.
		public void OpponentLeaves()
		{
			if (room != null && room.Remove(opponent))
			{
				listener?.OnPeersDisconnected(new[] { opponent.ParticipantId });
			}
		}
	}

	public class SentMessage
	{
		public bool reliable;
		public string recipient;
		public byte[] data;
	}
}

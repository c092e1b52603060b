// Stand-in for Google Play Games, written for this project; not Google Play Games' code.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Player
	{
		public Player(string avatarURL)
		{
			AvatarURL = avatarURL;
		}

		public string AvatarURL { get; }
	}

	public class Participant
	{
		public Participant(string participantId, string displayName, Player player)
		{
			ParticipantId = participantId;
			DisplayName = displayName;
			Player = player;
		}

		public string ParticipantId { get; }
		public string DisplayName { get; }
		public Player Player { get; }
	}

	public class Invitation
	{
		public Invitation(string invitationId, Participant inviter)
		{
			InvitationId = invitationId;
			Inviter = inviter;
		}

		public string InvitationId { get; }
		public Participant Inviter { get; }
	}

	/// <summary>
	/// Unlike the Google Play Games listener, this one declares no OnParticipantLeft callback.
	/// </summary>
	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}
}

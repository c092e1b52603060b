// Stand-in for Google Play Games, written for this project; not Google Play Games' code.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	/// <summary>
	/// Signs in a stand-in local player, named by playerName, and holds the real-time client.
	/// </summary>
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static string playerName = "Player"; // stand-in only: the local player's name
		public static string playerImageUrl; // stand-in only: the local player's avatar URL
		static PlayGamesClientConfiguration config;
		readonly LocalUser user = new LocalUser();

		public static PlayGamesPlatform Instance { get; private set; }

		public ILocalUser localUser => user;

		public RealTimeClient RealTime { get; } = new RealTimeClient();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			config = configuration;
			Activate();
		}

		public static PlayGamesPlatform Activate() => Instance = Instance ?? new PlayGamesPlatform();

		public bool IsAuthenticated() => user.authenticated;

		public void Authenticate(Action<bool> callback, bool silent)
		{
			user.authenticated = true;
			callback?.Invoke(true);
		}

		public string GetUserDisplayName() => playerName;

		public string GetUserImageUrl() => playerImageUrl;

		public void SignOut() => user.authenticated = false;

		// Stand-in only: hands an invitation to the configured invitation delegate.
		public static void DeliverInvitation(Invitation invitation, bool shouldAutoAccept) => config?.invitationDelegate?.Invoke(invitation, shouldAutoAccept);

		// Stand-in only: forgets the instance (with its user and room), the configuration and the player settings.
		public static void ResetStandIn()
		{
			Instance = null;
			config = null;
			playerName = "Player";
			playerImageUrl = null;
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName => playerName;
			public string id => "player";
		}
	}

	public class PlayGamesClientConfiguration
	{
		internal InvitationReceivedDelegate invitationDelegate;

		public class Builder
		{
			readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();

			public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
			{
				config.invitationDelegate = invitationDelegate;
				return this;
			}

			public PlayGamesClientConfiguration Build() => config;
		}
	}
}

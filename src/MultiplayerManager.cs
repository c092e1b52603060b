/*
 * Sets up Google Play Games and handles real-time multiplayer invitations. Start calls Connect,
 * which configures the platform with OnInvitationReceived as the invitation delegate, activates it
 * and tries a silent sign-in. A received invitation is stored in currentInvitation along with
 * shouldAutoAcceptInvitation. It is then either accepted at once, which loads
 * multiplayerLevelName, or announced with an "InvitationReceived" broadcast so that
 * AcceptInvitation or RejectInvitation can be called. Successful sign-ins broadcast "GPSLoginOk"
 * and fill PlayerName and PlayerAvatarUri.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;
using ZALVIRA;
using Reign;

public class MultiplayerManager : ZALVIRA.SingletonPersist<MultiplayerManager> {
	
	public string multiplayerLevelName;
	public bool useMulti = true;
	public RealTimeMultiplayerListener client;
	public Invitation currentInvitation;
	public bool shouldAutoAcceptInvitation;
	
	[HideInInspector]
	public string PlayerName;
	[HideInInspector]
	public string PlayerAvatarUri;

	public bool isAuthenticated{
		get {
			// Each link is checked for null, so a missing platform or user yields false instead of
			// an exception.
			return PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.localUser != null && 
			PlayGamesPlatform.Instance.localUser.authenticated;
		}
	}
	
	void Start(){
		Connect();
	}
	
	public void Connect(){
		if(useMulti){
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().WithInvitationDelegate(OnInvitationReceived).Build();
			PlayGamesPlatform.InitializeInstance(config);
			// recommended for debugging:
			PlayGamesPlatform.DebugLogEnabled = true;
			// Activate the Play Games platform. This will make it the default
			// implementation of Social.Active
			PlayGamesPlatform.Activate();
			TrySilentSignIn(false);
		}
	}
	
	public void TrySilentSignIn(bool askIfFailed){
		if(useMulti){
			// With askIfFailed, a player not signed in to scores goes through the score sign-in. A
			// player signed in to scores but not to Play Games is authenticated silently; one signed
			// in to neither is left as is.
			if(AppManagers.Score().enableScoreAPI && !ScoreManager.IsAuthenticated && askIfFailed){
				AppManagers.Score().Init();
			}else if (ScoreManager.IsAuthenticated && !PlayGamesPlatform.Instance.IsAuthenticated()) {
				// The true argument asks for a silent attempt, so no sign-in UI is shown.
				PlayGamesPlatform.Instance.Authenticate((success) => {
					if (success) {
						Debug.Log("Silently signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
						ZALVIRA.Tools.BroadcastMessageToAll("GPSLoginOk");
						FillMetadatas();
					} else {
						Debug.Log("Oh... we're not signed in.");
					}
				}, true);
			}else if (PlayGamesPlatform.Instance.IsAuthenticated()) {
				Debug.Log("We're already signed in");
				ZALVIRA.Tools.BroadcastMessageToAll("GPSLoginOk");
				FillMetadatas();
			}
		}
	}
	
	private void FillMetadatas(){
		PlayerName = PlayGamesPlatform.Instance.GetUserDisplayName();
		PlayerAvatarUri = PlayGamesPlatform.Instance.GetUserImageUrl();
	}
	
	public void SignOut(){
		PlayGamesPlatform.Instance.SignOut();
	}
	
	public void CleanInvitation(){
		shouldAutoAcceptInvitation = false;
		currentInvitation = null;
	}
	
	public void AcceptInvitation(){
		shouldAutoAcceptInvitation = true;
		// currentInvitation is kept here; only RejectInvitation and CleanInvitation clear it.
		AppManagers.Scene().LoadLevelWorkflow(multiplayerLevelName);
	}
	
	public void RejectInvitation(){
		if(PlayGamesPlatform.Instance.RealTime != null && currentInvitation != null){
			// Declining needs both the real-time client and a stored invitation; the local state
			// is cleared either way.
			PlayGamesPlatform.Instance.RealTime.DeclineInvitation(currentInvitation.InvitationId);
		}
		CleanInvitation();
	}
	
	public void OnInvitationReceived (Invitation invitation, bool shouldAutoAccept) {
		Debug.Log("OnInvitationReceived");
		currentInvitation = invitation;
		shouldAutoAcceptInvitation = shouldAutoAccept;
		if(shouldAutoAccept){
			AcceptInvitation();
		}else{
			ZALVIRA.Tools.BroadcastMessageToAll("InvitationReceived");
		}
	}
}

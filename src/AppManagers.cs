/*
 * A central persistent singleton gathers the app's sub-managers from its own GameObject and
 * exposes them through static accessors such as AppManagers.Audio() or AppManagers.UI(). OnAwake
 * resolves each manager reference with GetComponent, and every accessor then reads that field from
 * Instance, so the accessors return managers only after OnAwake has run. SceneStart,
 * ManageEscapeButton, LogScreen and LogEvent are virtual methods with minimal defaults that
 * subclasses can override.
 */
using UnityEngine;

/// <summary>
/// These attributes make Unity add the listed managers alongside this one; the purchase, ads and
/// multiplayer managers are not listed, so their GetComponent lookups can return null.
/// </summary>
[RequireComponent (typeof (SocialManagerBase))]
[RequireComponent (typeof (TweeningManagerBase))]
[RequireComponent (typeof (SceneManagerBase))]
[RequireComponent (typeof (PlayerManagerBase))]
[RequireComponent (typeof (AudioManagerBase))]
[RequireComponent (typeof (UIManagerBase))]
[RequireComponent (typeof (ScoreManagerBase))]
[RequireComponent (typeof (AppPrefs))]

/// <summary>
/// Manager central persistant tout au long de l'exécution.
/// Il crée des sous-manager qui gèreront des aspects précis.
/// Utilise la classe de base Singleton
/// </summary>
public class AppManagers : ZALVIRA.SingletonPersist<AppManagers> {

	/// <summary>
	/// PlayerPrefs keys for user actions; the isPremium value matches the literal key
	/// AdsManagerBase reads to suppress ads.
	/// </summary>
	public const string UserActions_RATED = "hasRated";
	public const string UserActions_LIKED = "hasLiked";
	public const string UserActions_SHARED = "hasShared";
	public const string UserActions_ISPREMIUM = "isPremium";
    
    [HideInInspector]
    public ScenePrefs currentScenePrefs;
    
    protected AppPrefs appPrefs;
    
	// Gestionnaire de son & musique
    protected AudioManagerBase audioManager;
    
    // Managers pour la gestion centrale des scènes
    protected SceneManagerBase sceneManager;

    // Manager pour la gestion centrale du réseau social
    protected SocialManagerBase socialManager;

    // Manager d'animations & de tweens
    protected TweeningManagerBase tweeningManager;

    // Manager de l'ui
    protected UIManagerBase uiManager;

    // Manager de personnages (chara, pnj, ennemis, etc)
    protected PlayerManagerBase playerManager;

    protected PurchaseManagerBase purchaseManager;

    protected ScoreManagerBase scoreManager;
    
    protected MultiplayerManager multiplayerManager;

	protected AdsManagerBase adsManager;
	
	
    protected override void OnAwake(){
		// Base singleton setup runs before the managers are looked up.
		base.OnAwake();

		#region get managers
		// Each lookup is skipped when the field already holds a reference, so a manager assigned
		// before OnAwake is kept.
		if (appPrefs==null) {
			appPrefs = GetComponent<AppPrefs>();
		}
		
		if(audioManager == null){
			audioManager = GetComponent<AudioManagerBase>();
		}
		
		if (sceneManager == null) {
			sceneManager = GetComponent<SceneManagerBase>();		
		}
		
		if (socialManager == null) {
			socialManager = GetComponent<SocialManagerBase>();
		}
		
		if (uiManager == null) {
			uiManager = GetComponent<UIManagerBase>();
		}
		
		if (tweeningManager == null) {
			tweeningManager = GetComponent<TweeningManagerBase>();
		}
		
		if (playerManager == null) {
			playerManager = GetComponent<PlayerManagerBase>();
		}
		
		if (purchaseManager == null) {
			purchaseManager = GetComponent<PurchaseManagerBase>();
		}
		
		if (scoreManager == null) {
			scoreManager = GetComponent<ScoreManagerBase>();
		}
		if (adsManager == null) {
			adsManager = GetComponent<AdsManagerBase>();
		}
		
		if (multiplayerManager == null) {
			multiplayerManager = GetComponent<MultiplayerManager>();
		}
		#endregion
    }
       
    public virtual void SceneStart(){
        Debug.Log("SceneStart");
        // Every scene start triggers the UI manager's fade.
        UI().SceneFading();
    }
    
    public virtual bool ManageEscapeButton(){
        // The base implementation handles nothing and reports false.
        return false;
    }
    
    #region get prefs & managers
    public static AppPrefs Prefs(){
        return Instance.appPrefs;
    }
    
    public static ScenePrefs ScenePrefs(){
        // Unlike the manager accessors, this returns a public field that OnAwake never sets.
        return Instance.currentScenePrefs;
    }
    
	// Gestionnaire de son & musique
	public static AudioManagerBase Audio() {
	    return Instance.audioManager;
	}

	// Manager pour la gestion centrale du scenes
	public static SceneManagerBase Scene() {
	    return Instance.sceneManager;
	}

	// Manager pour la gestion centrale du réseau social
	public static SocialManagerBase Social() {
	    return Instance.socialManager;
	}

	public static UIManagerBase UI() {
	    return Instance.uiManager;
	}

	public static TweeningManagerBase Tweening() {
	    return Instance.tweeningManager;
	}

	public static PlayerManagerBase Player() {
    	return Instance.playerManager;
	}
	
	public static ScoreManagerBase Score(){
		return Instance.scoreManager;
	}
	
	public static PurchaseManagerBase Purchases(){
		return Instance.purchaseManager;
	}
	
	public static AdsManagerBase Ads(){
		return Instance.adsManager;
	}
	
	public static MultiplayerManager Multi(){
		return Instance.multiplayerManager;
	}
	#endregion
	
	/// <summary>
	/// Empty analytics hooks; calls do nothing unless a subclass overrides them.
	/// </summary>
	public virtual void LogScreen ( string title ){
	}
	
	public virtual void LogEvent ( string cat, string eventname, string title, long value){
	}
	 
}
